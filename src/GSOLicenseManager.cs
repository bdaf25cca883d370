/*
 * Exposes a static license check that turns a failed native check into an exception.
 */
using TORVORIO;

namespace ZalveTia.Builder
{
    /// <summary>许可使用检查器
    ///
    /// </summary>
    public class GSOLicenseManager
    {
        public GSOLicenseManager()
        {
        }

        /// <summary>检查许可；引擎拒绝时抛出 LicenseException
        ///
        /// </summary>
        public static void CheckLicense()
        {
            // A false native result throws a LicenseException naming this type; true returns
            // normally.
            if (!Module1.CheckLicense())
            {
                throw new System.ComponentModel.LicenseException(typeof(GSOLicenseManager));
            }
        }

    }//end of GSOLicenseManager
}
