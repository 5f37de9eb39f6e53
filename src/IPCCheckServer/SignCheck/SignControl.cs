/*
 * Loads the configured signature component by reflection and makes working copies of PDF files to
 * sign. Instance builds its type name from SignatureCheckType, creates that type once from the
 * MessageObject assembly and caches it. CopyPDFFile copies a file under a fresh name in the same
 * folder and returns that path.
 */
using Alvorio.ZTB.WebControls.EpDocShowCtl;
using System;
using System.Reflection;

namespace IPCCheckServer.SignCheck
{
    public class SignControl
    {
        private static IPdf _instance = null;

        /// <summary>
        /// 签章控制类
        /// </summary>
        public static IPdf Instance
        {
            get
            {
                // The instance is created on first access only. If the created object does not
                // implement IPdf, `as` yields null, so the next access tries again.
                if (_instance == null)
                {
                    Assembly ass = Assembly.Load("MessageObject");
                    string instanceType = DetectionTool2.Bizlogic.DetectionContext.Instance.SignatureCheckType;

                    string typeName = "Alvorio.ZTB.WebControls.EpDocShowCtl." + instanceType;
                    Type t = ass.GetType(typeName);
                    if (t != null)
                    {
                        _instance = Activator.CreateInstance(t) as IPdf;
                    }
                    else
                    {
                        // A SignatureCheckType with no matching type in the assembly fails here on
                        // every access, because nothing is cached.
                        throw new Exception("PDF显示组件加载失败");
                    }
                }

                return _instance;
            }
        }
        /// <summary>
        /// 复制一份文件进行签章
        /// </summary>
        /// <param name="dicPath">目录路径</param>
        /// <param name="fileName">文件名称</param>
        /// <returns></returns>
        public string CopyPDFFile(string dicPath, string fileName)
        {
             
            string path = System.IO.Path.Combine(dicPath, fileName);
            System.IO.FileInfo SourceFile = new System.IO.FileInfo(path);
            if (!System.IO.Directory.Exists(SourceFile.DirectoryName))
            {
                System.IO.Directory.CreateDirectory(SourceFile.DirectoryName);
            }
            MessageObject.Bizlogic.FileOpi.CreateDir(SourceFile.DirectoryName + "\\", false);
            // The copy sits beside the original under a new GUID name with an ".old" extension.
            // For example, dicPath "C:\work" and fileName "a.pdf" give "C:\work\<guid>.old". The
            // original file is never modified.
            string strFileName = SourceFile.DirectoryName + "\\" + System.Guid.NewGuid().ToString() + ".old";
            System.IO.File.Copy(path, strFileName);

            return strFileName;
        }
    }
}
