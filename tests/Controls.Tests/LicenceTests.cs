using System.ComponentModel;
using MiviTro.Professional.Control;
using Xunit;

namespace Controls.Tests
{
    // A licensed control validates its licence when it is created; the engine's licence provider refuses here.
    public class LicenceTests
    {
        [Fact]
        public void BaseControlIsRefusedItsLicence()
        {
            // Constructing the control is enough to trigger the licence check; LicensedType names
            // the refused class.
            var e = Assert.Throws<LicenseException>(() => new MiviTroBaseControl());
            Assert.Equal(typeof(MiviTroBaseControl), e.LicensedType);
        }
    }
}
