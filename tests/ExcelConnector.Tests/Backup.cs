namespace ExcelConnector.Constants
{
    /// <summary>
    /// The shipped server add-in versions, kept for the compatibility tests.
    /// </summary>
    public class Backup
    {
        public const string VERSION = Versions.SERVER_VERSION;
        public const string PREV_VERSION = Versions.SERVER_PREV_VERSION;
    }
}
