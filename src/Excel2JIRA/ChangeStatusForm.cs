/*
 * Builds a dialog at run time for editing an issue's fields, logging work and adding a comment
 * before a workflow action is applied to the issue. The constructor turns each given field into a
 * labelled input, stacking them down the panel with the shared starting cursor. Each input is
 * filled from the connector or the cached project data and recorded in the controls dictionary
 * under its field. On Confirm, each dictionary entry becomes a RemoteFieldValue; for most built-in
 * fields this happens only when the input differs from the loaded issue. The worklog is then
 * submitted through the separate worklog dictionary, a non-empty comment is posted, and the
 * workflow action is progressed with the collected values. Failures during construction or
 * confirmation are logged and shown on the main summary form.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Log;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;

namespace Excel2JIRA
{
    public partial class ChangeStatusForm : Form
    {
        /// <summary>
        /// Layout cursor shared by every add method: each places its control at this point and then
        /// moves Y down (20 after a label, 25 after a single-line input, 110 after a multi-line
        /// box, 125 after the worklog group). The order of the calls therefore fixes the vertical
        /// order of the rows, and the final Y sets the panel height in the constructor.
        /// </summary>
        private Point starting = new Point(15, 10);
        /// <summary>
        /// Sizes shared by the generated labels, single-line inputs and outer multi-select boxes;
        /// being static, they are shared by every instance of the form.
        /// </summary>
        private static Size lblSize = new Size(63, 15);
        private static Size tbSize = new Size(170, 20);
        private static Size mscbSize = new Size(280, 20);
        /// <summary>
        /// Created with the form but positioned and wired only in addButtons, which runs after all
        /// field rows so the buttons land below them.
        /// </summary>
        private Button cancelBtn = new Button();
        private Button confirmBtn = new Button();
        /// <summary>
        /// The issue as loaded before editing; prepareRemoteFieldValue compares the inputs against
        /// it to decide which fields changed.
        /// </summary>
        private RemoteIssue issue;
        /// <summary>
        /// Workflow action whose id is passed to ProgressWorkflowAction on Confirm.
        /// </summary>
        private RemoteNamedObject active;
        /// <summary>
        /// Derived from the issue key in the constructor and used by every populate and translate
        /// call, so it must be set before initializeForm runs.
        /// </summary>
        private string projectKey;
        private RemoteField[] fieldToChange;
        /// <summary>
        /// Holds one entry per field that got an input. The addNew methods add the entry and the
        /// populate calls read it back through controls[field], so a field added twice would throw
        /// from Dictionary.Add. The worklog inputs and the comment box are kept out of it, which is
        /// why confirmButton_Click handles them separately.
        /// </summary>
        private Dictionary<RemoteField, Control> controls;
        /// <summary>
        /// Stays null unless addLogWork ran. Its string keys (timespent, datestarted, reduceTb,
        /// settoTb, reduceRb, settoRb, useRb, adjustRb) tie together addLogWork, the radio handlers
        /// and setEstimateAndTimeSpent.
        /// </summary>
        private Dictionary<string, Control> worklog; // A dictionary containing adjustments for time spent
        /// <summary>
        /// Created by addButtons; on Confirm any non-empty text is posted as a comment before the
        /// workflow action.
        /// </summary>
        private TextBox tbComment;

        /// <summary>
        /// Builds only the designer layout and leaves issue, projectKey and controls unset, so none
        /// of the field logic can run on a form made this way.
        /// </summary>
        private ChangeStatusForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeStatusForm(string title, RemoteIssue issue, string projectKey, RemoteNamedObject active, RemoteField[] fields)
        {
            // Everything runs inside one try. A failure while querying the connector for options
            // therefore ends in a logged error and the summary dialog instead of an exception out
            // of the constructor. The form then keeps whatever rows were added before the failure
            // and skips the sizing below.
            try
            {
                InitializeComponent();
                // Replaces the designer title with the caller's title.
                this.Text = title;
                this.issue = issue;
                this.active = active;
                this.fieldToChange = fields;
                controls = new Dictionary<RemoteField, Control>();
                // Find projectKey
                if (issue.key.Contains("-"))
                {
                    // The project key is the part before the first hyphen, so "ABC-123" gives
                    // "ABC"; a key with no hyphen is used whole.
                    this.projectKey = issue.key.Substring(0, issue.key.IndexOf('-'));
                }
                else
                {
                    this.projectKey = issue.key;
                }
                // Must follow the setting of projectKey and controls, because the populate methods
                // called while building the rows read both.
                initializeForm(fields);
                
                // Handle case of big amount of components
                panel1.Height = starting.Y + 30;
                // The panel is 30 pixels taller than the final cursor, so the 23-pixel button row
                // fits. When the panel is shorter than the window, the window shrinks to it: a
                // final cursor Y of 300 gives a 330 panel and a window height and minimum of 370.
                // A taller panel leaves the window height unchanged and the designer's AutoScroll
                // lets it scroll. In both cases the maximum height is the panel height plus 40.
                if (panel1.Height < this.Height)
                {
                    this.MinimumSize = new Size(this.Width, panel1.Height + 40);
                    this.Height = panel1.Height + 40;
                }
                this.MaximumSize = new Size(this.Width, panel1.Height + 40);
            }
            catch (Exception e)
            {
                // Both the message and the stack trace go to the log under the ERROR16 prefix,
                // then the message is shown modally on the shared summary form.
                Logger.WriteLog(LogLevel.ERROR, "ERROR16: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR16ST: " + e.StackTrace);

                Mainframe.summaryForm.printMessage("ERROR16: "+ e.Message);
                Mainframe.summaryForm.ShowDialog();
            }
        }

        /// <summary>
        /// For Fix For
        /// </summary>
        /// <param name="cbFix">container for FixFor</param>
        private void populateFixVersions(ComboBoxExtension cbFix)
        {
            // Fix versions come from the cached project data rather than a fresh connector query.
            // They are added to the multi-select's inner list, reached through ChildControl. An
            // empty list disables the whole input.
            Dictionary<string, RemoteVersion>.ValueCollection versionCollection = InstanceManager.Instance.CachedDataProcessor.cachedProjects[projectKey].versions.Values;

            if (versionCollection != null)
            {
                foreach (RemoteVersion version in versionCollection)
                {
                    ((ListBox)cbFix.ChildControl).Items.Add(version.name);
                }
                if (((ListBox)cbFix.ChildControl).Items.Count == 0)
                {
                    cbFix.Enabled = false;
                }
            }
        }

        /// <summary>
        /// For Assignee
        /// </summary>
        /// <param name="cbAssignee"></param>
        private void populateAssignee(ComboBox cbAssignee)
        {
            List<string> list = InstanceManager.Instance.JiraConnector.GetAllIssueUsers(issue.key);
            if (list != null)
            {
                foreach (string user in list)
                {
                    cbAssignee.Items.Add(user);
                }
            }
            // IndexOf returns -1 when the current assignee is not among the listed users, which
            // leaves nothing selected; addComponent then writes issue.assignee into the text
            // regardless.
            cbAssignee.SelectedIndex = cbAssignee.Items.IndexOf(issue.assignee);

        }

        /// <summary>
        /// Fill Resolution options
        /// </summary>
        /// <param name="cbResolve"></param>
        private void populateResolutions(ComboBox cbResolve)
        {
            // Only names are shown. The first one is preselected whenever any exist, so the
            // resolution box is then non-empty and prepareRemoteFieldValue includes a resolution
            // value.
            Dictionary<string, RemoteResolution> resolutions = InstanceManager.Instance.JiraConnector.GetResolutions(projectKey);
            foreach (KeyValuePair<string, RemoteResolution> pair in resolutions)
            {
                cbResolve.Items.Add(pair.Value.name);
            }
            if (cbResolve.Items.Count > 0)
                cbResolve.SelectedIndex = 0;
        }

        /// <summary>
        /// Populate Affected Versions
        /// </summary>
        /// <param name="cbAffects">Affected Version control</param>
        private void populateAffectVersions(ComboBoxExtension cbAffects)
        {
            // Affected versions are queried from the connector on each build, unlike fix versions,
            // which come from the cache.
            Dictionary<string, RemoteVersion> affectVersions = InstanceManager.Instance.JiraConnector.GetVersions(projectKey);
            foreach (KeyValuePair<string, RemoteVersion> pair in affectVersions)
            {
                ((ListBox)cbAffects.ChildControl).Items.Add(pair.Value.name);
            }
        }

        /// <summary>
        /// Fill Comoponents
        /// </summary>
        /// <param name="cbComp">components</param>
        private void populateComponents(ComboBoxExtension cbComp)
        {
            Dictionary<string, RemoteComponent> components = InstanceManager.Instance.JiraConnector.GetComponents(projectKey);
            foreach (KeyValuePair<string, RemoteComponent> pair in components)
            {
                ((ListBox)cbComp.ChildControl).Items.Add(pair.Value.name);
            }
        }

        /// <summary>
        /// Fill Reporters options
        /// </summary>
        /// <param name="cbReporters"></param>
        private void populateReporters(ComboBox cbReporters)
        {
            // Reporters are listed by full name from the cached project data;
            // prepareRemoteFieldValue maps the chosen full name back to a username.
            List<string> reporters = InstanceManager.Instance.CachedDataProcessor.cachedProjects[projectKey].fullNames;
            foreach (string reporter in reporters)
            {
                cbReporters.Items.Add(reporter);
            }
        }

        /// <summary>
        /// Fill Issue Types options
        /// </summary>
        /// <param name="cbIssueTypes"></param>
        private void populateIssueTypes(ComboBox cbIssueTypes)
        {
            // The issue-type query receives the project key after TranslateProjectKey, while the
            // other queries use projectKey as is.
            Dictionary<string, RemoteIssueType> issueTypes = InstanceManager.Instance.JiraConnector.GetIssueTypes(InstanceManager.Instance.CachedDataProcessor.TranslateProjectKey(projectKey));
            foreach (KeyValuePair<string, RemoteIssueType> pair in issueTypes)
            {
                cbIssueTypes.Items.Add(pair.Value.name);
            }
        }

        /// <summary>
        /// Fill Priority options
        /// </summary>
        /// <param name="cbPrior"></param>
        private void populatePriorities(ComboBox cbPrior)
        {
            // Only names are listed; prepareRemoteFieldValue turns the chosen name back into an id
            // with TranslatePriorityName.
            Dictionary<string, RemotePriority> priorities = InstanceManager.Instance.JiraConnector.GetPriorities(projectKey);
            foreach (KeyValuePair<string, RemotePriority> pair in priorities)
            {
                cbPrior.Items.Add(pair.Value.name);
            }
        }

        /// <summary>
        /// Fill Custom Field, Select option
        /// </summary>
        /// <param name="field">Field to populate</param>
        /// <param name="cbOptions">Combobox to place value in</param>
        private void populateCustomComboOptions(RemoteField field, ComboBox cbOptions)
        {
            // Options are fetched for this project, field name and issue. The current value is
            // then selected if it is among them; otherwise the selection is cleared with -1.
            List<string> options = InstanceManager.Instance.JiraConnector.GetOptions(projectKey, field.name, issue.key);
            foreach (string option in options)
            {
                cbOptions.Items.Add(option);
            }

            string value = InstanceManager.Instance.JiraConnector.GetCustomFieldValue(issue.key, field.name);
            if (cbOptions.Items.Contains(value))
                cbOptions.SelectedIndex = cbOptions.Items.IndexOf(value);
            else
                cbOptions.SelectedIndex = -1;
        }

        /// <summary>
        /// Fill Custom Field, Select Multi
        /// </summary>
        /// <param name="field">Field to populate with</param>
        /// <param name="cbCustom">Combobox container to put value in</param>
        private void populateCustomMultiCombo(RemoteField field, ComboBoxExtension cbCustom)
        {
            List<string> options = InstanceManager.Instance.JiraConnector.GetOptions(projectKey, field.name, issue.key);
            foreach (string option in options)
            {
                 ((ListBox)cbCustom.ChildControl).Items.Add(option);
            }

            string value = InstanceManager.Instance.JiraConnector.GetCustomFieldValue(issue.key, field.name);
            // Commas in the fetched value become the '-' separator the form uses for multiple
            // names. For example, "Red,Blue" becomes "Red-Blue", is shown in the text box, and
            // "Red" and "Blue" are each marked selected in the inner list.
            value = value.Replace(',', '-');
            cbCustom.TxTTextBox.Text = value;
            string[] names = value.Split('-');
            foreach (string name in names)
            {
                ((ListBox)cbCustom.ChildControl).SelectedItems.Add(name);
            }
        }

        /// <summary>
        /// Fill Custom Field, Select Multi Users
        /// </summary>
        /// <param name="field">Field to populate with</param>
        /// <param name="cbCustom">Combobox container to put value in</param>
        private void populateCustomUsersMultiCombo(RemoteField field, ComboBoxExtension cbCustom)
        {
           
        }

        /// <summary>
        /// Perform actions with JIRA and Excel
        /// </summary>
        private void confirmButton_Click(Object sender, EventArgs e)
        {
            // Field values are gathered first, with null results (unchanged or unsupported fields)
            // skipped. The worklog, the comment and the workflow action follow in that order.
            try {
                List<RemoteFieldValue> fieldValues = new List<RemoteFieldValue>();
                foreach (KeyValuePair<RemoteField, Control> pair in controls)
                {
                    RemoteFieldValue field = prepareRemoteFieldValue(pair);
                    if (field != null)
                    {
                        fieldValues.Add(field);
                    }
                }
                // This block matters only when addLogWork built the dictionary. Through
                // short-circuit evaluation, setEstimateAndTimeSpent is called only here, and it
                // submits the worklog as a side effect. A false result with an empty Time Spent
                // means no work was logged and confirmation continues. A false result with Time
                // Spent filled (reduce-by or set-to chosen with its box empty) shows the message
                // and returns before closing, so the user can correct it.
                if (worklog != null && worklog["timespent"] != null && setEstimateAndTimeSpent() == false && worklog["timespent"].Text.ToString() != "")
                {
                    MessageBox.Show("WorkLog fields are incorrect!");
                    return;
                }
                else
                {
                    // The comment is posted before the transition, with the connector's username
                    // as author.
                    if (tbComment.Text != "")
                    {
                        RemoteComment comment = new RemoteComment();
                        comment.author = InstanceManager.Instance.JiraConnector.Username;
                        comment.body = tbComment.Text;
                        InstanceManager.Instance.JiraConnector.AddComment(issue.key, comment);
                    }
                    // All collected changes go in one transition call made with the active
                    // action's id; when nothing changed, an empty array is passed.
                    InstanceManager.Instance.JiraConnector.ProgressWorkflowAction(issue.key, active.id, fieldValues.ToArray());
                }
            } //try ends
            catch(Exception ex)
            {
                // Logged under the ERROR11 prefix; the summary message also carries the stack
                // trace.
                Logger.WriteLog(LogLevel.ERROR, "ERROR11: " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR11ST: " + ex.StackTrace);

                Mainframe.summaryForm.printMessage("ERROR11: " + ex.Message+"; \nStackTrace: "+ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
            // Reached after success and after a caught exception alike, so the form closes either
            // way; only the rejected-worklog path returns early and keeps it open.
            this.Close();
        }

        /// <summary>
        /// Prepare values for certain field
        /// </summary>
        /// <param name="pair">Current component</param>
        /// <returns>Filled out field</returns>
        private RemoteFieldValue prepareRemoteFieldValue(KeyValuePair<RemoteField, Control> pair)
        {
            // Returns null when the field has nothing to send. Most built-in cases compare the
            // input with the loaded issue and build a value only on a difference, which keeps
            // unchanged fields out of the transition.
            RemoteFieldValue fieldValue = null;
            switch (pair.Key.id)
            {
                case "resolution":
                    {
                        // Any non-empty resolution text is sent, without comparing it to the
                        // issue.
                        if (pair.Value.Text != "")
                        {
                            fieldValue = new RemoteFieldValue();
                            string resolutionId = InstanceManager.Instance.CachedDataProcessor.TranslateResolutionName(projectKey, pair.Value.Text);
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { pair.Value.Text };
                        }
                        break;
                    }
            
                case "fixVersions":
                    {
                        List<string> values=null;
                        // The box text holds names joined with '-', as addComponent builds it.
                        // When the count matches the issue's current fix versions, each new name
                        // is looked up among the current ones, and the first missing name triggers
                        // a full replacement list. If every name is found, nothing is sent, so
                        // reordering alone is not a change. With current 1.0 and 2.0 and text
                        // "1.0-3.0", 3.0 is missing, so both names are translated to version ids
                        // and sent.
                        string[] newFixVersions = ((ComboBoxExtension)pair.Value).TxTTextBox.Text.Split('-');
                        if (issue.fixVersions.Length == newFixVersions.Length)
                        {
                            values = new List<string>();
                            foreach (RemoteVersion item in issue.fixVersions)
                            {
                                {
                                    values.Add(item.name);
                                }
                            }

                            foreach (string item in newFixVersions)
                            {
                                bool flag = false;
                                foreach (string txt in values)
                                {
                                    if (item.Equals(txt))
                                    {
                                        flag = true;
                                        break;
                                    }
                                }

                                if (flag == false)
                                {
                                    fieldValue = new RemoteFieldValue();
                                    fieldValue.id = pair.Key.id;
                                    values = new List<string>();
                                    foreach (string version in newFixVersions)
                                    {
                                        values.Add(InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, version));
                                    }
                                    fieldValue.values = values.ToArray();
                                    break;
                                }

                            }
                        }
                        else
                        {
                            {
                                // The counts differ, so the list is sent without comparing names;
                                // one current version against "1.0-2.0" lands here.
                                fieldValue = new RemoteFieldValue();
                                fieldValue.id = pair.Key.id;
                                values = new List<string>();
                                foreach (string item in newFixVersions)
                                {
                                    values.Add(InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, item));
                                }
                                fieldValue.values = values.ToArray();
                            }
                        }

                        // If the first translated entry is null, the whole value is dropped
                        // instead of being sent.
                        if (fieldValue != null && fieldValue.values != null && fieldValue.values.Length > 0 && fieldValue.values[0] == null)
                        {
                            fieldValue = null;
                        }

                        break;
                    }
                // Time logging is not a transition field; confirmButton_Click sends it through
                // setEstimateAndTimeSpent.
                case "worklog":
                    {
                        break;
                    }
                case "assignee":
                    {
                        // Sent only when the text is non-empty and differs, by exact string, from
                        // the issue's current assignee.
                        if (pair.Value.Text != "" && !string.Equals(pair.Value.Text, issue.assignee))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { pair.Value.Text };
                        }
                        break;
                    }
                case "versions":
                    {
                        List<string> values = null;
                        // Same rule as fixVersions, applied to the issue's affected versions.
                        string[] newVersions = ((ComboBoxExtension)pair.Value).TxTTextBox.Text.Split('-');
                        if (issue.affectsVersions.Length == newVersions.Length)
                        {
                            values = new List<string>();
                            foreach (RemoteVersion item in issue.affectsVersions)
                            {
                                {
                                    values.Add(item.name);
                                }
                            }

                            foreach (string item in newVersions)
                            {
                                bool flag = false;
                                foreach (string txt in values)
                                {
                                    if (item.Equals(txt))
                                    {
                                        flag = true;
                                        break;
                                    }
                                }

                                if (flag == false)
                                {
                                    fieldValue = new RemoteFieldValue();
                                    fieldValue.id = pair.Key.id;
                                    values = new List<string>();
                                    foreach (string version in newVersions)
                                    {
                                        values.Add(InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, version));
                                    }
                                    fieldValue.values = values.ToArray();
                                    break;
                                }

                            }
                        }
                        else
                        {
                            {
                                fieldValue = new RemoteFieldValue();
                                fieldValue.id = pair.Key.id;
                                values = new List<string>();
                                foreach (string item in newVersions)
                                {
                                    values.Add(InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, item));
                                }
                                fieldValue.values = values.ToArray();
                            }
                        }

                        if (fieldValue != null && fieldValue.values != null && fieldValue.values.Length > 0 && fieldValue.values[0] == null)
                        {
                            fieldValue = null;
                        }

                        break;
                    }
                case "components":
                    {
                        List<string> values = null;
                        // Same rule as fixVersions, applied to components, with names translated
                        // to component ids through TranslateComponentName.
                        string[] newComponents = ((ComboBoxExtension)pair.Value).TxTTextBox.Text.Split('-');
                        if (issue.components.Length == newComponents.Length)
                        {
                            values = new List<string>();
                            foreach(RemoteComponent item in issue.components)
                            {
                                {
                                    values.Add(item.name);
                                }
                            }
                            
                            foreach (string item in newComponents)
                            {
                                bool flag = false;
                                foreach (string txt in values)
                                {
                                    if (item.Equals(txt))
                                    {
                                        flag = true;
                                        break;
                                    }
                                }

                                if (flag == false)
                                {
                                    fieldValue = new RemoteFieldValue();
                                    fieldValue.id = pair.Key.id;
                                    values = new List<string>();
                                    foreach (string version in newComponents)
                                    {
                                        values.Add(InstanceManager.Instance.CachedDataProcessor.TranslateComponentName(projectKey, version));
                                    }
                                    fieldValue.values = values.ToArray();
                                    break;
                                }

                            }
                        }
                        else
                        {
                            {
                                fieldValue = new RemoteFieldValue();
                                fieldValue.id = pair.Key.id;
                                values = new List<string>();
                                foreach (string item in newComponents)
                                {
                                    values.Add(InstanceManager.Instance.CachedDataProcessor.TranslateComponentName(projectKey, item));
                                }
                                fieldValue.values = values.ToArray();
                            }
                        }

                        if (fieldValue != null && fieldValue.values != null && fieldValue.values.Length > 0 && fieldValue.values[0] == null)
                        {
                            fieldValue = null;
                        }

                        break;
                    }
                case "summary":
                    {
                        // An emptied summary is not sent; other text is sent only when it differs
                        // from the current summary.
                        if (pair.Value.Text != "" && !string.Equals(pair.Value.Text, issue.summary))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { pair.Value.Text };
                        }
                        break;
                    }
                case "reporter":
                    {
                        // The selected full name is turned into a username both for the comparison
                        // and for the value sent. A null lookup result drops the value at the
                        // check below.
                        if (pair.Value.Text != "" && !string.Equals(InstanceManager.Instance.JiraConnector.GetUsernameByFullName(pair.Value.Text), issue.reporter))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { InstanceManager.Instance.JiraConnector.GetUsernameByFullName(pair.Value.Text) };
                        }

                        if (fieldValue != null && fieldValue.values != null && fieldValue.values.Length > 0 && fieldValue.values[0] == null)
                        {
                            fieldValue = null;
                        }
                        break;
                    }
                case "duedate":
                    {
                        // When the issue had no due date, the picker was preset to DateTime.Today,
                        // so leaving it untouched sends nothing. Values are formatted with the
                        // DateFormat setting and the date rules of the connector's user locale,
                        // not with the picker's display format.
                        if (issue.duedate!=null && !DateTime.Equals(((DateTimePicker)pair.Value).Value, issue.duedate.Value))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            string value = null;
                            DateTime time = ((DateTimePicker)pair.Value).Value;
                            DateTimeFormatInfo dtFormat = new CultureInfo(InstanceManager.Instance.JiraConnector.UserLocale, false).DateTimeFormat;
                            value = ((DateTimePicker)pair.Value).Value.ToString((string)Excel2JIRA.Properties.Settings.Default["DateFormat"], dtFormat);
                            fieldValue.values = new string[] { value };
                        }
                        else if (!DateTime.Equals(((DateTimePicker)pair.Value).Value, DateTime.Today))
                        {
                            // Reached when the issue has no due date or when the picker equals the
                            // issue's date; in either case a formatted value is built whenever the
                            // picker is not today at midnight.
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            DateTimeFormatInfo dtFormat = new CultureInfo(InstanceManager.Instance.JiraConnector.UserLocale, false).DateTimeFormat;
                            string value = ((DateTimePicker)pair.Value).Value.ToString((string)Excel2JIRA.Properties.Settings.Default["DateFormat"], dtFormat);
                            fieldValue.values = new string[] { value };
                        }
                        break;
                    }
                case "timetracking":
                    {
                        // The original estimate is written straight to the server here rather than
                        // added to the transition values. The write happens only when the parsed
                        // seconds differ from the server's value and parsing did not return -1.
                        // Since this runs while values are being gathered, it precedes the
                        // worklog, comment and transition steps, and fieldValue stays null.
                        if (pair.Value.Text != "")
                        {
                            long prevEstimate = InstanceManager.Instance.JiraConnector.GetOriginalEstimate(issue.key);
                            long currEstimate = InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(pair.Value.Text);
                            if (prevEstimate != currEstimate && currEstimate!=-1)
                            {
                                InstanceManager.Instance.JiraConnector.SetOriginalEstimate(issue.key, currEstimate);
                            }
                        }
                        break;
                    }
                    
                case "description":
                    {
                        // There is no empty check, so clearing the description sends an empty
                        // string.
                        if (!string.Equals(pair.Value.Text, issue.description))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { pair.Value.Text };
                        }
                        break;
                    }
                    
                case "environment":
                    {
                        // As with description, an emptied environment is sent as an empty value.
                        if (!string.Equals(pair.Value.Text, issue.environment))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { pair.Value.Text };
                        }
                        break;
                    }
                    
                case "issuetype":
                    {
                        // The chosen name is translated to an id and compared with issue.type,
                        // which holds an id; addComponent translates in the other direction for
                        // display.
                        string newIssueValue = InstanceManager.Instance.CachedDataProcessor.TranslateIssueTypeName(projectKey, pair.Value.Text);
                        if (!string.Equals(newIssueValue, issue.type))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { newIssueValue };
                        }
                        break;
                    }
                    
                case "priority":
                    {
                        // As with issue type, the name becomes an id before comparison with
                        // issue.priority.
                        string newPriority = InstanceManager.Instance.CachedDataProcessor.TranslatePriorityName(projectKey, pair.Value.Text);
                        if (!string.Equals(newPriority, issue.priority))
                        {
                            fieldValue = new RemoteFieldValue();
                            fieldValue.id = pair.Key.id;
                            fieldValue.values = new string[] { newPriority };
                        }
                        break;
                    }
                default:
                    {
                        // Any id not matched above is handled as a custom field.
                        fieldValue = GetCustomFieldValue(pair);
                        break;
                    }
            }
            return fieldValue;
        }

        /// <summary>
        /// Builds the value according to a custom field type, looked up by field name on each call,
        /// and returns null for types it does not handle. The id is preset, so each branch fills in
        /// only the values.
        /// </summary>
        private RemoteFieldValue GetCustomFieldValue(KeyValuePair<RemoteField, Control> pair)
        {
            RemoteFieldValue fieldValue = new RemoteFieldValue();
            fieldValue.id = pair.Key.id;
            List<string> values = new List<string>();
            switch (InstanceManager.Instance.JiraConnector.GetCustomFieldType(pair.Key.name))
            {
                case "MultiUserCFType":
                    // The text box holds full names joined with '-'; each one is mapped to a
                    // username, so "A-B" yields two username lookups.
                    string[] multiTexts = ((ComboBoxExtension)pair.Value).TxTTextBox.Text.Split('-');
                    foreach (string text in multiTexts)
                    {
                        values.Add(InstanceManager.Instance.JiraConnector.GetUsernameByFullName(text));
                    }
                    fieldValue.values = values.ToArray();
                    break;
                case "MultiSelectCFType":
                    // Multi-select options are sent as written, split on '-'.
                    string[] texts = ((ComboBoxExtension)pair.Value).TxTTextBox.Text.Split('-');
                    foreach (string text in texts)
                    {
                        values.Add(text);
                    }
                    fieldValue.values = values.ToArray();
                    break;
                case "SelectCFType":
                    values.Add(pair.Value.Text);
                    fieldValue.values = values.ToArray();
                    break;
                case "DateCFType":
                    // The stored value is parsed with Convert.ToDateTime, which follows the
                    // current culture, and compared with the picker. An equal date breaks out with
                    // values unset, and so does a picker equal to today when there was no stored
                    // value. Otherwise a new value is formatted the same way as duedate.
                    string oldValue = InstanceManager.Instance.JiraConnector.GetCustomFieldValue(issue.key, pair.Key.name);
                    if (!String.IsNullOrEmpty(oldValue))
                    {
                        Convert.ToDateTime(oldValue);
                        if (DateTime.Equals(((DateTimePicker)pair.Value).Value, Convert.ToDateTime(oldValue)))
                            break;
                        fieldValue = new RemoteFieldValue();
                        fieldValue.id = pair.Key.id;
                        string value = null;
                        DateTime time = ((DateTimePicker)pair.Value).Value;
                        DateTimeFormatInfo dtFormat = new CultureInfo(InstanceManager.Instance.JiraConnector.UserLocale, false).DateTimeFormat;
                        value = ((DateTimePicker)pair.Value).Value.ToString((string)Excel2JIRA.Properties.Settings.Default["DateFormat"], dtFormat);
                        fieldValue.values = new string[] { value };
                    }
                    else
                    {
                        if (DateTime.Equals(((DateTimePicker)pair.Value).Value, DateTime.Today))
                            break;
                        fieldValue = new RemoteFieldValue();
                        fieldValue.id = pair.Key.id;
                        string value = null;
                        DateTime time = ((DateTimePicker)pair.Value).Value;
                        DateTimeFormatInfo dtFormat = new CultureInfo(InstanceManager.Instance.JiraConnector.UserLocale, false).DateTimeFormat;
                        value = ((DateTimePicker)pair.Value).Value.ToString((string)Excel2JIRA.Properties.Settings.Default["DateFormat"], dtFormat);
                        fieldValue.values = new string[] { value };
                    }
                    break;
                case "RenderableTextCFType":
                    values.Add(pair.Value.Text);
                    fieldValue.values = values.ToArray();
                    break;
                default:
                    return null; //Unsupported custom field type
            }
                                   
            // Drops the value when its first entry is null, such as a username lookup that
            // returned null for the first name.
            if (fieldValue.values != null && fieldValue.values.Length > 0 && fieldValue.values[0] == null)
            {
                fieldValue = null;
            }
            return fieldValue;
        }

        /// <summary>
        /// Submits the worklog with the remaining-estimate mode picked by the radio buttons. It
        /// returns false when nothing can be logged: an empty Time Spent, or reduce-by or set-to
        /// chosen with its box empty. The buttons share one group box, so at most one is checked.
        /// If none is checked, the method returns true without logging. Time strings are passed as
        /// typed.
        /// </summary>
        private bool setEstimateAndTimeSpent()
        {
            if (worklog["timespent"].Text == "")
            {
                return false;
            }
            if (((RadioButton)worklog["adjustRb"]).Checked)
            {
                InstanceManager.Instance.JiraConnector.AddWorklogAndAutoAdjustRemainingEstimate(issue.key,
                    worklog["timespent"].Text, ((DateTimePicker)worklog["datestarted"]).Value);
            }
            else if (((RadioButton)worklog["reduceRb"]).Checked)
            {
                if (worklog["reduceTb"].Text == "")
                    return false;
                InstanceManager.Instance.JiraConnector.AddWorklogWithReducedRemainingEstimate(issue.key,
                    worklog["timespent"].Text, ((DateTimePicker)worklog["datestarted"]).Value, worklog["reduceTb"].Text);
            }
            else if (((RadioButton)worklog["settoRb"]).Checked)
            {
                if (worklog["settoTb"].Text == "")
                    return false;
                InstanceManager.Instance.JiraConnector.AddWorklogWithNewRemainingEstimate(issue.key,
                    worklog["timespent"].Text, ((DateTimePicker)worklog["datestarted"]).Value, worklog["settoTb"].Text);
            }
            else if (((RadioButton)worklog["useRb"]).Checked)
            {
                InstanceManager.Instance.JiraConnector.AddWorklogAndRetainRemainingEstimate(issue.key,
                    worklog["timespent"].Text, ((DateTimePicker)worklog["datestarted"]).Value);
            }
            return true;
        }

        /// <summary>
        /// Accepts the input when every space-separated token contains a match for one of four
        /// patterns: weeks with any digits, days 1-4, hours 1-7, or minutes with one or two digits.
        /// Regex.IsMatch is unanchored, so a token passes if any part of it matches: "12h" passes
        /// through "2h", while "5d" fails because no digit 1-4 precedes the d. Splitting on single
        /// spaces means an empty string or a double space produces an empty token that fails, which
        /// is why callers accept "" themselves.
        /// </summary>
        private bool ValidateEstimate(string input)
        {
            string w = "[0-9]{1,}w";       // [0-9]{1,}w
            string d = "[1-4]{1}d";
            string h = "[1-7]{1}h";        // [1-7]{1}h
            string m = "[0-9]{1,2}m";
            string[] restrictions = { w, d, h, m };
            string[] estimates = input.Split(' ');
            bool[] recognised = new bool[estimates.Length];
            for (int i = 0; i < estimates.Length; i++)
            {
                foreach (string str in restrictions)
                {
                    if (Regex.IsMatch(estimates[i], str))
                    {
                        recognised[i] = true;
                        break;
                    }
                }
                // The first unrecognised token ends the check with false, and later tokens are not
                // examined.
                if (recognised[i] == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Empty or valid text is accepted when focus leaves the set-to box. Otherwise a message
        /// appears and focus is pulled back, keeping the user in the box until it is fixed or
        /// cleared.
        /// </summary>
        private void tbSetTo_Leave(object sender, EventArgs e)
        {
            TextBox sendertb = (TextBox)sender;
            if (ValidateEstimate(sendertb.Text) || sendertb.Text=="")
                return;
            MessageBox.Show("Estimate is incorrect!");
            sendertb.Focus();
        }

        /// <summary>
        /// Same rule as the set-to box, for the reduce-by box.
        /// </summary>
        private void tbReduceBy_Leave(object sender, EventArgs e)
        {
            TextBox sendertb = (TextBox)sender;
            if (ValidateEstimate(sendertb.Text) || sendertb.Text=="")
                return;
            MessageBox.Show("Estimate is incorrect!");
            sendertb.Focus();
        }

        /// <summary>
        /// Closes without sending anything to the server.
        /// </summary>
        private void cancelButton_Click(Object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// CheckedChanged fires both when the button becomes checked and when it loses the check.
        /// One case enables the set-to box; the other clears and disables it, so text typed for a
        /// mode that is no longer chosen is discarded.
        /// </summary>
        private void rbSetTo_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = ((RadioButton)sender);
            if (rb.Checked)
                ((TextBox)worklog["settoTb"]).Enabled = true;
            else
            {
                ((TextBox)worklog["settoTb"]).Text = "";
                ((TextBox)worklog["settoTb"]).Enabled = false;
            }
        }

        /// <summary>
        /// Same pattern as rbSetTo_CheckedChanged, for the reduce-by box.
        /// </summary>
        private void rbReduceBy_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = ((RadioButton)sender);
            if (rb.Checked)
                ((TextBox)worklog["reduceTb"]).Enabled = true;
            else
            {
                ((TextBox)worklog["reduceTb"]).Text = "";
                ((TextBox)worklog["reduceTb"]).Enabled = false;
            }
        }

        /// <summary>
        /// Shared by the worklog Time Spent box and the timetracking estimate box; it follows the
        /// same rule as the other Leave handlers, with a different message.
        /// </summary>
        private void tbTimeSpent_Leave(object sender, EventArgs e)
        {
            TextBox sendertb = (TextBox)sender;
            if (ValidateEstimate(sendertb.Text) || sendertb.Text == "")
                return;
            MessageBox.Show("Time Spent is incorrect!");
            sendertb.Focus();
        }

        /// <summary>
        /// Layout is suspended while the rows are added one after another. Fields whose id contains
        /// "customfield_" are skipped here. Other ids go through addComponent, which still builds
        /// custom inputs for unmatched ids that the connector reports as custom. The comment box
        /// and buttons are added last so they sit below every field.
        /// </summary>
        private void initializeForm(RemoteField[] fields)
        {
            SuspendLayout();
            foreach (RemoteField field in fields)
            {
                if (field.id.Contains("customfield_"))
                    continue;
                addComponent(field);
            }
            addButtons();
            ResumeLayout(false);
        }

        /// <summary>
        /// Each case creates the input first, which registers it in controls, and then fills or
        /// initialises it through controls[field]; the lookup only works in that order.
        /// </summary>
        private void addComponent(RemoteField field)
        {
            switch (field.id)
            {
                case "resolution":
                    {
                        addNewComboBox(field);
                        populateResolutions((ComboBox)controls[field]);
                        break;
                    }
                case "fixVersions":
                    {
                        addNewMultiSelectComboBox(field);
                        populateFixVersions((ComboBoxExtension)controls[field]);
                        // For the three multi-select fields, the issue's current names are marked
                        // selected in the inner list and joined with '-' into the text box, so
                        // versions 1.0 and 2.0 give "1.0-2.0", the form prepareRemoteFieldValue
                        // splits. The text box is then disabled so it cannot be typed into
                        // directly.
                        RemoteVersion[] items = issue.fixVersions;
                        if (items != null && items.Length > 0)
                        {
                            StringBuilder text = new StringBuilder();
                            text.Append(items[0].name);
                            ((ListBox)((ComboBoxExtension)controls[field]).ChildControl).SelectedItems.Add(items[0].name);
                            for (int i = 1; i < items.Length; i++)
                            {
                                text.Append("-" + items[i].name);
                                ((ListBox)((ComboBoxExtension)controls[field]).ChildControl).SelectedItems.Add(items[i].name);
                            }
                            ((ComboBoxExtension)controls[field]).TxTTextBox.Text = text.ToString();
                        }
                        ((ComboBoxExtension)controls[field]).TxTTextBox.Enabled = false;
                        break;
                    }
                case "worklog":
                    {
                        // When the OriginalEstimate setting is true, the worklog section is not
                        // built, worklog stays null and confirmButton_Click skips logging.
                        if((bool)Excel2JIRA.Properties.Settings.Default["OriginalEstimate"])
                            break;
                        addLogWork(field);
                        break;
                    }
                case "assignee":
                    {
                        addNewComboBox(field);
                        populateAssignee((ComboBox)controls[field]);
                        // Puts the current assignee into the box's text even when populateAssignee
                        // found no matching item.
                        controls[field].Text = issue.assignee;
                        break;
                    }
                case "versions":
                    {
                        addNewMultiSelectComboBox(field);
                        populateAffectVersions((ComboBoxExtension)controls[field]);
                        RemoteVersion[] items = issue.affectsVersions;
                        if (items != null && items.Length > 0)
                        {
                            StringBuilder text = new StringBuilder();
                            text.Append(items[0].name);
                            ((ListBox)((ComboBoxExtension)controls[field]).ChildControl).SelectedItems.Add(items[0].name);
                            for (int i = 1; i < items.Length; i++)
                            {
                                text.Append("-" + items[i].name);
                                ((ListBox)((ComboBoxExtension)controls[field]).ChildControl).SelectedItems.Add(items[i].name);
                            }
                            ((ComboBoxExtension)controls[field]).TxTTextBox.Text = text.ToString();
                        }
                        ((ComboBoxExtension)controls[field]).TxTTextBox.Enabled = false;
                        break;
                    }
                case "components":
                    {
                        addNewMultiSelectComboBox(field);
                        populateComponents((ComboBoxExtension)controls[field]);
                        RemoteComponent[] items = issue.components;
                        if (items != null && items.Length > 0)
                        {
                            StringBuilder text = new StringBuilder();
                            text.Append(items[0].name);
                            ((ListBox)((ComboBoxExtension)controls[field]).ChildControl).SelectedItems.Add(items[0].name);
                            for (int i = 1; i < items.Length; i++)
                            {
                                text.Append("-" + items[i].name);
                                ((ListBox)((ComboBoxExtension)controls[field]).ChildControl).SelectedItems.Add(items[i].name);
                            }
                            ((ComboBoxExtension)controls[field]).TxTTextBox.Text = text.ToString();
                        }
                        ((ComboBoxExtension)controls[field]).TxTTextBox.Enabled = false;
                        break;
                    }
                case "summary":
                    {
                        addNewTextBox(field);
                        controls[field].Text = issue.summary;
                        break;
                    }
                case "reporter":
                    {
                        addNewComboBox(field);
                        populateReporters((ComboBox)controls[field]);
                        // The reporter box starts with issue.reporter as its text.
                        controls[field].Text = issue.reporter;
                        break;
                    }
                case "duedate":
                    {
                        addNewDateTimePicker(field);
                        // The picker gets the issue's due date, or today as a placeholder that
                        // prepareRemoteFieldValue treats as unset.
                        if(issue.duedate != null)
                            ((DateTimePicker)controls[field]).Value = issue.duedate.Value;
                        else
                            ((DateTimePicker)controls[field]).Value = DateTime.Today;
                        break;
                    }
                case "timetracking":
                    {
                        // The estimate box reuses tbTimeSpent_Leave for format checking and starts
                        // with the server's original estimate, converted from seconds into the
                        // w/d/h/m form.
                        addNewTextBox(field);
                        addNewTimeTrackingLabel(field);
                        controls[field].Leave += new System.EventHandler(tbTimeSpent_Leave);
                        controls[field].Text = InstanceManager.Instance.CachedDataProcessor.TranslateSecToEstimate(InstanceManager.Instance.JiraConnector.GetOriginalEstimate(issue.key));
                        break;
                    }
                case "description":
                    {
                        addNewMultiLineTextBox(field);
                        controls[field].Text = issue.description;
                        break;
                    }
                case "environment":
                    {
                        addNewMultiLineTextBox(field);
                        controls[field].Text = issue.environment;
                        break;
                    }
                case "issuetype":
                    {
                        addNewComboBox(field);
                        populateIssueTypes((ComboBox)controls[field]);
                        // issue.type holds an id, so it is translated to a name that matches the
                        // combo's items.
                        controls[field].Text = InstanceManager.Instance.CachedDataProcessor.TranslateIssueTypeID(projectKey, issue.type);
                        break;
                    }
                case "priority":
                    {
                        addNewComboBox(field);
                        populatePriorities((ComboBox)controls[field]);
                        controls[field].Text = InstanceManager.Instance.CachedDataProcessor.TranslatePriorityID(projectKey, issue.priority);
                        break;
                    }
                default:
                    {
                        // An unmatched id gets an input only when the connector reports its field
                        // name as custom; otherwise the field gets no row and is left out of the
                        // transition.
                        bool isCustom = InstanceManager.Instance.JiraConnector.IsCustomField(field.name);
                        if (isCustom)
                        {
                            addCustomFieldComponent(field);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Picks an input by custom field type. An unrecognised type adds nothing, not even a
        /// label, so the field is absent from controls. GetCustomFieldValue switches on the same
        /// type names, so the two must stay in step.
        /// </summary>
        private void addCustomFieldComponent(RemoteField field)
        {
            string type = InstanceManager.Instance.JiraConnector.GetCustomFieldType(field.name);
            switch (type)
            {
                case "MultiUserCFType":
                    addNewMultiSelectComboBox(field);
                    populateCustomUsersMultiCombo(field, (ComboBoxExtension)controls[field]);
                    ((ComboBoxExtension)controls[field]).TxTTextBox.Enabled = false;
                    break;
                case "MultiSelectCFType":
                    addNewMultiSelectComboBox(field);
                    populateCustomMultiCombo(field, (ComboBoxExtension)controls[field]);
                    ((ComboBoxExtension)controls[field]).TxTTextBox.Enabled = false;
                    break;
                  
                case "SelectCFType":
                    addNewComboBox(field);
                    populateCustomComboOptions(field, (ComboBox)controls[field]);
                    break;
                case "DateCFType":
                    addNewDateTimePicker(field);
                    // A stored date is parsed with Convert.ToDateTime under the current culture;
                    // with no stored value the picker shows today, which GetCustomFieldValue
                    // treats as unchanged.
                    string oldValue = InstanceManager.Instance.JiraConnector.GetCustomFieldValue(issue.key, field.name);
                    if (!string.IsNullOrEmpty(oldValue))
                    {
                        ((DateTimePicker)controls[field]).Value = Convert.ToDateTime(oldValue);
                    }
                    else
                    {
                        ((DateTimePicker)controls[field]).Value = DateTime.Today;
                    }
                    break;
                case "RenderableTextCFType":
                    addNewTextBox(field);
                    controls[field].Text = InstanceManager.Instance.JiraConnector.GetCustomFieldValue(issue.key, field.name);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds a label, then a picker at the cursor named after the field id. The custom format
        /// affects display only, since values sent are reformatted with the DateFormat setting.
        /// </summary>
        private void addNewDateTimePicker(RemoteField field)
        {
            addNewLabel(field);
            DateTimePicker dtPicker = new DateTimePicker();
            dtPicker.CustomFormat = "yyyy/MMM/dd hh:mm tt";
            dtPicker.Format = DateTimePickerFormat.Custom;
            dtPicker.Location = starting;
            dtPicker.Name = field.id;
            dtPicker.Size = tbSize;
            panel1.Controls.Add(dtPicker);
            controls.Add(field, dtPicker);
            starting.Y += 25;
        }

        /// <summary>
        /// Places the hint to the right of the text box just added. It runs after addNewTextBox has
        /// moved the cursor down 25, so Y minus 20 is 5 pixels below that box's top. For example, a
        /// label at Y 10 puts the box at 30 and the cursor at 55, and the hint at 35. The hint is
        /// not registered in controls.
        /// </summary>
        private void addNewTimeTrackingLabel(RemoteField field)
        {
            Label label2 = new Label();
            label2.AutoSize = true;
            label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            label2.Location = new System.Drawing.Point(starting.X + tbSize.Width+5, starting.Y-20);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(81, 13);
            label2.TabIndex = 19;
            label2.Text = "(eg. 3w 4d 12h)";
            panel1.Controls.Add(label2);
        }
        /// <summary>
        /// Create a new multi line text box
        /// </summary>
        /// <param name="field">field to create from</param>
        private void addNewMultiLineTextBox(RemoteField field)
        {
            // The box is 100 pixels tall and the cursor moves 110, leaving a 10-pixel gap below
            // it.
            addNewLabel(field);
            TextBox textBox = new System.Windows.Forms.TextBox();
            textBox.AcceptsReturn = true;
            textBox.Location = new System.Drawing.Point(starting.X, starting.Y);
            textBox.Multiline = true;
            textBox.Name = "tbComment";
            textBox.Size = new System.Drawing.Size(280, 100);
            textBox.TabIndex = 17;
            textBox.ScrollBars = ScrollBars.Vertical;
            panel1.Controls.Add(textBox);
            controls.Add(field, textBox);
            starting.Y += 110;
        }

        /// <summary>
        /// Create new MultiSelectComboBox
        /// </summary>
        /// <param name="field">field to create from</param>
        private void addNewMultiSelectComboBox(RemoteField field)
        {
            addNewLabel(field);
            // The inner list, with extended multiple selection, is wrapped in a ComboBoxExtension
            // through AddControl, and only the wrapper goes into controls. Callers reach the list
            // through ChildControl cast to ListBox and the shown text through TxTTextBox. The row
            // takes 25 pixels like a single-line input.
            MultiSelectComboBox comboBoxExt = new MultiSelectComboBox();
            comboBoxExt.CloseComboBoxDelegate = null;
            comboBoxExt.FormattingEnabled = true;
            comboBoxExt.Location = new System.Drawing.Point(43, 244);
            comboBoxExt.Name = "multiSelect4Combo1";
            comboBoxExt.SelectionMode = SelectionMode.MultiExtended;
            comboBoxExt.Size = new System.Drawing.Size(250, 69);
            ComboBoxExtension cbFilter = new ComboBoxExtension();
            cbFilter.FormattingEnabled = true;
            cbFilter.Location = new System.Drawing.Point(starting.X, starting.Y);
            cbFilter.Name = "extCombo4";
            cbFilter.Size = mscbSize;
            cbFilter.AddControl(comboBoxExt);
            panel1.Controls.Add(cbFilter);
            controls.Add(field, cbFilter);
            starting.Y += 25;
        }

        /// <summary>
        /// Add Confiirm() and Cancel() buttons with comment box
        /// </summary>
        private void addButtons()
        {
            // Adds the comment box, then Confirm and Cancel side by side on the row at the
            // cursor's final Y. The cursor is not advanced after the buttons; the constructor's
            // extra 30 pixels of panel height cover that row.
            addNewLabel("Comment");
            tbComment = new System.Windows.Forms.TextBox();
            tbComment.AcceptsReturn = true;
            tbComment.Location = new System.Drawing.Point(starting.X, starting.Y);
            tbComment.Multiline = true;
            tbComment.Name = "tbComment";
            tbComment.Size = new System.Drawing.Size(232, 100);
            tbComment.TabIndex = 17;
            tbComment.ScrollBars = ScrollBars.Vertical;
            panel1.Controls.Add(tbComment);
            starting.Y += 110;

            // Cancel sits at x 231 and Confirm at x 150, each 75 wide, leaving a 6-pixel gap
            // between them.
            cancelBtn.Location = new System.Drawing.Point(231, starting.Y);
            cancelBtn.Name = "cancelButton";
            cancelBtn.Size = new System.Drawing.Size(75, 23);
            cancelBtn.TabIndex = 2;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new EventHandler(cancelButton_Click);
            confirmBtn.Location = new System.Drawing.Point(150, starting.Y);
            confirmBtn.Name = "confirmButton";
            confirmBtn.Size = new System.Drawing.Size(75, 23);
            confirmBtn.TabIndex = 3;
            confirmBtn.Text = "Confirm";
            confirmBtn.UseVisualStyleBackColor = true;
            confirmBtn.Click += new EventHandler(confirmButton_Click);
            panel1.Controls.Add(confirmBtn);
            panel1.Controls.Add(cancelBtn);
        }

        /// <summary>
        /// Creates a new TextBox according to specified field
        /// </summary>
        /// <param name="field">Field to create TextBox around</param>
        private void addNewTextBox(RemoteField field)
        {
            // Adds a label, then a box at the cursor, registered under the field so
            // prepareRemoteFieldValue can read it later.
            addNewLabel(field);
            TextBox tbTemp = new System.Windows.Forms.TextBox();
            tbTemp.Location = this.starting;
            tbTemp.Name = field.id;
            tbTemp.Size = tbSize;
            panel1.Controls.Add(tbTemp);
            starting.Y += 25;
            controls.Add(field, tbTemp);
        }

        /// <summary>
        /// Adds fields needed to add worklog and modify remaining estimate
        /// </summary>
        private void addLogWork(RemoteField field)
        {
            // Starts a fresh worklog dictionary. Time Spent and Date Started are placed with the
            // cursor, but their inputs go into worklog instead of controls, so
            // prepareRemoteFieldValue never sees them.
            worklog = new Dictionary<string, Control>();
            addNewLabel("Time Spent");
            TextBox tbTimeSpent = new System.Windows.Forms.TextBox();
            tbTimeSpent.Location = this.starting;
            tbTimeSpent.Name = field.id;
            tbTimeSpent.Size = tbSize;
            tbTimeSpent.Leave += new System.EventHandler(tbTimeSpent_Leave);
            panel1.Controls.Add(tbTimeSpent);
            worklog.Add("timespent", tbTimeSpent);
            Label label2 = new Label();
            label2.AutoSize = true;
            label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            // The hint is placed 5 pixels below the box's top before the cursor advances, the same
            // offset addNewTimeTrackingLabel produces.
            label2.Location = new System.Drawing.Point(starting.X + tbSize.Width + 5, starting.Y + 5);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(81, 13);
            label2.TabIndex = 19;
            label2.Text = "(eg. 3w 4d 12h)";
            panel1.Controls.Add(label2);

            starting.Y += 25;
            addNewLabel("Date Started");
            
            DateTimePicker dateTimePicker = new DateTimePicker();
            dateTimePicker.CustomFormat = "yyyy/MMM/dd hh:mm tt";
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            dateTimePicker.Location = this.starting;
            dateTimePicker.Name = "dateStarted";
            dateTimePicker.Size = tbSize;
            panel1.Controls.Add(dateTimePicker);
            worklog.Add("datestarted", dateTimePicker);
            starting.Y += 25;
            
            // Positions inside the group box are relative to the box, not the panel, so its
            // children use fixed coordinates rather than the cursor.
            GroupBox ggRemaining = new System.Windows.Forms.GroupBox();
            ggRemaining.SuspendLayout();
            ggRemaining.Location = this.starting;
            ggRemaining.Name = "gbRemaining";
            ggRemaining.Size = new System.Drawing.Size(290, 119);
            ggRemaining.TabStop = false;
            ggRemaining.Text = "Remaining Estimate";

            Label label3 = new Label();
            label3.AutoSize = true;
            label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            label3.Location = new System.Drawing.Point(196, 94);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(81, 13);
            label3.TabIndex = 20;
            label3.Text = "(eg. 3w 4d 12h)";
            
            Label label2Estimate = new Label();
            label2Estimate.AutoSize = true;
            label2Estimate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            label2Estimate.Location = new System.Drawing.Point(172, 70);
            label2Estimate.Name = "label2";
            label2Estimate.Size = new System.Drawing.Size(81, 13);
            label2Estimate.TabIndex = 19;
            label2Estimate.Text = "(eg. 3w 4d 12h)";
            
            TextBox tbReduceBy = new System.Windows.Forms.TextBox();
            // Both estimate boxes start disabled; only their radio buttons' CheckedChanged
            // handlers enable them.
            tbReduceBy.Enabled = false;
            tbReduceBy.Location = new System.Drawing.Point(90, 91);
            tbReduceBy.Name = "tbReduceBy";
            tbReduceBy.Size = new System.Drawing.Size(100, 20);
            tbReduceBy.TabIndex = 5;
            tbReduceBy.Leave += new System.EventHandler(tbReduceBy_Leave);
            worklog.Add("reduceTb", tbReduceBy);
            TextBox tbSetTo = new System.Windows.Forms.TextBox();
            tbSetTo.Enabled = false;
            tbSetTo.Location = new System.Drawing.Point(66, 67);
            tbSetTo.Name = "tbSetTo";
            tbSetTo.Size = new System.Drawing.Size(100, 20);
            tbSetTo.TabIndex = 4;
            tbSetTo.Leave += new System.EventHandler(tbSetTo_Leave);
            worklog.Add("settoTb", tbSetTo);
            RadioButton rbReduceBy = new System.Windows.Forms.RadioButton();
            rbReduceBy.AutoSize = true;
            rbReduceBy.Location = new System.Drawing.Point(7, 92);
            rbReduceBy.Name = "rbReduceBy";
            rbReduceBy.Size = new System.Drawing.Size(77, 17);
            rbReduceBy.TabIndex = 3;
            rbReduceBy.Text = "Reduce by";
            rbReduceBy.UseVisualStyleBackColor = true;
            // Only reduce-by and set-to get CheckedChanged handlers, because they alone own a text
            // box.
            rbReduceBy.CheckedChanged += new System.EventHandler(rbReduceBy_CheckedChanged);
            worklog.Add("reduceRb", rbReduceBy);
            RadioButton rbSetTo = new System.Windows.Forms.RadioButton();
            rbSetTo.AutoSize = true;
            rbSetTo.Location = new System.Drawing.Point(7, 68);
            rbSetTo.Name = "rbSetTo";
            rbSetTo.Size = new System.Drawing.Size(53, 17);
            rbSetTo.TabIndex = 2;
            rbSetTo.Text = "Set to";
            rbSetTo.UseVisualStyleBackColor = true;
            rbSetTo.CheckedChanged += new System.EventHandler(rbSetTo_CheckedChanged);
            worklog.Add("settoRb", rbSetTo);
            RadioButton rbUse = new System.Windows.Forms.RadioButton();
            rbUse.AutoSize = true;
            rbUse.Location = new System.Drawing.Point(7, 43);
            rbUse.Name = "rbUse";
            rbUse.Size = new System.Drawing.Size(124, 17);
            rbUse.TabIndex = 1;
            rbUse.Text = "Use existing estimate";
            rbUse.UseVisualStyleBackColor = true;
            worklog.Add("useRb", rbUse);
            RadioButton rbAdjust = new System.Windows.Forms.RadioButton();
            rbAdjust.AutoSize = true;
            // Adjust automatically starts checked, so setEstimateAndTimeSpent has a mode even if
            // the user touches nothing.
            rbAdjust.Checked = true;
            rbAdjust.Location = new System.Drawing.Point(7, 20);
            rbAdjust.Name = "rbAdjust";
            rbAdjust.Size = new System.Drawing.Size(118, 17);
            rbAdjust.TabIndex = 0;
            rbAdjust.TabStop = true;
            rbAdjust.Text = "Adjust automatically";
            rbAdjust.UseVisualStyleBackColor = true;
            worklog.Add("adjustRb", rbAdjust);
            ggRemaining.Controls.Add(label3);
            ggRemaining.Controls.Add(label2Estimate);
            ggRemaining.Controls.Add(tbReduceBy);
            ggRemaining.Controls.Add(tbSetTo);
            ggRemaining.Controls.Add(rbReduceBy);
            ggRemaining.Controls.Add(rbSetTo);
            ggRemaining.Controls.Add(rbUse);
            ggRemaining.Controls.Add(rbAdjust);
            panel1.Controls.Add(ggRemaining);
            ggRemaining.ResumeLayout(false);
            ggRemaining.PerformLayout();
            // The 119-pixel group plus 6 pixels of spacing.
            starting.Y += 125;
        }

        /// <summary>
        /// Creates a new ComboBox according to specified field
        /// </summary>
        /// <param name="field">Field to create ComboBox around</param>
        private void addNewComboBox(RemoteField field)
        {
            // A plain combo at the cursor, named after the field id; its items come later from a
            // populate call.
            addNewLabel(field);
            ComboBox cbTemp = new System.Windows.Forms.ComboBox();
            cbTemp.FormattingEnabled = true;
            cbTemp.Location = this.starting;
            cbTemp.Name = field.id;
            cbTemp.Size = tbSize;
            panel1.Controls.Add(cbTemp);
            starting.Y += 25;
            controls.Add(field, cbTemp);
        }

        /// <summary>
        /// Creates a new Label with the specified text
        /// </summary>
        /// <param name="fieldname">Text of the Label</param>
        private void addNewLabel(string fieldname)
        {
            // Serves rows with no RemoteField, such as Time Spent and Comment, so the text also
            // serves as the label's name. The 20-pixel step puts the following input directly
            // under the label.
            Label label = new Label();
            label.AutoSize = true;
            label.Location = this.starting;
            label.Name = fieldname;
            label.Size = lblSize;
            label.Text = fieldname;
            panel1.Controls.Add(label);
            starting.Y += 20;
        }

        /// <summary>
        /// Creates a new Label according to specified field
        /// </summary>
        /// <param name="field">Field to create Label around</param>
        private void addNewLabel(RemoteField field)
        {
            // Shows the field's name and is named after its id; like the string overload, it moves
            // the cursor 20 down for the input that follows.
            Label label = new Label();
            label.AutoSize = true;
            label.Location = this.starting;
            label.Name = field.id;
            label.Size = lblSize;
            label.Text = field.name;
            panel1.Controls.Add(label);
            starting.Y += 20;
        }
    }
}
