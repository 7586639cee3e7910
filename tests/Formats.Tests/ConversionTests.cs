using MiviTro.Professional.vdObjects;
using Xunit;

namespace Formats.Tests
{
    public class ConversionTests
    {
        // DWG open: with no DWG libraries installed the conversion reports the unsupported format and fails.
        [Fact]
        public void DwgOpenWithoutTheNativeLibraryFails()
        {
            var document = new vdDocument();
            string member = null, message = null;
            // The last reported member and message are kept for the assertions.
            document.GenericError += (sender, m, e) => { member = m; message = e; };

            Assert.False(vdxFcnv.ConversionUtilities.OpenDwg(document, "plan.dwg"));
            Assert.Equal("vdDocument.Open", member);
            // The member and message are compared exactly as the conversion reports them.
            Assert.Equal("FileUnsupported File Format", message);
        }
    }
}
