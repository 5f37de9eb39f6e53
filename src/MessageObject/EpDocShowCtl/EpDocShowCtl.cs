/*
 * Holds the settings of a document display control and the contracts that turn those settings into
 * page output. IDoc implementations read the ID, RegisterKey, BZTCodeParam and the four Can flags
 * from an EpDocShowCtl to build markup and script. IPdf has no members and serves as the type of
 * the signature components.
 */
using Alvorio.ZTB.WebControls.Definition;
using System.Web.UI;

namespace Alvorio.ZTB.WebControls.EpDocShowCtl
{
    /// <summary>
    /// 文档展示控件的设置
    /// </summary>
    public class EpDocShowCtl : Control
    {
        public DocType DocumentType { get; set; }

        /// <summary>
        /// 电子签名类型
        /// </summary>
        public string ControlType { get; set; }

        public string RegisterKey { get; set; }

        public string BZTCodeParam { get; set; }

        public bool CanOpenCloseFile { get; set; }

        public bool CanHandSignFile { get; set; }

        public bool CanRemarkFile { get; set; }

        public bool CanSignFile { get; set; }
    }

    /// <summary>
    /// 生成页面上文档控件的标记与脚本
    /// </summary>
    public interface IDoc
    {
        /// <summary>
        /// width and height go straight into the object tag's attributes.
        /// </summary>
        string CreateObjScript(EpDocShowCtl ctl, int width, int height);

        string CreateJSObject();

        string InitScript(EpDocShowCtl ctl);

        string OpenScript();

        string CloseScript();

        string FunctionScript(EpDocShowCtl ctl);
    }

    /// <summary>
    /// 签章组件
    /// </summary>
    public interface IPdf
    {
    }
}
