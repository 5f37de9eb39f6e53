/*
 * Tests FileShowCtl against the shared DetectionContext settings. Create fills in the context and
 * returns what CreateCtrContent builds for a bookmark document. The facts check the object markup,
 * pieces of the script, parameter rules by signature type and server URL, the error for an unknown
 * signature type, copying a file beside itself, keeping the given path, and raising the sign
 * events. Classes in the DetectionContext collection run one after another, because they all write
 * the same singleton.
 */
using Alvorio.ZTB.WebControls.Definition;
using DetectionTool2.Bizlogic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TorveRex.Bizlogic.Component;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests that set DetectionContext.Instance share this collection, so they never run at once.
    /// </summary>
    [CollectionDefinition("DetectionContext")]
    public class DetectionContextCollection
    {
    }

    [Collection("DetectionContext")]
    public class FileShowCtlTests
    {
        /// <summary>
        /// What CreateCtrContent builds for a bookmark document with these settings: markup, script,
        /// then the size of the control's browser as the markup gives it.
        /// </summary>
        private static string[] Create(string signatureType, string certNum = "", string serverUrl = "", string canOpenNewFile = "")
        {
            // Every setting is rewritten on each call, so no value left by an earlier test carries
            // over.
            DetectionContext.Instance.SignatureCheckType = signatureType;
            DetectionContext.Instance.RegisterKey = "KEY-1";
            DetectionContext.Instance.BZTCertNum = certNum;
            DetectionContext.Instance.MP_ServerURL = serverUrl;
            DetectionContext.Instance.CanOpenNewFile = canOpenNewFile;
            // The type code is the DocType value as a decimal string, "0" here because
            // BizlogicPdfbookmark is the first member.
            using (FileShowCtl ctl = new FileShowCtl(((int)DocType.BizlogicPdfbookmark).ToString()))
            {
                string obj, js;
                ctl.CreateCtrContent(out obj, out js);
                // The third element rebuilds the width and height attributes from GetWb's size, so
                // the expected markup needs no fixed numbers.
                return new[] { obj, js, "width=\"" + ctl.GetWb().Width + "\" height=\"" + ctl.GetWb().Height + "\"" };
            }
        }

        [Fact]
        public void CreateCtrContentBuildsTheSignatureViewer()
        {
            string[] content = Create("BJCA", "CERT-7");
            // Expects the ID DocShowCtl1 and the RegisterKey from the context. BZTCodeParam is the
            // certificate number alone because no server URL is set, and for BJCA the four flags
            // are True, False, True, True.
            Assert.Equal("<object id=\"DocShowCtl1\" " + content[2] + ">"
                + "<param name=\"RegisterKey\" value=\"KEY-1\" /><param name=\"BZTCodeParam\" value=\"CERT-7\" />"
                + "<param name=\"CanOpenCloseFile\" value=\"True\" /><param name=\"CanHandSignFile\" value=\"False\" />"
                + "<param name=\"CanRemarkFile\" value=\"True\" /><param name=\"CanSignFile\" value=\"True\" /></object>", content[0]);
            // Only pieces of the script are checked, so the text between them may change. The
            // script must still begin with the page variable and end with the StartObj call.
            Assert.StartsWith("var DocShowCtl1 = {", content[1]);
            foreach (string part in new[] { "DocShowCtl1.InitObj = function(){this.Obj.attachEvent(", "window.external.CombinePDFSign()",
                "DocShowCtl1.OpenFile = function(url){this.Obj.OpenFile(url);};", "DocShowCtl1.CloseFile = function(){this.Obj.CloseFile();};",
                "DocShowCtl1.GetSignCount = function", "DocShowCtl1.StartFun = DocShowCtl1Fun;" })
            {
                Assert.Contains(part, content[1]);
            }
            Assert.EndsWith("DocShowCtl1.StartObj(); ", content[1]);
        }

        /// <summary>
        /// An empty server URL leaves the certificate number alone. Otherwise the URL is joined to
        /// ServiceForCliAuth.ashx with a single slash and TSA is appended, and a lone "/" yields
        /// the service name with no slash at all.
        /// </summary>
        [Theory]
        [InlineData("", "CERT-7")]
        [InlineData("/", "CERT-7|ServiceForCliAuth.ashx|TSA")]
        [InlineData("http://localhost/mp", "CERT-7|http://localhost/mp/ServiceForCliAuth.ashx|TSA")]
        public void BZTCodeParamNamesTheTimeStampServiceOfTheServerUrl(string serverUrl, string expected)
        {
            Assert.Contains("<param name=\"BZTCodeParam\" value=\"" + expected + "\" />", Create("BJCA", "CERT-7", serverUrl)[0]);
        }

        /// <summary>
        /// BJCA_HB turns CanOpenCloseFile on even when CanOpenNewFile is "False". With a null
        /// signature type, the flag copies CanOpenNewFile.
        /// </summary>
        [Theory]
        [InlineData("BJCA_HB", "False", "True")]
        [InlineData(null, "True", "True")]
        [InlineData(null, "False", "False")]
        public void CanOpenCloseFileIsOnForBJCAElseFollowsCanOpenNewFile(string signatureType, string canOpenNewFile, string expected)
        {
            Assert.Contains("<param name=\"CanOpenCloseFile\" value=\"" + expected + "\" />", Create(signatureType, canOpenNewFile: canOpenNewFile)[0]);
        }

        [Fact]
        public void ASignatureTypeWithNoClassNamesTheMissingType()
        {
            // The message has to give the full name of the class that was looked up, which is the
            // bookmark class name with the signature type appended.
            Exception e = Assert.Throws<Exception>(() => Create("NoSuchSign"));
            Assert.Contains("Alvorio.ZTB.WebControls.EpDocShowCtl.BizlogicPdfbookmarkNoSuchSign", e.Message);
        }

        /// <summary>
        /// A new PDF-like file in a folder of its own.
        /// </summary>
        internal static string NewSource()
        {
            // A fresh folder named by a GUID means the only .old file AssertCopiedBeside can find
            // is the copy this test made.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "doc.pdf");
            // Six fixed bytes, compared again on both files after the copy.
            File.WriteAllBytes(source, new byte[] { 37, 80, 68, 70, 0, 255 });
            return source;
        }

        /// <summary>
        /// The copy is the one new .old file beside the source, with its bytes; the source stays.
        /// </summary>
        internal static void AssertCopiedBeside(string source, string copy)
        {
            byte[] bytes = { 37, 80, 68, 70, 0, 255 };
            // Only files ending in .old in the source's folder count, and Assert.Single fails if
            // no copy was made or if there are several.
            string[] olds = Directory.GetFiles(Path.GetDirectoryName(source), "*.old");
            Assert.Single(olds);
            // The returned path only needs to end with the copy's file name, so either a relative
            // or a full path passes.
            Assert.EndsWith(Path.GetFileName(olds[0]), copy);
            Assert.Equal(bytes, File.ReadAllBytes(olds[0]));
            // The source must still hold its bytes, so a move instead of a copy fails here.
            Assert.Equal(bytes, File.ReadAllBytes(source));
        }

        [Fact]
        public void CopyViewCopiesTheFileBesideIt()
        {
            string source = NewSource();
            // The parameterless constructor is enough, because CopyView takes the path directly.
            using (FileShowCtl ctl = new FileShowCtl())
            {
                AssertCopiedBeside(source, ctl.CopyView(source));
            }
        }

        [Fact]
        public void LoadKeepsTheFileTheControlWasGiven()
        {
            string source = NewSource();
            using (Form form = new Form())
            using (FileShowCtl ctl = new FileShowCtl(((int)DocType.BizlogicPdfbookmark).ToString(), source))
            {
                form.Controls.Add(ctl);
                // Showing the form creates the control so its loading runs, and the path must come
                // back exactly as given.
                form.Show();
                Assert.Equal(source, ctl.FilePathName);
            }
        }

        [Fact]
        public void PageSignatureEventsReachTheHost()
        {
            List<string> raised = new List<string>();
            using (FileShowCtl ctl = new FileShowCtl())
            {
                ctl.AfterSign += (s, e) => raised.Add("AfterSign");
                ctl.AfterDelSign += (s, e) => raised.Add("AfterDelSign");
                // These are the names the page script calls on window.external. Each call must
                // raise its own event once, in call order.
                ctl.CombinePDFSign();
                ctl.DelPDFSign();
            }
            Assert.Equal(new[] { "AfterSign", "AfterDelSign" }, raised);
        }
    }
}
