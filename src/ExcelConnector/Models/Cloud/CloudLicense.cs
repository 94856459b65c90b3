using ExcelConnector.Models.License;
using ExcelConnector.Translations;

namespace ExcelConnector.Models.Cloud
{
    /// <summary>
    /// The hosted add-on's descriptor as far as it is read: its version and its licence.
    /// </summary>
    public class CloudLicense : ILicense
    {
        /// <summary>
        /// A shared fallback with an empty version and an inactive licence.
        /// </summary>
        public static CloudLicense UNKNOWN = new CloudLicense() { version = string.Empty, license = new CloudLicenseDetail() };

        private string version;
        private CloudLicenseDetail license;

        public string Version { get { return version; } set { version = value; } }
        public CloudLicenseDetail License { get { return license; } set { license = value; } }

        /// <summary>
        /// Valid only while the licence is active; a missing licence counts as inactive.
        /// </summary>
        public EcLicense AssembleEcLicense()
        {
            if (license == null || !license.Active)
            {
                return new EcLicense(false, translate.LicenseCloudInvaild, translate.LicenseCloudInvaildDescription);
            }
            return new EcLicense(true, translate.LicenseCloudVaild,
                license.Evaluation ? translate.LicenseCloudVaildEvaluationDescription : translate.LicenseCloudVaildFullDescription);
        }
    }
}
