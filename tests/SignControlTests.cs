/*
 * Tests SignControl within the DetectionContext collection. Instance loads the component class
 * named by the signature type and keeps it, and CopyPDFFile copies a file beside its source,
 * reusing the helpers of FileShowCtlTests.
 */
using Alvorio.ZTB.WebControls.EpDocShowCtl;
using DetectionTool2.Bizlogic;
using IPCCheckServer.SignCheck;
using System;
using System.IO;
using Xunit;

namespace Tests
{
    [Collection("DetectionContext")]
    public class SignControlTests
    {
        /// <summary>
        /// Instance keeps its component in a static field, so the failing type comes first.
        /// </summary>
        [Fact]
        public void InstanceLoadsAndKeepsTheComponentOfTheSignatureType()
        {
            DetectionContext.Instance.SignatureCheckType = "NoSuchSign";
            // The failure must surface as a plain Exception with this exact message.
            Exception e = Assert.Throws<Exception>(() => SignControl.Instance);
            Assert.Equal("PDF显示组件加载失败", e.Message);

            DetectionContext.Instance.SignatureCheckType = "BJCA";
            IPdf pdf = SignControl.Instance;
            Assert.IsType<BJCA>(pdf);
            // Assert.Same checks that the same object is returned, not just the same type.
            Assert.Same(pdf, SignControl.Instance);
        }

        [Fact]
        public void CopyPDFFileCopiesTheFileBesideIt()
        {
            string source = FileShowCtlTests.NewSource();
            FileShowCtlTests.AssertCopiedBeside(source, new SignControl().CopyPDFFile(Path.GetDirectoryName(source), Path.GetFileName(source)));
        }
    }
}
