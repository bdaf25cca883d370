using TORVORIO;

namespace ZalveTia.Builder
{
    /// <summary>许可使用检查器
    ///
    /// </summary>
    public class GSOLicenseManager
    {
        /// <summary>
        /// Has no state or work; constructing it does nothing.
        /// </summary>
        public GSOLicenseManager()
        {
        }

    }//end of GSOLicenseManager
}
