namespace Excel2JIRA
{
    /// <summary>
    /// Holds the add-in's single JiraConnector, CachedDataProcessor and ExcelPopulator, and the
    /// login state. The ExcelPopulator is built last, because its constructor reads the
    /// CachedDataProcessor of this instance.
    /// </summary>
    class InstanceManager
    {
        private static InstanceManager instance;

        private JiraConnector jiraConnector;
        private CachedDataProcessor cachedDataProcessor;
        private ExcelPopulator excelPopulator;

        private InstanceManager()
        {
            jiraConnector = new JiraConnector();
            cachedDataProcessor = new CachedDataProcessor();
        }

        public static InstanceManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InstanceManager();
                    instance.excelPopulator = new ExcelPopulator();
                }
                return instance;
            }
        }

        public JiraConnector JiraConnector
        {
            get { return jiraConnector; }
        }

        public CachedDataProcessor CachedDataProcessor
        {
            get { return cachedDataProcessor; }
        }

        public ExcelPopulator ExcelPopulator
        {
            get { return excelPopulator; }
        }

        /// <summary>
        /// True after a login whose licence check passed; false again when the ribbon is hidden.
        /// </summary>
        public bool LoginState { get; set; }

        /// <summary>
        /// Whether Excel has a workbook open to log in to.
        /// </summary>
        public bool IsWorkBookActive
        {
            get { return Globals.Mainframe.Application.ActiveWorkbook != null; }
        }
    }
}
