// Stand-in for the VSTO runtime's add-in start (Microsoft.Office.Tools: AddInBase, Factory;
// Microsoft.Office.Tools.Excel: ApplicationFactory). The host creates the add-in with its own factory and the Excel
// application, then calls Load(): the add-in's Initialize (its designer part), its ribbons, their Load events, Startup.
using System;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    /// <summary>The base of an add-in class (ThisAddIn): started by the host with Load.</summary>
    public abstract class AddInBase
    {
        protected AddInBase(Excel.ApplicationFactory factory, Microsoft.Office.Interop.Excel.Application application)
        {
            HostFactory = factory;
            HostApplication = application;
        }

        public event EventHandler Startup;

        protected Excel.ApplicationFactory HostFactory { get; }

        protected Microsoft.Office.Interop.Excel.Application HostApplication { get; }

        /// <summary>The ribbons the add-in made (what the host window shows).</summary>
        public RibbonBase[] Ribbons { get; private set; }

        /// <summary>The add-in's designer part: Application, Globals, InternalStartup.</summary>
        protected virtual void Initialize()
        {
        }

        protected virtual RibbonBase[] CreateRibbonObjects() => new RibbonBase[0];

        /// <summary>Starts the add-in: Initialize, the ribbons (each raises its Load), then Startup.</summary>
        public void Load()
        {
            Initialize();
            Ribbons = CreateRibbonObjects();
            foreach (RibbonBase ribbon in Ribbons)
            {
                ribbon.OnLoad();
            }
            Startup?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The factory of the host's objects for one add-in.</summary>
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() => ribbonFactory;
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>The Excel factory of one add-in (Globals.Factory).</summary>
    public class ApplicationFactory : Factory
    {
    }
}
