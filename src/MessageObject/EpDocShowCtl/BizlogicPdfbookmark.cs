/*
 * Builds the HTML object tag and the JavaScript strings for a PDF bookmark document on a page.
 * CreateObjScript has to run first, because it stores the control's ID in ctlID, and
 * CreateJSObject uses ctlID as both the page variable name and the element id. The other methods
 * return script fragments that work on this.Obj, the element that StartObj looks up. The AfterSign
 * and AfterDelSign events are routed to window.external.CombinePDFSign and DelPDFSign. The three
 * derived classes add nothing.
 */
using System.Text;
using System.Web;

namespace Alvorio.ZTB.WebControls.EpDocShowCtl
{
    /// <summary>
    /// PDF书签文档：页面上签章插件的标记与脚本
    /// </summary>
    public class BizlogicPdfbookmark : IDoc
    {
        /// <summary>
        /// ID of the control whose markup CreateObjScript built; the page object is named after it.
        /// </summary>
        private string ctlID;

        public string CreateObjScript(EpDocShowCtl ctl, int width, int height)
        {
            ctlID = ctl.ID;
            StringBuilder strB = new StringBuilder();
            strB.AppendFormat("<object id=\"{0}\" width=\"{1}\" height=\"{2}\">", ctl.ID, width, height);
            AppendParam(strB, "RegisterKey", ctl.RegisterKey);
            AppendParam(strB, "BZTCodeParam", ctl.BZTCodeParam);
            // bool.ToString gives the capitalized "True" or "False" that the param values carry.
            AppendParam(strB, "CanOpenCloseFile", ctl.CanOpenCloseFile.ToString());
            AppendParam(strB, "CanHandSignFile", ctl.CanHandSignFile.ToString());
            AppendParam(strB, "CanRemarkFile", ctl.CanRemarkFile.ToString());
            AppendParam(strB, "CanSignFile", ctl.CanSignFile.ToString());
            strB.Append("</object>");
            return strB.ToString();
        }

        private static void AppendParam(StringBuilder strB, string name, string value)
        {
            // HtmlAttributeEncode escapes quotes and ampersands, so a value such as a"b stays
            // inside the value attribute. AppendFormat writes a null value as an empty attribute.
            strB.AppendFormat("<param name=\"{0}\" value=\"{1}\" />", name, HttpUtility.HtmlAttributeEncode(value));
        }

        /// <summary>
        /// The page object; StartObj finds its plug-in and registers it in ctlList.
        /// </summary>
        public string CreateJSObject()
        {
            // For the ID DocShowCtl1, this declares var DocShowCtl1. Its StartObj sets this.Obj to
            // the element with that id and stores the object under that key in ctlList, so ctlList
            // must already exist on the page.
            return "var " + ctlID + " = { StartObj: function () { this.Obj = document.getElementById('" + ctlID + "'); ctlList['" + ctlID + "'] = this; } };";
        }

        public string InitScript(EpDocShowCtl ctl)
        {
            // attachEvent is the older Internet Explorer way of hooking events, and this.Obj must
            // already be set by StartObj.
            return "this.Obj.attachEvent('AfterSign', function () { window.external.CombinePDFSign(); });"
                + " this.Obj.attachEvent('AfterDelSign', function () { window.external.DelPDFSign(); });";
        }

        public string OpenScript()
        {
            // url is not declared here, so the fragment relies on an enclosing function parameter
            // named url.
            return "this.Obj.OpenFile(url);";
        }

        public string CloseScript()
        {
            return "this.Obj.CloseFile();";
        }

        public string FunctionScript(EpDocShowCtl ctl)
        {
            // These functions use ctl.ID, not ctlID, so they attach to the variable CreateJSObject
            // declared only when both IDs are the same.
            return ctl.ID + ".GetSignCount = function () { return this.Obj.GetSignCount(); };"
                + ctl.ID + ".GoToBookMark = function (name) { this.Obj.GoToBookMark(name); };"
                + ctl.ID + ".GoToPagePos = function (index) { this.Obj.GoToPagePos(index); };"
                + ctl.ID + ".GetVScrollLocation = function () { return this.Obj.GetVScrollLocation(); };";
        }
    }

    public class BizlogicPdfbookmarkBJCA : BizlogicPdfbookmark
    {
    }

    public class BizlogicPdfbookmarkBJCA_GET : BizlogicPdfbookmark
    {
    }

    public class BizlogicPdfbookmarkBJCA_HB : BizlogicPdfbookmark
    {
    }
}
