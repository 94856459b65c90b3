namespace ExcelConnector.Utils
{
    /// <summary>
    /// A reporter matching the typed text, with its position in the full reporter list.
    /// </summary>
    public class ReporterNameWithIndex
    {
        public string name;
        public int reporterIndex;

        public ReporterNameWithIndex(string name, int reporterIndex)
        {
            this.name = name;
            this.reporterIndex = reporterIndex;
        }
    }
}
