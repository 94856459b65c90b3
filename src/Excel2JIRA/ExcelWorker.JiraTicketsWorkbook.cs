/*
 * Links the add-in to the running Excel workbook, finds its settings worksheets and pushes rows
 * found under a configured heading through JiraConnector. The static fields hold the application,
 * workbook, search range and settings sheets, and every method here reads them. activeApplication
 * must be set, which Connect2Excel does, before StartupSequence reads the config, sets the search
 * range and resolves the settings sheets. Data2JiraTickets walks every match of the heading with
 * Find and FindNext and calls JiraSequence for each qualifying row block.
 * ProofAndGetJiraCredentials reads the connections sheet column by column and branches on the
 * Color that Connector_8080.AsConnect returns.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Web.Services;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Vbe.Interop;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using CSharpArgumentInfo = Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo;
using CSharpArgumentInfoFlags = Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags;

namespace Excel2JIRA
{
    partial class ExcelWorker
    {
        #region <<< variables >>>
        #region <<< global variables >>>
        /// <summary>
        /// These fields are static, so every ExcelWorker instance and the static helpers act on the
        /// application and workbook stored by the last call to Connect2Excel or StartupSequence.
        /// </summary>
        private static Excel.Application activeApplication;
        private static Excel.Workbook workingWorkbook;
        private static Excel.Worksheet htmlDataWorksheet;
        /// <summary>
        /// Columns A to ZZ of the sheet that was active when SetBaseRange ran; the Find and
        /// FindNext calls in Data2JiraTickets search only this range.
        /// </summary>
        private static Excel.Range basicRange;
        private static Excel.Worksheet translationWorkSheet;
        private static Excel.Worksheet requestDetailWorkSheet;
        private static Excel.Worksheet requestParamNamesWorkSheet;
        private static Excel.Worksheet requestURLsWorkSheet;
        /// <summary>
        /// Search cursor for Data2JiraTickets: the current heading match, moved on by FindNext; the
        /// ticket cells are read at fixed offsets from it.
        /// </summary>
        private static Excel.Range JIRATickets;
        /// <summary>
        /// UsedRange of the connections sheet. Columns from the second on are read as connections,
        /// with rows 1 to 4 holding the values copied under the labels Servername, baseURL,
        /// username and password.
        /// </summary>
        private static Excel.Range jiraCredentials;
        #endregion
        #region <<< local variables >>>
        public delegate void StartChangesEventHandler(object sender, StartChangesEventArgs e);
        #endregion
        #endregion

        #region <<< Excel stuff >>>
        #region <<< methods >>>
        /// <summary>
        /// Keeps the application and takes its active workbook and active sheet. The method has no
        /// false path, so a COM failure shows up as an exception.
        /// </summary>
        public bool Connect2Excel(Excel.Application excelApp)
        {
            activeApplication = excelApp;
            workingWorkbook = activeApplication.ActiveWorkbook;
            htmlDataWorksheet = (Excel.Worksheet)activeApplication.ActiveSheet;
            return true;
        }

        /// <summary>
        /// Linear scan with an exact, case-sensitive string comparison; a workbook with no matching
        /// sheet gives false.
        /// </summary>
        private static bool SheetExists(string name)
        {
            foreach (Excel.Worksheet sheet in workingWorkbook.Worksheets)
            {
                if (sheet.Name == name) return true;
            }
            return false;
        }

        private static void SetBaseRange()
        {
            // Application.get_Range resolves against the active sheet at call time, so switching
            // sheets later does not move this range.
            basicRange = activeApplication.get_Range("A:ZZ");
        }

        /// <summary>
        /// jira_credentialsConfigPointer works as a countdown on the shared config. At 1 it looks
        /// for the connections sheet, and if that sheet is missing it decrements to 0 and recurses
        /// into the message branch. Any value other than 1, such as 0 or 2, goes straight to the
        /// message. The 0 left behind makes ProofAndGetJiraCredentials stop early.
        /// </summary>
        private static void Connect2SettingsWorkSheets()
    {
        if (ConfigManagement.config.jira_credentialsConfigPointer == 1)
        {
            if (SheetExists(ConfigManagement.config.s_jira_connections))
            {
                // A name missing from Worksheets makes the indexer throw. The empty catch stops at
                // that sheet, so the fields assigned before it keep their new values and the rest
                // keep their old ones.
                try
                {
                    translationWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_transaltions];
                    requestDetailWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_request_details];
                    requestParamNamesWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_paramnames];
                    requestURLsWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_request_urls];
                }
                catch (Exception)
                {

                }
            }

            else
            {
                ConfigManagement.config.jira_credentialsConfigPointer--;
                Connect2SettingsWorkSheets();
            }
        }
        else
        {
            Data_Processor.Start_Message("No Excel Sheets for requests or credentials found!", "STOP");
        }
    }
        #endregion
        #endregion

        #region <<< methods >>>
        /// <summary>
        /// Order matters here. The config must be read before Connect2SettingsWorkSheets uses its
        /// sheet names, and SetBaseRange binds to whatever sheet is active at that moment.
        /// </summary>
        public static void StartupSequence()
        {
            workingWorkbook = activeApplication.ActiveWorkbook;
            htmlDataWorksheet = (Excel.Worksheet)activeApplication.ActiveSheet;
            ConfigManagement.config = ConfigManagement.ReadConfig();
            SetBaseRange();
            Connect2SettingsWorkSheets();

            // The user is only warned, and startup does not stop.
            if (translationWorkSheet == null)
            {
                MessageBox.Show("Kein Jira-Servername hinterlegt.\r\nDie Arbeitsmappe ist eventuell nicht gültig.", Data_Processor.processorResources.GetString("soft_1"), MessageBoxButtons.OK);
            }
        }
        #endregion

        #region <<< work packages >>>
        public void Data2JiraTickets()
        {
            #region <<< variables >>>
            DialogResult dialogResult;
            #endregion
            // Runs only while JiraConnector.sw reports active. sw is closed when no heading is
            // found, and again in the finally block of every loop pass.
            if (JiraConnector.sw.Active)
            {
                bool canceled = false;
                // The search uses xlPart, so any cell whose value contains the s_jira_tickes text
                // counts as a heading, not only an exact match.
                JIRATickets = basicRange.Find(ConfigManagement.config.s_jira_tickes, Type.Missing, Excel.XlFindLookIn.xlValues, Excel.XlLookAt.xlPart,
                    Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                if (JIRATickets == null)
                {
                    JiraConnector.sw.Close();
                    return;
                }

                // FindNext wraps around, so the loop ends when the cursor comes back to the
                // address of this first match, and each match is visited once.
                Excel.Range original = JIRATickets;

                do
                {
                    try
                    {
                        // A block is handled only when the cell two rows below the heading holds
                        // text. A non-string value there makes the cast throw
                        // InvalidCastException, which is handled below.
                        if ((string)JIRATickets.get_Offset(2, 0).Value != null)
                        {
                            canceled = false;
                            // A block whose status cell (two down, one right) reads exactly "In
                            // Progress" is skipped unless b_changeBooking is set.
                            if (Convert.ToString((string)JIRATickets.get_Offset(2, 1).Value) != "In Progress" || ConfigManagement.config.b_changeBooking)
                            {
                                // The flag cell (one down, four right) must be boolean false. An
                                // empty or non-boolean value makes the dynamic negation throw,
                                // which lands in the general catch.
                                if (!JIRATickets.get_Offset(1, 4).Value)
                                {
                                    JiraConnector jiraHandler = new JiraConnector();

                                    // The last argument is true when b_assyncEnabled is not true,
                                    // including when it is false.
                                    JiraConnector.SequenceResult success = jiraHandler.JiraSequence(
                                        JIRATickets.get_Offset(1, 2).Value,
                                        JIRATickets.get_Offset(2, 2).Value.ToString(),
                                        Convert.ToString(JIRATickets.get_Offset(2, 0).Value),
                                        Convert.ToString(JIRATickets.get_Offset(2, 1).Value),
                                        (ConfigManagement.config.b_assyncEnabled != true));

                                    Console.WriteLine(success.sucess ? "[INFO] Jira Workflow executed: Success!" : "[INFO] Jira Workflow executed: Fail!");

                                    // Setting Saved to false before Save makes Excel write the
                                    // file even if it sees no change. This happens once per
                                    // processed block.
                                    workingWorkbook.Saved = false;
                                    workingWorkbook.Save();
                                }

                            }
                        }
                        JIRATickets = basicRange.FindNext(JIRATickets);
                    }
                    catch (System.Runtime.InteropServices.COMException ex)
                    {
                        Console.WriteLine(ex);
                        JIRATickets = basicRange.FindNext(JIRATickets);
                    }
                    catch (InvalidCastException ex)
                    {
                        // Retry leaves JIRATickets where it is, so the same match is read again.
                        // Cancel sets canceled and leaves the loop, which suppresses the closing
                        // hard_24 message.
                        dialogResult = MessageBox.Show("Es wurde noch nichts geschrieben!\r\n" + 
                                                       "Es muss mindestens eine Überschrift zu finden sein.\r\n" +
                                                       "Arbeitsmappe ist nicht kompatibel. Die Suche wird abgebrochen. Wiederholen?", String.Empty, MessageBoxButtons.RetryCancel);

                        if (dialogResult == DialogResult.Cancel)
                        {
                            Data_Processor.Start_Message(
                                Data_Processor.processorResources.GetString("hard_13") +
                                ex.Message +
                                "\r\nVorgang abgebrochen. Bitte Text anpassen."
                                , Data_Processor.processorResources.GetString("soft_1"));
                            canceled = true;
                            break;
                        }
                    }
                    catch (System.Exception ex)
                    {

                        // Choosing No keeps the cursor in place, so the same match is retried.
                        // Choosing Yes leaves the loop, but canceled stays false, so the closing
                        // message is still shown.
                        dialogResult = MessageBox.Show("Suche ja beenden?", "Fehler", MessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.Yes)
                        {                                            
                            Data_Processor.Start_Message(
                            Data_Processor.processorResources.GetString("hard_13") +
                            ex.Message +
                            Data_Processor.processorResources.GetString("hard_14")
                            , Data_Processor.processorResources.GetString("soft_1"));
                            break;
                        }
                    }
                    finally
                    {
                        // Runs on every pass, including a break. After the first pass sw is
                        // closed, and the loop does not check sw.Active again.
                        JIRATickets.Worksheet.Calculate();
                        JiraConnector.sw.Close();
                    }
                } while (JIRATickets.Address != original.Address);
                if (!canceled) Data_Processor.Start_Message(
                    Data_Processor.processorResources.GetString("hard_24"),
                     Data_Processor.processorResources.GetString("soft_1")
                    );
            }
        }


        /// <summary>
        /// Returns false when the pointer is 0, when a settings sheet lookup throws, or when a
        /// column reaches the branch that writes a per-connection sheet. Otherwise it returns true
        /// after trying every connection column.
        /// </summary>
        public bool ProofAndGetJiraCredentials(JiraConnector jiraHandler)
        {
            // Column index where connection columns start. Because it is a constant 2, the final
            // return expression is always true.
            const byte  connectionToken = 2;
            Color colorJira;

            #region <<< proof for existing worksheets >>>
            // The pointer is 0 after Connect2SettingsWorkSheets has counted down because the
            // connections sheet was missing.
            if (ConfigManagement.config.jira_credentialsConfigPointer == 0)
            {
                Data_Processor.Start_Message(
                    Data_Processor.processorResources.GetString("hard_25"),
                     Data_Processor.processorResources.GetString("soft_1"));
                return false;
            }
            else
            {
                try
                {
                    // A missing name makes the Worksheets indexer throw rather than return null.
                    // So a missing sheet ends in the catch and a false result, not in a skipped
                    // assignment.
                    if (workingWorkbook.Worksheets[ConfigManagement.config.s_transaltions] != null){ translationWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_transaltions]; }
                    if (workingWorkbook.Worksheets[ConfigManagement.config.s_jira_connections] != null) { jiraCredentials = (Excel.Range)workingWorkbook.Worksheets[ConfigManagement.config.s_jira_connections].UsedRange; }
                    if (workingWorkbook.Worksheets[ConfigManagement.config.s_request_details] != null) { requestDetailWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_request_details]; }
                    if (workingWorkbook.Worksheets[ConfigManagement.config.s_paramnames] != null) { requestParamNamesWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_paramnames]; }
                    if (workingWorkbook.Worksheets[ConfigManagement.config.s_request_urls] != null) { requestURLsWorkSheet = (Excel.Worksheet)workingWorkbook.Worksheets[ConfigManagement.config.s_request_urls]; }
                }
                catch (Exception ex)
                {
                    Data_Processor.Start_Message(
                        Data_Processor.processorResources.GetString("hard_26") +
                        ex.Message
                        ,
                        Data_Processor.processorResources.GetString("soft_1"));
                    return false;
                }
                #endregion
                // Cells and Columns index relative to the UsedRange, not the sheet. For example, a
                // range of three columns gives i = 2 and 3 as candidates.
                for (int i = 1; i <= jiraCredentials.Columns.Count; i++)
                {
                    jiraCredentials.Application.StatusBar = string.Format("Verbinde zu {0}", ConfigManagement.config.s_jira_connections);
                    // Column 1 and any column whose first-row cell is empty are skipped.
                    // Convert.ToString turns a null value into "", so empty cells are skipped as
                    // well.
                    if (Convert.ToString((object)jiraCredentials.Cells[1, i].Value) != "" && i >= connectionToken)
                    {
                        colorJira = Connector_8080.AsConnect(
                            jiraCredentials.Cells[2, i].Value,
                            jiraCredentials.Cells[3, i].Value,
                            jiraCredentials.Cells[4, i].Value,
                            i
                        );


                        // This check runs before the chain below and does not end it. A Color with
                        // R = 255 posts a request here and then still reaches the later branches,
                        // normally the logout dialog.
                        if(colorJira.R == 255 || 
                           (colorJira.R == 0 && colorJira.B == 255 && colorJira.G == 0))
                        {
                            jiraHandler.JiraConnectParams = jiraCredentials.Columns[i];
                            jiraHandler.PostRequest();

                        }

                        #region <<< Connector_8080 >>>
                        // These branches compare the text of Color.Name, not its channel values,
                        // and they take priority over the R = 255 branch.
                        if (colorJira.Name == "-16777213")
                        {
                            jiraHandler.JiraConnectParams = jiraCredentials.Columns[i];
                            jiraHandler.PostRequest();
                            jiraCredentials.Application.StatusBar = "";
                        }
                        else if (colorJira.Name == "-256")
                        {
                            // The dialog is modal, so the connection parameters are set only after
                            // it closes.
                            LosConnect8080 verbindeZuJira = new LosConnect8080();
                            verbindeZuJira.ShowDialog();
                            jiraHandler.JiraConnectParams = jiraCredentials.Columns[i];
                            LosConnect8080.ActiveForm.Active = true;
                        }
                        #endregion
                        #region <<< Connector_8081 >>>
                        else if (colorJira.R == 255)
                        {
                            jiraCredentials.Application.StatusBar = "";
                            LosConnect8081 abmelden = new LosConnect8081();

                            if (abmelden.ShowDialog() == DialogResult.OK)
                            {
                                jiraHandler.Logout();
                                Data_Processor.Start_Message("Abmelden erfolgreich!", "OK");
                            }
                            else
                            {
                                Data_Processor.Start_Message("Abmelden abgebrochen!", "Cancel");
                            }
                        }
                        #endregion
                        #region <<< ConnectorNotFound >>>
                        else
                        {
                            jiraCredentials.Application.StatusBar = "";
                            // The per-connection sheet name is the connections sheet name, a space
                            // and the server name from row 1 of this column.
                            string jiraConnection = ConfigManagement.config.s_jira_connections + " " + jiraCredentials.Cells[1, i].Value;

                            dynamic iteratorWorksheet = null;
                            dynamic iteratorWorksheet2 = null;

                            // Scans the active workbook. iteratorWorksheet2 keeps the last sheet
                            // seen, so when nothing matches it points to the final sheet.
                            foreach (Excel.Worksheet worksheet in jiraCredentials.Worksheet.Application.ActiveWorkbook.Worksheets)
                            {
                                if (worksheet.Name == jiraConnection)
                                {
                                    iteratorWorksheet = worksheet;
                                    break;
                                }
                                iteratorWorksheet2 = worksheet;
                            }

                            if (iteratorWorksheet == null)
                            {
                                // With Before missing and After set to the last sheet seen, the
                                // new sheet goes at the end of the workbook.
                                iteratorWorksheet = (Excel.Worksheet)workingWorkbook.Worksheets.Add(Type.Missing, iteratorWorksheet2);
                                iteratorWorksheet.Name = jiraConnection;
                            }
                            iteratorWorksheet.Select();
                            // Labels go in column B and this column's four values in column C,
                            // overwriting earlier content on a reused sheet.
                            iteratorWorksheet.Cells[1, 2].Value = "Servername";
                            iteratorWorksheet.Cells[2, 2].Value = "baseURL";
                            iteratorWorksheet.Cells[3, 2].Value = "username";
                            iteratorWorksheet.Cells[4, 2].Value = "password";

                            iteratorWorksheet.Cells[1, 3].Value = jiraCredentials.Cells[1, i].Value;
                            iteratorWorksheet.Cells[2, 3].Value = jiraCredentials.Cells[2, i].Value;
                            iteratorWorksheet.Cells[3, 3].Value = jiraCredentials.Cells[3, i].Value;
                            iteratorWorksheet.Cells[4, 3].Value = jiraCredentials.Cells[4, i].Value;

                            // Returns at the first column that reaches this branch, so later
                            // connection columns are not tried.
                            return false;
                        }
                        #endregion
                    }
                }
                return connectionToken != 0;
            }
        }
        #endregion
    }
}
