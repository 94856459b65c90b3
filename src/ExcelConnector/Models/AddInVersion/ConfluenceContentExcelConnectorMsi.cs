using System.Collections.Generic;

namespace ExcelConnector.Models.AddInVersion
{
    /// <summary>
    /// The wiki page listing the add-in's installers, with its attachments and their history.
    /// </summary>
    public class ConfluenceContentExcelConnectorMsi
    {
        /// <summary>
        /// A shared empty instance; its Results list is empty rather than null.
        /// </summary>
        public static ConfluenceContentExcelConnectorMsi UNKNOWN = new ConfluenceContentExcelConnectorMsi() { results = new List<Result>() };

        private List<Result> results;

        public List<Result> Results { get { return results; } set { results = value; } }
    }
}
