namespace Excel2JIRA
{
    /// <summary>
    /// The add-in class the host loads (the designer part: Application, Globals, the ribbon).
    /// </summary>
    public sealed partial class Mainframe : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Excel.Application Application;

        public Mainframe(Microsoft.Office.Tools.Excel.ApplicationFactory factory, Microsoft.Office.Interop.Excel.Application application)
            : base(factory, application)
        {
        }

        /// <summary>
        /// Fills Application and Globals before the ribbon is made, since the ribbon's constructor
        /// reads Globals.Factory.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Globals.Factory = this.HostFactory;
            this.Application = this.HostApplication;
            Globals.Mainframe = this;
            summaryForm = new SummaryForm();
            this.InternalStartup();
        }

        protected override Microsoft.Office.Tools.Ribbon.RibbonBase[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.RibbonBase[] { new JIRARibbon() };
        }
    }
}
