/*
 * Handles the ribbon login button. It first checks that an active sheet exists, then delegates
 * authentication to loginStrategy, and on success prepares the workbook and ribbon for online
 * work. Sheet event handlers are removed before the login attempt and added back only after the
 * helper sheets, field metadata, column locations and ribbon controls are set up; a failed login
 * returns before that step. The method returns the login result so the caller can tell whether the
 * sheet went online.
 */
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ExcelConnector.Api;
using ExcelConnector.Constants;
using ExcelConnector.Services;
using ExcelConnector.Services.Interfaces;
using log4net;
using Ninject;
using MethodBase = System.Reflection.MethodBase;

namespace ExcelConnector.Utils.RibbonActions
{
    public class LoginActions
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IWorkbookService workbookService;
        private readonly IEventsService eventsService;
        private readonly IActiveSheetService activeSheetService;
        private readonly ILocationService locationService;
        private readonly ISheetService sheetService;
        private readonly IECSheetsService ECSheetsService;
        private readonly ILoggedInUserService loggedInUserService;
        private readonly ILoginStrategy loginStrategy;
        private readonly IUpdateChecker updateChecker;
        private readonly IUserFieldMetaData userFieldMetaData;

        private JIRARibbon JiraRibbon
        {
            get { return Globals.Ribbons.ExcelConnectorRibbon; }
        }

        [Inject]
        public LoginActions(ILocationService locationService, IActiveSheetService activeSheetService, ISheetService sheetService, IEventsService eventsService, IWorkbookService workbookService,
            IECSheetsService ecSheetsService, ILoggedInUserService loggedInUserService, ILoginStrategy loginStrategy, IUpdateChecker updateChecker, IUserFieldMetaData userFieldMetaData)
        {
            this.locationService = locationService;
            this.activeSheetService = activeSheetService;
            this.sheetService = sheetService;
            this.eventsService = eventsService;
            this.workbookService = workbookService;
            this.ECSheetsService = ecSheetsService;
            this.loggedInUserService = loggedInUserService;
            this.loginStrategy = loginStrategy;
            this.updateChecker = updateChecker;
            this.userFieldMetaData = userFieldMetaData;
        }

        /// <summary>
        /// Returns false when there is no active sheet or the login strategy fails. Otherwise it
        /// returns true after all setup steps have run.
        /// </summary>
        public bool LoginButtonClick(object s, RibbonControlEventArgs e)
        {
            if (!IsLoginAllowed()) return false;
            // Handlers stay off while the login and the sheet setup below modify the workbook, and
            // are re-added only once setup is complete.
            eventsService.DisableEventHandlerOnSheet();

            bool loginResult = loginStrategy.LoginToSheet();
            if (!loginResult)
            {
                log.Debug("LoginResult is false - logging in was unsuccessul");
                return false;
            }

            // The helper sheets are ensured before the metadata and column locations are rebuilt,
            // since the later steps run on the prepared workbook.
            ECSheetsService.AddECSheetsWhenNotExists();
            userFieldMetaData.RecreateData();
            locationService.RefreshAndGetColumnLocations();
            // The project combo box is filled with an empty second argument right after the column
            // locations are refreshed.
            JiraRibbon.SetProjectComboboxItems(JiraRibbon, "");
            JiraRibbon.HideLoginButton();
            // Switches the ribbon to its logged-in layout after the login button is hidden.
            JiraRibbon.SetRibbonItemsVisiblityForLogOut(true);
            // Re-enabled only after the ribbon and column state above are in place.
            eventsService.AddEventHandlerToSheet();

            // The new-version notice appears only when an update is reported; the end-of-life
            // notification is requested on every successful login.
            if (updateChecker.IsUpdateAvailable())
            {
                updateChecker.ShowNewVersionAvailableNotification();
            }

            updateChecker.ShowEndOfLifeNotification();

            // On a sheet without columns, the panels that depend on columns are hidden.
            if (!sheetService.HasColumns())
            {
                JiraRibbon.HideColumnDependantPanels();
            }

            // The sheet is marked Online, and the logged-in user's data is reloaded as the last
            // step before returning.
            workbookService.SetCurrentSheetState(SheetState.Online);
            loggedInUserService.RefreshLoggedInUserData();
            return loginResult;
        }

        /// <summary>
        /// Shows an error and blocks login when no active sheet can be resolved; nothing else is
        /// checked here.
        /// </summary>
        private bool IsLoginAllowed()
        {
            if (activeSheetService.Sheet == null)
            {
                MessageBox.Show(Translations.translate.LoginActionsCannotDetermineActiveSheet,
                                Translations.translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
    }
}
