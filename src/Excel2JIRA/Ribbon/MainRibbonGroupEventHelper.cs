/*
 * Handles the ribbon buttons for login, sending changes to JIRA, refreshing the whole sheet and
 * refreshing only the selected cells, with all shared state held on the InstanceManager.Instance
 * singleton. Login must succeed before the other buttons matter: it checks for an active workbook,
 * shows the login dialog, calls the connector's Login and reads LicenseManager.IsLicenseValid. On
 * success it sets LoginState, shows the ribbon, builds one cache per project key read from the
 * sheet, and then refreshes or populates the sheet. The other three handlers check IsTokenValid
 * first; if it is false they show a timeout message, clear LoginState and hide the ribbon. Each
 * asks about the Internet connection unless the SkipInternetConnMessage setting is on, and caught
 * exceptions are logged and shown in the modal summary form with a numbered error code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel2JIRA.Log;


namespace Excel2JIRA.Ribbon
{
    /// <summary>
    /// Click events for main ribbon group for Excel workbooks
    /// </summary>
    class MainRibbonGroupEventHelper
    {
        /// <summary>
        /// On click event for login button
        /// </summary>
        /// <param name="jiraRibbon">Instance of JIRARibbon</param>
        public static void Login(JIRARibbon jiraRibbon)
        {
            // The numbered "Login step" entries trace how far the login got; "step 2" is only
            // written after the dialog returns OK.
            Logger.WriteLog(LogLevel.INFO, "Login step 1");
            //If workbook is not active
            if (!InstanceManager.Instance.IsWorkBookActive)
            {
                // Without an active workbook the method stops before the login dialog, so the
                // connector and LoginState are left untouched.
                Logger.WriteLog(LogLevel.ERROR, "ERROR10: There is no active workbook. \nPlease open Jira workbook before login.");
                Mainframe.summaryForm.printMessage("ERROR10: There is no active workbook. \nPlease open Jira workbook before login.");
                Mainframe.summaryForm.ShowDialog();
                return;
            }
            //Init and show login form
            LoginForm loginForm = new LoginForm();
            // The url, username and password are read only when the dialog is confirmed.
            if (loginForm.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the dialog returns silently and leaves LoginState and the ribbon as
                // they were.
                return;
            }
            Logger.WriteLog(LogLevel.INFO, "Login step 2");
            //Login and check for error
            bool loginStateResult = InstanceManager.Instance.JiraConnector.Login(loginForm.url,
                                                                                 loginForm.username,
                                                                                 loginForm.password);
            Logger.WriteLog(LogLevel.INFO, "Login result: " + loginStateResult);
            // A failed connector login returns without changing LoginState or the ribbon.
            if (!loginStateResult)
            {
                return;
            }

            //check for license
            bool licenseState = LicenseManager.IsLicenseValid;
            Logger.WriteLog(LogLevel.INFO, "License result: " + licenseState);
            Logger.WriteLog(LogLevel.INFO, "License result (debug): " + licenseState);

            // loginStateResult is always true here because a false value returned above, so
            // licenseState alone picks the branch: a valid license continues the login and an
            // invalid one takes the else-if branch.
            if (loginStateResult && licenseState ==true)
            {
                Logger.WriteLog(LogLevel.INFO, "Login continue");
                //Start excel constants creation
                Constants.ExcelConstants.InitExcelConstants();
                //Enable external events
                Globals.Mainframe.Application.EnableEvents = true;
                //Set login state to true
                InstanceManager.Instance.LoginState = true;
                //Show ribbon
                RibbonUIHelper.ShowRibbonAfterLoggin(jiraRibbon);
                // LoginState is already true and the ribbon visible at this point, so an exception
                // caught below does not undo them; only a null project list rolls them back.
                Logger.WriteLog(LogLevel.INFO, "Login show ribbon");

                // Reading project keys, building caches and refreshing all share this try; any
                // exception is reported as ERROR6 with its stack trace.
                try
                {

                    Logger.WriteLog(LogLevel.INFO, "Login getting keys from excel");
                    //Getting the list of keys from excel sheet
                    List<string> projectKeys = InstanceManager.Instance.ExcelPopulator.GetListOfProjects();

                    // Only null undoes the login; an empty list passes this check, builds no
                    // caches and carries on to the refresh step.
                    if (projectKeys==null)
                    {
                        Logger.WriteLog(LogLevel.INFO, "Login project keys from excel are null!");
                        //Set login state to false
                        InstanceManager.Instance.LoginState = false;
                        //Hide ribbon
                        RibbonUIHelper.HideRibbon(jiraRibbon);
                        return;
                    }

                    Logger.WriteLog(LogLevel.INFO, "Login preparing cache");
                    //Initialising cache for each project key
                    foreach (string projectKey in projectKeys)
                    {
                        // Each key from the sheet gets its own AddProjectCache call, in list
                        // order.
                        Logger.WriteLog(LogLevel.INFO, "Login cache for project: "+projectKey);
                        //add project cache
                        InstanceManager.Instance.CachedDataProcessor.AddProjectCache(projectKey);
                    }
                    Logger.WriteLog(LogLevel.INFO, "Login end cache");

                    //Opening sheet
                    if (InstanceManager.Instance.ExcelPopulator.IsNewSheet)
                    {
                        Logger.WriteLog(LogLevel.INFO, "Login new sheet");
                        // A new sheet is refreshed whether or not the refresh checkbox is ticked;
                        // an unticked box only adds this message before the refresh runs.
                        if (!jiraRibbon.cbRefresh.Checked)
                        {
                            Logger.WriteLog(LogLevel.INFO, "Login new sheet should be refreshed after login");
                            System.Windows.Forms.MessageBox.Show("New sheet should be refreshed after login");
                        }
                        //Refresh sheet
                        Logger.WriteLog(LogLevel.INFO, "Login trying to refresh");
                        RefreshWindow refreshWindow = new RefreshWindow();
                        Logger.WriteLog(LogLevel.INFO, "Login new refresh window");
                        // The window is modal, so SetSheetAsRefreshed only runs after it closes.
                        refreshWindow.ShowDialog();
                        Logger.WriteLog(LogLevel.INFO, "Login show dialog");
                        //Set sheet as refreshed
                        InstanceManager.Instance.ExcelPopulator.SetSheetAsRefreshed();
                        Logger.WriteLog(LogLevel.INFO, "Login showing as refreshed");
                    }
                    else
                    {
                        // For an existing sheet the refresh checkbox decides between fetching
                        // through RefreshWindow and calling PopulateSheet without a refresh
                        // window.
                        Logger.WriteLog(LogLevel.INFO, "Login NO new sheet");
                        //Refresh sheet or get info from excel
                        if (jiraRibbon.cbRefresh.Checked)
                        {
                            Logger.WriteLog(LogLevel.INFO, "Login refreshing ribbon");
                            RefreshWindow refreshWindow = new RefreshWindow();
                            refreshWindow.ShowDialog();
                        }
                        else
                        {
                            Logger.WriteLog(LogLevel.INFO, "Login populating sheet");
                            InstanceManager.Instance.ExcelPopulator.PopulateSheet();
                        }

                        Logger.WriteLog(LogLevel.INFO, "Login end of NO new sheet");
                    }
                }
                catch (Exception ex)
                {
                    // ERROR6 marks a failure during the post-login sheet work, as distinct from
                    // ERROR7 to ERROR9 in the other handlers.
                    Logger.WriteLog(LogLevel.ERROR, "ERROR6: "+ex.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR6ST: " + ex.StackTrace);
                    Mainframe.summaryForm.printMessage("ERROR6: "+ex.Message);
                    Mainframe.summaryForm.printMessage(ex.StackTrace);
                    Mainframe.summaryForm.ShowDialog();
                }
            }
            else if (loginStateResult && !licenseState)
            {
                Logger.WriteLog(LogLevel.INFO, "Login license error");
                //Set login state to false
                InstanceManager.Instance.LoginState = false;
                //Hide ribbon
                RibbonUIHelper.HideRibbon(jiraRibbon);
                //Prepare about tab info
                RibbonUIHelper.PrepareAboutBoxInfo();

            }
            // Reached after both the valid and invalid license branches, including after a caught
            // exception, but not after any early return.
            Logger.WriteLog(LogLevel.INFO, "Login end.");
        }

        /// <summary>
        /// On click event for send to jira event
        /// </summary>
        /// <param name="jiraRibbon">Instance of JIRARibbon</param>
        public static void SendToJIRA(JIRARibbon jiraRibbon)
        {
            //Check for session token expiration
            if (InstanceManager.Instance.JiraConnector.IsTokenValid)
            {
                // With the prompt skipped, the confirmation form opens at once; otherwise it waits
                // for the user's OK below.
                if (Properties.Settings.Default.SkipInternetConnMessage)
                {
                    // The form is kept in Mainframe.confirmationForm, replacing any earlier
                    // reference, and opened modeless with Show, so this method returns while the
                    // form stays open.
                    Mainframe.confirmationForm = new ConfirmationForm();
                    Mainframe.confirmationForm.populateConfirmationForm();
                    Mainframe.confirmationForm.Show();
                }
                else
                {
                    // Any result other than OK ends the method without opening the confirmation
                    // form.
                    InternetConnectionForm internetConnectionForm = new InternetConnectionForm("To send changes to JIRA, you need Internet connection.", "Send changes");
                    DialogResult result = internetConnectionForm.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        Mainframe.confirmationForm = new ConfirmationForm();
                        Mainframe.confirmationForm.populateConfirmationForm();
                        Mainframe.confirmationForm.Show();
                    }
                }
            }
            else
            {
                // The same teardown appears in RefreshSheet and RefreshSelected: message,
                // LoginState false, ribbon hidden.
                MessageBox.Show("Your session is timed out");
                //Set login state to false
                InstanceManager.Instance.LoginState = false;
                //Hide ribbon
                RibbonUIHelper.HideRibbon(jiraRibbon);
            }
           
        }

        /// <summary>
        /// On click event for refresh button for Excel workbook
        /// </summary>
        /// <param name="jiraRibbon">Instance of JIRARibbon</param>
        public static void RefreshSheet(JIRARibbon jiraRibbon)
        { 
            //check for session token expiration
            if (InstanceManager.Instance.JiraConnector.IsTokenValid)
            {
                //If skip message is checked
                if (Properties.Settings.Default.SkipInternetConnMessage)
                {
                    //Turn off cell edit mode
                    InstanceManager.Instance.ExcelPopulator.TurnOffCellEditMode();
                    // TurnOffCellEditMode runs before this try, so an exception it throws is not
                    // caught by this handler.
                    try
                    {
                        //Show refresh form as dialog
                        RefreshWindow refreshWindow = new RefreshWindow();
                        refreshWindow.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        // ERROR7 marks a failure in the no-prompt branch; ERROR8 marks the same
                        // failure after the connection prompt.
                        Logger.WriteLog(LogLevel.ERROR, "ERROR7: "+ex.Message);
                        Logger.WriteLog(LogLevel.ERROR, "ERROR7ST: " + ex.StackTrace);
                        Mainframe.summaryForm.printMessage("ERROR7: "+ex.Message);
                        Mainframe.summaryForm.printMessage(ex.StackTrace);
                        Mainframe.summaryForm.ShowDialog();
                    }
                }

                else
                {
                    //Show prompt form for Internet connection
                    InternetConnectionForm internetConnectionForm = new InternetConnectionForm("To refresh sheet, you need Internet connection.", "Refresh sheet");
                    // If the user declines, nothing happens: cell edit mode is left alone and no
                    // refresh window opens.
                    DialogResult result = internetConnectionForm.ShowDialog();

                    //Usere accept and want to refresh sheet
                    if (result == DialogResult.OK)
                    {
                        //Turn off cell edit mode
                        InstanceManager.Instance.ExcelPopulator.TurnOffCellEditMode();

                        try
                        {
                            //Show refresh form as dialog
                            RefreshWindow refreshWindow = new RefreshWindow();
                            refreshWindow.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLog(LogLevel.ERROR, "ERROR8: " + ex.Message);
                            Logger.WriteLog(LogLevel.ERROR, "ERROR8ST: " + ex.StackTrace);
                            Mainframe.summaryForm.printMessage("ERROR8: "+ex.Message);
                            Mainframe.summaryForm.printMessage(ex.StackTrace);
                            Mainframe.summaryForm.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Your session is timed out");
                //Set login state to false
                InstanceManager.Instance.LoginState = false;
                //Hide ribbon
                RibbonUIHelper.HideRibbon(jiraRibbon);
            }
        }

        /// <summary>
        /// Refreshes only selected issues 
        /// </summary>
        public static void RefreshSelected(JIRARibbon jiraRibbon)
        {
            // Unlike RefreshSheet, the whole body, including the token check and the timeout
            // teardown, sits inside one try reported as ERROR9.
            try{
                //check for session token expiration
                if (InstanceManager.Instance.JiraConnector.IsTokenValid)
                {
                    //If skip message is checked
                    if (Properties.Settings.Default.SkipInternetConnMessage)
                    {
                        // Selection is read at the moment of the click; if it cannot be converted
                        // to a Range the failure lands in the ERROR9 catch.
                        Range selectedRange = Globals.Mainframe.Application.Selection;
                        // No RefreshWindow is shown here; RefreshSelectedIssuesNew is handed the
                        // selected range directly, and cell edit mode is not turned off first.
                        InstanceManager.Instance.ExcelPopulator.RefreshSelectedIssuesNew(selectedRange);
                    }

                    else
                    {
                        //Show prompt form for Internet connection
                        InternetConnectionForm internetConnectionForm = new InternetConnectionForm("To refresh sheet, you need Internet connection.", "Refresh sheet");
                        // Uses the same prompt text as the full-sheet refresh.
                        DialogResult result = internetConnectionForm.ShowDialog();

                        //Usere accept and want to refresh sheet
                        if (result == DialogResult.OK)
                        {
                            Range selectedRange = Globals.Mainframe.Application.Selection;
                            InstanceManager.Instance.ExcelPopulator.RefreshSelectedIssuesNew(selectedRange);
                        }
                    }
                }
                else
                {
                    // The timeout teardown here runs inside the try, so an exception from
                    // HideRibbon is also reported as ERROR9.
                    MessageBox.Show("Your session is timed out");
                    //Set login state to false
                    InstanceManager.Instance.LoginState = false;
                    //Hide ribbon
                    RibbonUIHelper.HideRibbon(jiraRibbon);
                }
            }
            catch(Exception ex){
                Logger.WriteLog(LogLevel.ERROR, "ERROR9: "+ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR9ST: " + ex.StackTrace);
                Mainframe.summaryForm.printMessage("ERROR9: "+ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }
    }
}
