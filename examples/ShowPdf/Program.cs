/*
 * Runs the PDF viewer from the command line, with args[0] as the signature check type and args[1]
 * as the PDF path, which is made absolute. It prints the markup and script from CreateCtrContent,
 * the CopyView and CopyPDFFile results and the type of SignControl.Instance. It then shows the
 * viewer docked in a form.
 */
using Alvorio.ZTB.WebControls.Definition;
using DetectionTool2.Bizlogic;
using IPCCheckServer.SignCheck;
using System;
using System.IO;
using System.Windows.Forms;
using TorveRex.Bizlogic.Component;

namespace ShowPdf
{
    /// <summary>
    /// A host program's part: ShowPdf.exe signatureType pdfPath
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // With fewer than two arguments, args[0] or args[1] throws IndexOutOfRangeException
            // before anything is printed.
            DetectionContext.Instance.SignatureCheckType = args[0];
            string pdf = Path.GetFullPath(args[1]);
            FileShowCtl viewer = new FileShowCtl(((int)DocType.BizlogicPdfbookmark).ToString(), pdf);
            string obj, js;
            viewer.CreateCtrContent(out obj, out js);
            Console.WriteLine(obj);
            Console.WriteLine(js);
            Console.WriteLine("CopyView: " + viewer.CopyView(pdf));
            Console.WriteLine("SignControl.Instance: " + SignControl.Instance.GetType());
            Console.WriteLine("CopyPDFFile: " + new SignControl().CopyPDFFile(Path.GetDirectoryName(pdf), Path.GetFileName(pdf)));

            Form form = new Form();
            form.Text = pdf;
            viewer.Dock = DockStyle.Fill;
            form.Controls.Add(viewer);
            // Application.Run blocks until the form is closed, and WinForms needs the STAThread
            // attribute on Main.
            Application.Run(form);
        }
    }
}
