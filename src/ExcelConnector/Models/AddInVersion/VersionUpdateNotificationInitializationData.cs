namespace ExcelConnector.Models.AddInVersion
{
    /// <summary>
    /// The links the update notification offers: the page with every version, and the page about
    /// the hosted edition.
    /// </summary>
    public class VersionUpdateNotificationInitializationData
    {
        public string AllVersionsUrl { get; }
        public string Ec365InfoUrl { get; }

        public VersionUpdateNotificationInitializationData(string allVersionsUrl, string ec365InfoUrl)
        {
            AllVersionsUrl = allVersionsUrl;
            Ec365InfoUrl = ec365InfoUrl;
        }
    }
}
