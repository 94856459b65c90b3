namespace ExcelConnector.Utils
{
    /// <summary>
    /// An assignee matching the typed text, with its position in the full assignee list.
    /// </summary>
    public class AssigneNameWithIndex
    {
        public string name;
        public int assingneeIndex;

        public AssigneNameWithIndex(string name, int assingneeIndex)
        {
            this.name = name;
            this.assingneeIndex = assingneeIndex;
        }
    }
}
