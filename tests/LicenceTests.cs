/*
 * Expects the licence check, and the constructors of the two licensed classes, each to throw
 * LicenseException when the licence is refused.
 */
using System.ComponentModel;
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void RefusedLicenceStopsTheLicensedClasses()
        {
            Assert.Throws<LicenseException>(() => GSOLicenseManager.CheckLicense());
            Assert.Throws<LicenseException>(() => new GSOGDALWrap());
            Assert.Throws<LicenseException>(() => new GSORoadCrossSectionManager());
        }
    }
}
