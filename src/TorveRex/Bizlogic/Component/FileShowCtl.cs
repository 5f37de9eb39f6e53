/*
 * Hosts a WebBrowser that shows a document through a script-driven viewer page. On Load the
 * control either navigates straight to the file (bookmark-PDF type) or loads checkbook.htm from
 * the startup folder. When that page completes, CreateCtrContent builds object markup and
 * JavaScript from a reflected IDoc. The markup and script are injected through the page's
 * AddDivCtl, AddJsCtl and InitObjCtrl functions, and then the file is opened. Every later
 * operation calls a named page script function through InvokeScript. The control is the page's
 * ObjectForScripting, so page script can call its public methods, which raise the AfterSign and
 * AfterDelSign events.
 */
using Alvorio.ZTB.WebControls;
using Alvorio.ZTB.WebControls.Definition;
using Alvorio.ZTB.WebControls.EpDocShowCtl;
using DetectionTool2.Bizlogic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.UI;
using System.Runtime.InteropServices;

namespace TorveRex.Bizlogic.Component
{
    /// <summary>
    /// 文件展示控件
    /// </summary>
    [ComVisible(true)]
    public partial class FileShowCtl : System.Windows.Forms.UserControl
    {
        private int _PDFViewMode = 6;
        public FileShowCtl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets FileType before the control loads, because both Load and CreateCtrContent read it.
        /// The path is stored only when non-empty; the file is displayed later, by the Load
        /// handler.
        /// </summary>
        public FileShowCtl(string fileType, string filePathName = "")
        {
            //控件初始化
            InitializeComponent();

            //展示函数
            InitSubCtl(fileType);

            if (!string.IsNullOrEmpty(filePathName))
            {
                FilePathName = filePathName;
            }
        }

        public string FileType = "";//文档类型
        public string FilePathName = "";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlCtl_Load(object sender, EventArgs e)
        {
            // In the designer the handler stops here, so no navigation, file copy or script runs.
            if (DesignMode)
            {
                return;
            }

            //初始化控件
            ShowFile(FilePathName, true);
            // Lets page script call this control's public members. This works because the class is
            // marked ComVisible.
            wbx_测评展示.ObjectForScripting = this;
            // FileType holds the enum's numeric value as a string. In the bookmark-PDF case
            // FilePathName must be an absolute path, or the Uri constructor throws.
            if (FileType == ((int)DocType.BizlogicPdfbookmark).ToString() && !string.IsNullOrEmpty(FilePathName))
            {
                wbx_测评展示.Url = new Uri(FilePathName, UriKind.Absolute);
            }
            else
            {
                // Only the host-page path subscribes DocumentCompleted, so script injection
                // happens only in this branch.
                wbx_测评展示.Url = new Uri(Application.StartupPath + "\\checkbook.htm", UriKind.Absolute);
                wbx_测评展示.DocumentCompleted += WbxPDF_DocumentCompleted;
            }
        }

        private void ControlCtl_Leave(object sender, EventArgs e)
        {
        }

        public event EventHandler<EventArgs> AfterSign;

        public int PDFViewMode
        {
            get
            {
                return _PDFViewMode;
            }
            set
            {
                _PDFViewMode = value;
            }
        }
        
        public event EventHandler<EventArgs> AfterDelSign;
        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="fileType"></param>
        public void InitSubCtl(string fileType)
        {
            // Only records the type. It has to run before the page completes, because
            // CreateCtrContent selects the viewer from FileType.
            FileType = fileType;
        }

        /// <summary>
        /// Remembered so that DocumentCompleted reopens the file with the same copy choice that
        /// ShowFile used.
        /// </summary>
        public bool CopyNew = false;        

        /// <summary>
        /// 预览文件
        /// </summary>
        /// <param name="filePathName"></param>
        public void ShowFile(string filePathName, bool copyNew = false)
        {
            // If the page is not ready, OpenFile returns without opening. The stored path and flag
            // let DocumentCompleted open the file later.
            FilePathName = filePathName;
            CopyNew = copyNew;
            OpenFile(FilePathName, CopyNew);
        }

        /// <summary>
        /// 构建控件脚本内容
        /// </summary>
        /// <param name="ObjContent"></param>
        /// <param name="JSContent"></param>
        public void CreateCtrContent(out string ObjContent, out string JSContent)
        {
            // Pumps pending window messages and pauses 100 ms before the viewer description is
            // built.
            Application.DoEvents();
            Thread.Sleep(100);

            EpDocShowCtl DocShowCtl1 = new EpDocShowCtl();
            DocShowCtl1.ID = "DocShowCtl1";
            ObjContent = "";
            JSContent = "";
            // Type, signature and permission settings are applied only for the bookmark-PDF type.
            // For other types the EpDocShowCtl defaults feed the type lookup below.
            if (FileType == ((int)DocType.BizlogicPdfbookmark).ToString())
            {
                //这个是通用东西     
                DocShowCtl1.DocumentType = DocType.BizlogicPdfbookmark;
                //电子签名类型
                DocShowCtl1.ControlType = DetectionContext.Instance.SignatureCheckType;
                DocShowCtl1.RegisterKey = DetectionContext.Instance.RegisterKey;
                DocShowCtl1.BZTCodeParam = DetectionContext.Instance.BZTCertNum;
                // The certificate parameter is extended only when both the certificate number and
                // the server URL are non-empty. A URL of "/" makes the handler relative
                // ("ServiceForCliAuth.ashx"); any other URL gets "/ServiceForCliAuth.ashx"
                // appended. The result looks like "123|<server>/ServiceForCliAuth.ashx|TSA".
                if (DetectionContext.Instance.BZTCertNum != "" && DetectionContext.Instance.MP_ServerURL != "")
                {
                    var url = DetectionContext.Instance.MP_ServerURL == "/" || DetectionContext.Instance.MP_ServerURL == "" ? "ServiceForCliAuth.ashx" : DetectionContext.Instance.MP_ServerURL + @"/ServiceForCliAuth.ashx"; 
                    DocShowCtl1.BZTCodeParam = DetectionContext.Instance.BZTCertNum + @"|" + url + @"|TSA";
                }

                //pdf控件特有
                if (DetectionContext.Instance.SignatureCheckType == DocCtlType.BJCA.ToString() ||
                    DetectionContext.Instance.SignatureCheckType == DocCtlType.BJCA_GET.ToString() ||
                    DetectionContext.Instance.SignatureCheckType == DocCtlType.BJCA_HB.ToString())
                {
                    // The three BJCA variants always allow opening and closing files. Every other
                    // type takes the setting from configuration.
                    DocShowCtl1.CanOpenCloseFile = true;
                }
                else
                {
                    // bool.ToString() yields "True", so the comparison is case-sensitive and only
                    // the exact string "True" enables it.
                    DocShowCtl1.CanOpenCloseFile = DetectionContext.Instance.CanOpenNewFile == true.ToString();
                }
                DocShowCtl1.CanHandSignFile = false;
                DocShowCtl1.CanRemarkFile = true;
                DocShowCtl1.CanSignFile = true;
            }

            
            #region 生产对应调用接口控件对象
            Assembly ass = Assembly.Load("MessageObject");
            // The type name joins the namespace, the DocumentType name and the ControlType with no
            // separator. A missing type throws with that full name.
            Type t = ass.GetType("Alvorio.ZTB.WebControls.EpDocShowCtl." + DocShowCtl1.DocumentType + DocShowCtl1.ControlType);
            if (t == null)
            {
                throw new Exception(@"类型\Alvorio.ZTB.WebControls.EpDocShowCtl." + DocShowCtl1.DocumentType + DocShowCtl1.ControlType + "   \r\n无法被实例化");
            }
            IDoc Doc = Activator.CreateInstance(t) as IDoc;
            #endregion

            #region 在js的页面上 加载对象
            // The object markup is sized to the browser's current width and height.
            ObjContent = Doc.CreateObjScript(DocShowCtl1, wbx_测评展示.Size.Width, wbx_测评展示.Size.Height);
            #endregion


            #region 加载prd文件
            //表单对象值的传递
            //InitScript function文档加载时

            //OpenScript function openfile脚本

            StringBuilder strScript = new StringBuilder();
            strScript.Append(Doc.CreateJSObject());

            string DocShowCtlID = DocShowCtl1.ID;
            string FunName = DocShowCtlID + "Fun";
            // Declares the global control variable and its start-function variable, for example
            // DocShowCtl1 and DocShowCtl1Fun.
            strScript.Append("var " + DocShowCtlID + "; var " + FunName + ";");
            strScript.AppendLine();

            // Wraps the IDoc init, open and close scripts as methods on the control object.
            // FormSign is defined empty.
            strScript.Append(DocShowCtlID + ".InitObj = function(){" + Doc.InitScript(DocShowCtl1) + "};");
            strScript.Append(DocShowCtlID + ".OpenFile = function(url){" + Doc.OpenScript() + "};");
            strScript.Append(DocShowCtlID + ".CloseFile = function(){" + Doc.CloseScript() + "};");
            strScript.AppendLine(DocShowCtlID + ".FormSign = function(){};");

            string functionScript = Doc.FunctionScript(DocShowCtl1);
            strScript.Append(functionScript);
            // A default start function is added only if the IDoc's function script does not
            // already declare "var DocShowCtl1Fun". The default opens an empty path on the first
            // ctlList entry whose name starts with DocShowCtl1.
            if (!functionScript.Contains("var " + FunName))
            {
                strScript.Append(DocShowCtlID + "Fun = function () {for (var name in ctlList) { if (name.startWith('DocShowCtl1')) { ctlList[name].OpenFile(''); return } } };"); //初始化加载
            }
            
            // The start function is attached and StartObj is called, so startup runs as soon as
            // the page evaluates this script.
            strScript.Append(DocShowCtlID + ".StartFun = " + FunName + "; " + DocShowCtlID + ".StartObj(); ");

            JSContent = strScript.ToString();
            #endregion
        }

        public WebBrowser GetWb()
        {
            return wbx_测评展示;
        }

        /// <summary>
        /// 创建测评页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WbxPDF_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted also fires for frames and other navigations. Only completion of
            // the current main URL proceeds.
            if (e.Url.ToString() != wbx_测评展示.Url.ToString())
            {
                return;
            }

            if (wbx_测评展示.ReadyState != WebBrowserReadyState.Complete)
            {
                return;
            }

            //创建控件
            string ObjContent;
            string JSContent;
            CreateCtrContent(out ObjContent, out JSContent);
            // With empty markup nothing is injected, and the file is not opened.
            if (string.IsNullOrEmpty(ObjContent))
            {
                return;
            }

            //控件Obj code 文档
            wbx_测评展示.Document.InvokeScript("AddDivCtl", new object[] { ObjContent });

            //控件Js code 文档
            wbx_测评展示.Document.InvokeScript("AddJsCtl", new object[] { JSContent });

            //初始化
            wbx_测评展示.Document.InvokeScript("InitObjCtrl");

            //打开文档
            if (!string.IsNullOrEmpty(FilePathName))
            {
                // Opens the file once the viewer exists. With CopyNew true, every completion makes
                // another GUID copy. The one-second sleep blocks the UI thread.
                OpenFile(FilePathName, CopyNew);
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Holds the path last passed to the page, either the original or its copy. OpenFile and
        /// CopyView set it.
        /// </summary>
        public string strNewFileName = "";

        /// <summary>
        /// 打开电子档文件
        /// </summary>
        /// <param name="filepath"></param>
        public void OpenFile(string filepath, bool CopyNew = true)
        {
            //容错
            int nTryCount = 0;
            // Waits at most 25 × 100 ms = 2.5 s for a document to appear.
            for (nTryCount = 0; nTryCount < 25; nTryCount++)
            {
                if (wbx_测评展示.Document != null)
                {
                    break;
                }
                Thread.Sleep(100);
            }
            // With no document or no body, the method returns silently and strNewFileName keeps
            // its old value.
            if (wbx_测评展示.Document == null || wbx_测评展示.Document.Body == null)
            {
                return;
            }

            // The parameter defaults to true here, unlike ShowFile's false. When true, the page
            // opens a GUID ".old" copy beside the original.
            if (CopyNew == true)
            {
                strNewFileName = CopyView(filepath);
            }
            else
            {
                strNewFileName = filepath;
            }
            wbx_测评展示.Document.InvokeScript("OpenFile", new object[] { strNewFileName });
        }

        /// <summary>
        /// 关闭电子档文件
        /// </summary>
        public void CloseFile()
        {
            //容错
            if (wbx_测评展示.Document != null)
            {
                wbx_测评展示.Document.InvokeScript("CloseFile");
            }
        }

        /// <summary>
        /// 获取签章个数
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public int GetSignCount(string filepath)
        {
            // The file is opened as-is, without a copy, before the page is asked for its signature
            // count.
            OpenFile(filepath, false);
            //容错
            if (wbx_测评展示.Document == null)
            {
                return 0;
            }

            object obj = wbx_测评展示.Document.InvokeScript("GetSignCount");
            // The unboxing cast needs the script to return a boxed int; null or any other type
            // throws.
            return (int)obj;
        }

        /// <summary>
        /// 定位书签
        /// </summary>
        /// <param name="BookMark"></param>
        public void GoToBookMark(string BookMark)
        {
            // Needs a loaded page, because Document is used without a null check.
            wbx_测评展示.Document.InvokeScript("GoToBookMark", new object[] { BookMark });
        }

        /// <summary>
        /// 定位页码数 页面对页码从0开始计数
        /// </summary>
        /// <param name="index"></param>
        public void GoToPagePos(int index)
        {
            // Needs a loaded page for the same reason.
            wbx_测评展示.Document.InvokeScript("GoToPagePos", new object[] { index });
        }

        public int GetVScrollLocation()
        {
            //容错
            if (wbx_测评展示.Document == null)
            {
                // Returns 0 when no page is loaded, so a result of 0 cannot be told apart from
                // being at the top.
                return 0;
            }
            object obj = wbx_测评展示.Document.InvokeScript("GetVScrollLocation");
            return (int)obj;
        }

        /// <summary>
        /// 复制一份文件进行签章
        /// </summary>
        /// <param name="FilePath">目录路径</param>
        /// <returns></returns>
        public string CopyView(string FilePath)
        {
            // Does the same work as SignControl.CopyPDFFile but takes a full path. It also stores
            // the copy path in strNewFileName.
            System.IO.FileInfo SourceFile = new System.IO.FileInfo(FilePath);
            if (!System.IO.Directory.Exists(SourceFile.DirectoryName))
            {
                System.IO.Directory.CreateDirectory(SourceFile.DirectoryName);
            }
            MessageObject.Bizlogic.FileOpi.CreateDir(SourceFile.DirectoryName + "\\", false);
            strNewFileName = SourceFile.DirectoryName + "\\" + System.Guid.NewGuid().ToString() + ".old";
            System.IO.File.Copy(FilePath, strNewFileName);

            return strNewFileName;
        }



        //解决其他项目存在tamplate的检查项目 错乱问题
        public void CombinePDFSign()
        {
            if (AfterSign != null)
            {
                // Public on a ComVisible ObjectForScripting, so page script can call it through
                // window.external. It raises AfterSign only when a handler is attached.
                AfterSign(this, new EventArgs());
            }
        }


        //解决其他项目存在tamplate的检查项目 错乱问题
        public void DelPDFSign()
        {
            if (AfterDelSign != null)
            {
                // Raises AfterDelSign the same way, only when a handler is attached.
                AfterDelSign(this, new EventArgs());
            }
        }

        /// <summary>
        /// 销毁webControl控件
        /// </summary>
        public void DisposeWtr()
        {
            // Only the browser is disposed, not this control. Any later method that touches the
            // browser will fail.
            wbx_测评展示.Dispose();
        }
    }
}
