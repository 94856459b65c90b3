/*
 * Holds whether bulk issue creation is used and the issue count boundary for it, with a preset
 * that has it off at 0 and a cloud preset that has it on at 20.
 */
namespace ExcelConnector.Models.Configuration
{
    public class Configuration
    {
        /// <summary>
        /// This is the boundary used by CLOUD_DEFAULT.
        /// </summary>
        private static int defaultBulkIssuesBoundry = 20;

        public static Configuration EMPTY = new Configuration(false, 0);

        public static Configuration CLOUD_DEFAULT = new Configuration(true, defaultBulkIssuesBoundry);

        public bool RespectBulkCreation
        {
            get;
            set;
        }

        public int BulkIssueCreationBoundary
        {
            get;
            set;
        }

        public Configuration(bool respectBulkCreation, int bulkIssueCreationBoundary)
        {
            RespectBulkCreation = respectBulkCreation;
            BulkIssueCreationBoundary = bulkIssueCreationBoundary;
        }
    }
}
