/*
 * Wraps a REST client as the add-in's single gateway to the issue-tracking server, and turns
 * spreadsheet edits into server updates. Login must run first: it builds the client from the
 * encoded credentials, saves the server's date and date-time patterns as .NET format strings in
 * the user settings, and checks the license. Nearly every other member depends on the client and
 * the stored username that Login sets. Lookup methods turn server lists into dictionaries keyed by
 * id. Many methods treat a string array whose first element is "#Exception#" as a reported
 * failure. UpdateIssue builds a field-value list from grid cells and the server's current issue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Log;
using Excel2JIRA.Constants;
using System.Reflection;
using Excel2JIRA;
using Excel2JIRA.REST;
using Excel2JIRA.REST.Models;
using System.Linq;
using System.Text;
using System.Globalization;
using Excel2JIRA.Properties;


namespace Excel2JIRA
{
    /// <summary>
    /// Each instance holds one session: the client, the login name and the encoded credentials, all
    /// set by Login and read by the other members.
    /// </summary>
    class JiraConnector
    {
        /// <summary>
        /// Created only in Login; any member called before a successful Login dereferences null
        /// here.
        /// </summary>
        private RestMethods rest;
        /// <summary>
        /// Passed to many server calls (worklogs, estimates, security levels, filters, locale) to
        /// say which user acts; it is set before the license check, so it stays set even when Login
        /// returns false.
        /// </summary>
        private string username;
        /// <summary>
        /// Kept for the session and handed to the REST client at construction; any later change
        /// here does not reach the client that was already built.
        /// </summary>
        private string base64Credentials;
        public string Username { get { return username; } }

        /// <summary>
        /// Returns true only after the client is built, both date patterns are saved to settings
        /// and the license check passes; every failure path returns false after reporting to the
        /// user. The url argument appears only in the success message; this method never passes it
        /// to the REST client.
        /// </summary>
        public Boolean Login(String url, String username, String password)
        {
           try
           {
               // Writes the login name and this assembly's version to the summary form before any
               // network call, so a failed connect still shows who tried to connect.
               Mainframe.summaryForm.printMessage("Connecting to JIRA as " + username + ", using EC " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".");
               this.username = username;
               // The client must exist before the DateFormat and DateTimeFormat properties below
               // are read, because both call through it.
               base64Credentials = ExcelConnector.Utils.JiraCredentialEncoder.GetEncodedCredentials(username, password);
               rest = new RestMethods(base64Credentials);
               
                //added for Date Formatting starts
               string jiraDateFormat = null;
               // Reading DateFormat is the first call that reaches the server, so a bad connection
               // or bad credentials usually fail here, inside this inner handler, and not at the
               // outer catch.
               try{
                   jiraDateFormat = DateFormat;
                }
                catch(Exception ex)
                {
                    Logger.WriteLog(LogLevel.ERROR, "ERROR27: " + ex.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR27ST: " + ex.StackTrace);
                    Mainframe.summaryForm.printMessage("ERROR27: " + ex.Message + "; " + "\nStackTrace: " + ex.StackTrace);
                    // Shown modally so the user must dismiss the error before Login returns false;
                    // the outer handler shows the form without blocking.
                    Mainframe.summaryForm.ShowDialog();
                    return false;
                }

               // Either branch saves a pattern, so later date parsing always has a value in
               // settings even when the server returns nothing.
               if (!String.IsNullOrEmpty(jiraDateFormat)) 
               {
                   Settings.Default.DateFormat = jiraDateFormat;
                   Settings.Default.Save();
               }
               else 
               { 
                   // The backslashes make .NET print the slash as a literal character and not as
                   // the culture's date separator, so "3/Mar/24" keeps its slashes under any
                   // culture.
                   Settings.Default.DateFormat = "d\\/MMM\\/yy";
                   Settings.Default.Save(); 
               }
               // This read is outside the inner try, so an error here falls through to the outer
               // handler (ERROR1) and not ERROR27.
               string jiraDatetimeFormat = DateTimeFormat;
               if (!String.IsNullOrEmpty(jiraDatetimeFormat))
               {
                   // Maps the server's "a" marker to .NET's "t" designator. Example: "dd/MMM/yy
                   // h:mm a" becomes "dd/MMM/yy h:mm t", then "dd/MMM/yy h:mm tt" on the next
                   // step, then "dd\/MMM\/yy h:mm tt" after the slash escaping. Every "a" in the
                   // pattern is replaced, wherever it sits.
                   jiraDatetimeFormat = jiraDatetimeFormat.Replace("a", "t");
                   // A lone "t" prints only the first letter of AM/PM in .NET, so it is doubled; a
                   // pattern that already holds "tt" is left as it is.
                   if (!jiraDatetimeFormat.Contains("tt") && jiraDatetimeFormat.Contains('t'))
                   {
                       jiraDatetimeFormat = jiraDatetimeFormat.Replace("t", "tt");
                   }
                   if (jiraDatetimeFormat.Contains('/'))
                   {
                       // Same escaping as the date pattern: each literal slash is preceded by a
                       // backslash so the culture's separator cannot replace it.
                       jiraDatetimeFormat = jiraDatetimeFormat.Replace("/", "\\/");
                   }
                   Settings.Default.DateTimeFormat = jiraDatetimeFormat;
                   Settings.Default.Save();
               }
               else
               {
                   // Fallback used when the server returns no date-time pattern; it is already in
                   // .NET syntax, so none of the rewrites above apply to it.
                   Settings.Default.DateTimeFormat = "dd\\/MMM\\/yy h:mm tt";
                   Settings.Default.Save(); 
               }
               
               // The license is checked last, so the date settings are already saved even when the
               // license turns out invalid and false is returned.
               if(rest.isLicenseValid())
               {
                    Mainframe.summaryForm.printMessage("Connected to JIRA successfullyat "+url+" as " +username+".");
                    return true;
               }
               else
               {
                   System.Windows.Forms.MessageBox.Show("Your license is expired/invalid. Please obtain valid license.");
                   // Refreshes the ribbon's About box data after the license message, so the user
                   // can see the current license state there.
                   Ribbon.RibbonUIHelper.PrepareAboutBoxInfo();
                   return false;
               }
           }
           catch (Exception ex)
           {
               Logger.WriteLog(LogLevel.ERROR, "ERROR1: " + ex.Message);
               Logger.WriteLog(LogLevel.ERROR, "ERROR1ST: " + ex.StackTrace);
               Mainframe.summaryForm.printMessage("ERROR1: " + ex.Message);
               Mainframe.summaryForm.printMessage(ex.StackTrace);
               // Shown without blocking, unlike the date-format error above; control then reaches
               // the final return false.
               Mainframe.summaryForm.Show();
           }
           return false;
        }

        /// <summary>
        /// Passes the key to the client unchanged; nothing is caught here, so errors reach the
        /// caller.
        /// </summary>
        public RemoteProject GetProjectByKey(string projectKey)
        {
            return rest.getProjectByKey(projectKey);
        }

        /// <summary>
        /// Builds an id-keyed map of the project's issue types. Sub-task types are skipped, so only
        /// top-level types appear. Dictionary.Add throws on a repeated id.
        /// </summary>
        public Dictionary<string, RemoteIssueType> GetIssueTypes(string projectID)
        {
            Dictionary<string, RemoteIssueType> issueTypes = new Dictionary<string, RemoteIssueType>();
            foreach (RemoteIssueType it in rest.getIssueTypesForProject(projectID))
            {
                if (!it.subTask)
                    issueTypes.Add(it.id, it);
            }
            return issueTypes;
        }

        /// <summary>
        /// Maps each version of the project by id; like the other lookups here, a duplicate id from
        /// the server makes Add throw.
        /// </summary>
        public Dictionary<string, RemoteVersion> GetVersions(string projectKey)
        {
            Dictionary<string, RemoteVersion> versions = new Dictionary<string, RemoteVersion>();
            foreach (RemoteVersion version in rest.getVersions(projectKey))
                versions.Add(version.id, version);
            return versions;
        }

        /// <summary>
        /// Maps each component of the project by id.
        /// </summary>
        public Dictionary<string, RemoteComponent> GetComponents(string projectKey)
        {
            Dictionary<string, RemoteComponent> components = new Dictionary<string, RemoteComponent>();
            foreach (RemoteComponent component in rest.getComponents(projectKey))
                components.Add(component.id, component);
            return components;
        }

        /// <summary>
        /// Resolutions come from rest.getResolutions(), which takes no project, so the map is the
        /// same whatever key is given.
        /// </summary>
        public Dictionary<string, RemoteResolution> GetResolutions(string projectKey)
        {
            Dictionary<string, RemoteResolution> resolutions = new Dictionary<string, RemoteResolution>();
            foreach (RemoteResolution resolution in rest.getResolutions())
                resolutions.Add(resolution.id, resolution);
            return resolutions;
        }

        /// <summary>
        /// Statuses are likewise fetched with no project argument and keyed by id.
        /// </summary>
        public Dictionary<string, RemoteStatus> GetStatuses(string projectKey)
        {
            Dictionary<string, RemoteStatus> statuses = new Dictionary<string, RemoteStatus>();
            foreach (RemoteStatus status in rest.getStatuses())
                statuses.Add(status.id, status);
            return statuses;
        }

        /// <summary>
        /// Priorities are fetched with no project argument and keyed by id.
        /// </summary>
        public Dictionary<string, RemotePriority> GetPriorities(string projectKey)
        {
            Dictionary<string, RemotePriority> priorities = new Dictionary<string, RemotePriority>();
            foreach (RemotePriority priority in rest.getPriorities())
                priorities.Add(priority.id, priority);
            return priorities;
        }

        /// <summary>
        /// Maps the custom fields that the server reports for this project and issue-type pair,
        /// keyed by custom field id.
        /// </summary>
        public Dictionary<string, RemoteCustomField> GetCustomFieldsForIssueType(string projectKey, string issueTypeID)
        {
            Dictionary<string, RemoteCustomField> customFields = new Dictionary<string, RemoteCustomField>();
            foreach (RemoteCustomField customField in rest.getCustomFieldsForIssueType(projectKey, issueTypeID))
                customFields.Add(customField.id, customField);
            return customFields;
        }

        /// <summary>
        /// Returns the issue object that the client gives back from the create call, not the
        /// argument that was passed in.
        /// </summary>
        public RemoteIssue CreateNewIssue(RemoteIssue issue)
        {
            RemoteIssue TempIssue = rest.createNewIssue(issue);
            return TempIssue;
        }

        public RemoteIssue GetIssue(string issueKey)
        {
            return rest.getIssue(issueKey);
        }

        /// <summary>
        /// Unlike Login, this wraps the license call: any exception is logged as ERROR2, shown
        /// without blocking, and read as false.
        /// </summary>
        public Boolean IsLicenseValid
        {
            get
            {
                try
                {
                    return rest.isLicenseValid();                    
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(LogLevel.ERROR, "ERROR2: " + ex.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR2ST: " + ex.StackTrace);
                    Mainframe.summaryForm.printMessage("ERROR2: " + ex.Message);
                    Mainframe.summaryForm.Show();
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the client's license strings, or null after logging ERROR3 and showing the
        /// summary form modally when the call throws.
        /// </summary>
        public string[] LicenseInfo
        {
            get
            {
                try
                {
                    return rest.getLicenseInfo();                    
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(LogLevel.ERROR, "ERROR3: " + ex.Message);
                    Logger.WriteLog(LogLevel.ERROR, "ERROR3ST: " + ex.StackTrace);
                    Mainframe.summaryForm.printMessage("ERROR3: " + ex.Message);
                    Mainframe.summaryForm.ShowDialog();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the display name of the given login, or null when the client finds no such user.
        /// </summary>
        public string GetFullUsername(string name)
        {
            RemoteUser user = rest.getUser(name);
            if (user != null)
                return user.fullname;
            return null;
        }

        /// <summary>
        /// Reverse lookup through the client; the result comes back without any check here.
        /// </summary>
        public string GetUsernameByFullName(string fullName)
        {
            return rest.getUsernameByFullName(fullName);
        }


        /// <summary>
        /// Returns the transitions the client reports for the issue, possibly null; UpdateIssue
        /// calls this for each updated row.
        /// </summary>
        public RemoteNamedObject[] GetAvailableActions(string issueKey)
        {
            RemoteNamedObject[] status = rest.getAvailableActions(issueKey);
            return status;
        }

        /// <summary>
        /// A separate client call from GetAvailableActions; its result is returned unchanged, null
        /// included.
        /// </summary>
        public RemoteNamedObject[] getAvailableActionsForTransition(string issueKey)
        {
              RemoteNamedObject[] status = rest.getAvailableActionsForTransition(issueKey);
              return status;
        }

        /// <summary>
        /// Turns a null field list into an empty array, so callers can loop over the result without
        /// a null check.
        /// </summary>
        public RemoteField[] GetFieldsForAction(string issueKey, string statusId)
        {
            RemoteField[] fields = rest.getFieldsForAction(issueKey, statusId);
            return fields ?? new RemoteField[0];
        }

        /// <summary>
        /// A list whose first element is "#Exception#" holds error text from the client: every
        /// element, the marker included, is printed to the summary form, then a generic exception
        /// is thrown so the caller stops.
        /// </summary>
        public List<string> GetAllUsers()
        {
            string[] users = rest.getAllUsers();
            if (users != null && users.Length > 0 && String.Equals(users[0], "#Exception#"))
            {
                foreach (String str in users)
                {
                    Mainframe.summaryForm.printMessage(str);
                }
                throw new Exception("WebService Exception");
            }

            return new List<String>(users);
        }

       /// <summary>
       /// Same "#Exception#" handling as GetAllUsers, applied to the fields required across the
       /// given issues.
       /// </summary>
       public List<string> GetRequiredFields(string[] issueKeys)
       {
           string[] reqFields = rest.getRequiredFields(issueKeys);
           if (reqFields != null && reqFields.Length > 0 && String.Equals(reqFields[0], "#Exception#"))
           {
               foreach (String str in reqFields)
               {
                   Mainframe.summaryForm.printMessage(str);
               }
               throw new Exception("WebService Exception");
           }
           return new List<String>(reqFields);
       }

        /// <summary>
        /// Passes the stored username, so the editable fields the server reports are those of the
        /// logged-in user.
        /// </summary>
        public List<string> GetFieldsForIssueEdit(string[] issueKeys)
        {
          
            string[] reqFields = rest.getFieldsForIssuesEdit(issueKeys, username);
            if (reqFields != null && reqFields.Length > 0 && String.Equals(reqFields[0], "#Exception#"))
           {
               foreach (String str in reqFields)
               {
                   Mainframe.summaryForm.printMessage(str);
               }
               throw new Exception("WebService Exception");
           }
           return new List<String>(reqFields);
        }

        /// <summary>
        /// Each read makes a new server call; nothing is cached. The error marker is handled as in
        /// the other list methods.
        /// </summary>
        public string[] AllProjects
        {
            get 
            {
                string[] proj = rest.getAllProjects();
                if (proj != null && proj.Length > 0 && String.Equals(proj[0], "#Exception#"))
                {
                    foreach (String str in proj)
                    {
                        Mainframe.summaryForm.printMessage(str);
                    }
                    throw new Exception("WebService Exception");
                }
                return proj;
            }
        }

        /// <summary>
        /// Returns the raw array, not a list, after the same "#Exception#" check.
        /// </summary>
        public string[] GetRequiredFieldsForCreate(string projectKey)
        {
            string[] reqFields = rest.getRequiredFieldsForCreate(projectKey);
            if (reqFields != null && reqFields.Length > 0 && String.Equals(reqFields[0], "#Exception#"))
            {
                foreach (String str in reqFields)
                {
                    Mainframe.summaryForm.printMessage(str);
                }
                throw new Exception("WebService Exception");
            }
            return reqFields;
        }

        /// <summary>
        /// Converts each sheet header to the server's field name through LocaleUserFields when a
        /// mapping exists, and keeps it as it is otherwise. Position is kept, so result i still
        /// matches column i. Example: a header with no entry in the map is sent unchanged.
        /// </summary>
        public string GetDropDownsForIssueCreate(string projectKey, string[] columnNames)
        {
            string[] localecolumnNames = new string[columnNames.Length];
            for (int colIndex = 0; colIndex < columnNames.Length; colIndex++)
            {
                if (ExcelConstants.LocaleUserFields.ContainsKey(columnNames[colIndex]))
                {
                    localecolumnNames[colIndex] = ExcelConstants.LocaleUserFields[columnNames[colIndex]];
                }

                else
                {
                    localecolumnNames[colIndex] = columnNames[colIndex];
                }
            }
            
          return rest.getDropDownsForIssueCreate(projectKey, localecolumnNames, username);
        }

       /// <summary>
       /// The server lists time tracking as one field, but the sheet uses two estimate columns, so
       /// that entry is swapped for both; the project entry is dropped. Example: [Summary, Time
       /// Tracking, Priority, Project] becomes [Summary, Priority, Project, Original Estimate,
       /// Remaining Estimate] and then [Summary, Priority, Original Estimate, Remaining Estimate].
       /// IndexOf finds only the first match, so a second copy would stay.
       /// </summary>
       public string[] GetFieldsForIssueCreate(string projectKey)
        {
            List<string> fieldsForIssueCreate = new List<string>(rest.getFieldsForIssueCreate(projectKey));
            int lastInd = fieldsForIssueCreate.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Time Tracking"]);
            if (lastInd >= 0)
            {
                fieldsForIssueCreate.RemoveAt(lastInd);
                // The two estimate names are appended at the end, not put where Time Tracking was,
                // so the column order changes.
                fieldsForIssueCreate.Add(ExcelConstants.LocaleJIRAFieldsInv["Original Estimate"]);
                fieldsForIssueCreate.Add(ExcelConstants.LocaleJIRAFieldsInv["Remaining Estimate"]);
            }
            lastInd = fieldsForIssueCreate.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Project"]);
            if (lastInd >= 0)
            {
                fieldsForIssueCreate.RemoveAt(lastInd);
            }
            return fieldsForIssueCreate.ToArray();
        }

        /// <summary>
        /// Builds a field-value list for one grid row and sends it in one update. For each standard
        /// field: when the sheet has that column, the field is sent only if the cell is colored
        /// COLOR_EDIT and its value differs from the server's; when the column is missing but the
        /// field is in requiredFields, the server's own current value is sent back, so the update
        /// still holds that field. Estimates and security level are written at once through their
        /// own calls, not through the list. Returns null when the issue is not editable.
        /// </summary>
        public RemoteIssue UpdateIssue(RemoteIssue issue, DataGridView issuesDataGrid, int index, List<string> requiredFields)
        {
            // The server's current copy of the issue; every comparison and every re-sent required
            // value below is read from it.
            RemoteIssue origIssue = rest.getIssue(issue.key);     
            List<RemoteFieldValue> data = new List<RemoteFieldValue>();

            if (ExcelConstants.IsHeaderAvailable("Summary"))
            {
                // Both tests must hold: the cell was colored as edited, and the value differs from
                // the server's. An edited cell whose value ends up equal to the server's is not
                // sent.
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Summary"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.summary != (issue.summary))
                {
                    RemoteFieldValue summaryFV = new RemoteFieldValue();
                    summaryFV.id = "summary";
                    summaryFV.values = new string[] { issue.summary };
                    data.Add(summaryFV);
                }
            }
            else
            {
                // The column is missing from the sheet, so the sheet has no value to send; the
                // server's value is used if the field is required.
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Summary"]);
                if (ind >= 0)
                {
                    RemoteFieldValue summaryFV = new RemoteFieldValue();
                    summaryFV.id = "summary";
                    summaryFV.values = new string[] { origIssue.summary };
                    data.Add(summaryFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Description"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Description"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.description != (issue.description))
                {
                    RemoteFieldValue descriptionFV = new RemoteFieldValue();
                    descriptionFV.id = "description";
                    descriptionFV.values = new string[] { issue.description };
                    data.Add(descriptionFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Description"]);
                if (ind >= 0)
                {
                    RemoteFieldValue descriptionFV = new RemoteFieldValue();
                    descriptionFV.id = "description";
                    descriptionFV.values = new string[] { origIssue.description };
                    data.Add(descriptionFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Assignee"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Assignee"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.assignee != (issue.assignee))
                {
                    RemoteFieldValue assigneeFV = new RemoteFieldValue();
                    assigneeFV.id = "assignee";
                    assigneeFV.values = new string[] { issue.assignee };
                    data.Add(assigneeFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Assignee"]);
                if (ind >= 0)
                {
                    RemoteFieldValue assigneeFV = new RemoteFieldValue();
                    assigneeFV.id = "assignee";
                    assigneeFV.values = new string[] { origIssue.assignee };
                    data.Add(assigneeFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Due Date"))
            {
                // For the edited case, the date is sent as "yyyy-MM-dd" whatever pattern is saved
                // in settings. When issue.duedate is null, nothing is added, so an emptied date
                // cell sends no change.
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Due Date"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.duedate != (issue.duedate))
                {
                    RemoteFieldValue duedateFV = new RemoteFieldValue();
                    duedateFV.id = "duedate";
                    string duedateStr = null;
                    if (issue.duedate != null)
                    {
                        string locale = InstanceManager.Instance.JiraConnector.UserLocale;
                        DateTimeFormatInfo dateFormatter = null;
                        try
                        {
                            // The second argument turns off the user's overrides in Windows
                            // regional settings, so the culture's stock date data is used.
                            dateFormatter = new CultureInfo(locale, false).DateTimeFormat;
                        }
                        catch (Exception)
                        {
                            // When the full locale name is not a known culture, only its language
                            // part is tried. Example: "en_US" splits on '_' into "en". If that
                            // also fails, the exception reaches the caller.
                            locale = locale.Split('-', '_')[0];
                            dateFormatter = new CultureInfo(locale, false).DateTimeFormat;
                        }
                        duedateStr = issue.duedate.Value.ToString("yyyy-MM-dd", dateFormatter);
                        duedateFV.values = new string[] { duedateStr };
                        data.Add(duedateFV);
                    }
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Due Date"]);
                // Skipped when the server's due date is null, so there is nothing to convert.
                if (ind >= 0 && origIssue.duedate != null)
                {
                    string locale = InstanceManager.Instance.JiraConnector.UserLocale;
                    DateTimeFormatInfo dateFormatter = null;
                    try
                    {
                        dateFormatter = new CultureInfo(locale, false).DateTimeFormat;
                    }
                    catch (Exception)
                    {
                        locale = locale.Split('-', '_')[0];
                        dateFormatter = new CultureInfo(locale, false).DateTimeFormat;
                    }
                    RemoteFieldValue duedateFV = new RemoteFieldValue();
                    duedateFV.id = "duedate";
                    // Unlike the edited case, this uses the date pattern saved by Login, so the
                    // text follows the server's display format, e.g. "5/Mar/24" under the default
                    // pattern.
                    duedateFV.values = new string[] { origIssue.duedate.Value.ToString(Settings.Default["DateFormat"].ToString(), dateFormatter) };
                    data.Add(duedateFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Issue Type"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Issue Type"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.type != (issue.type))
                {
                    RemoteFieldValue typeFV = new RemoteFieldValue();
                    typeFV.id = "issuetype";
                    typeFV.values = new string[] { issue.type };
                    data.Add(typeFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Issue Type"]);
                if (ind >= 0)
                {
                    RemoteFieldValue typeFV = new RemoteFieldValue();
                    typeFV.id = "issuetype";
                    typeFV.values = new string[] { origIssue.type };
                    data.Add(typeFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Priority"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Priority"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.priority != (issue.priority))
                {
                    RemoteFieldValue priorityFV = new RemoteFieldValue();
                    priorityFV.id = "priority";
                    priorityFV.values = new string[] { issue.priority };
                    data.Add(priorityFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Priority"]);
                if (ind >= 0)
                {
                    RemoteFieldValue priorityFV = new RemoteFieldValue();
                    priorityFV.id = "priority";
                    priorityFV.values = new string[] { origIssue.priority };
                    data.Add(priorityFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Component/s"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Component/s"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.components != (issue.components))
                {
                    RemoteFieldValue componentFV = new RemoteFieldValue();
                    componentFV.id = "components";
                    List<string> componentIDs = new List<string>();
                    // A null list sends an empty value array, so an edited and emptied cell asks
                    // the server to clear the field.
                    if (issue.components != null)
                    {
                        foreach (RemoteComponent component in issue.components)
                        {
                            componentIDs.Add(component.id);
                        }
                    }
                    // Components are sent by id, not by name; the id of each component is
                    // collected in order.
                    componentFV.values = componentIDs.ToArray();
                    data.Add(componentFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Component/s"]);
                if (ind >= 0)
                {
                    RemoteFieldValue componentFV = new RemoteFieldValue();
                    componentFV.id = "components";
                    List<string> componentIDs = new List<string>();
                    // The required-field branch copies the server's current component ids, leaving
                    // the value unchanged.
                    if (origIssue.components != null)
                    {
                        foreach (RemoteComponent component in origIssue.components)
                        {
                            componentIDs.Add(component.id);
                        }
                    }
                    componentFV.values = componentIDs.ToArray();
                    data.Add(componentFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Fix Version/s"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Fix Version/s"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.fixVersions != (issue.fixVersions))
                {
                    // Fix versions follow the component pattern: ids collected from the sheet's
                    // list, and an empty array when that list is null.
                    RemoteFieldValue fixVerFV = new RemoteFieldValue();
                    fixVerFV.id = "fixVersions";
                    List<string> fixVerIDs = new List<string>();
                    if (issue.fixVersions != null)
                    {
                        foreach (RemoteVersion fixVer in issue.fixVersions)
                        {
                            fixVerIDs.Add(fixVer.id);
                        }
                    }
                    fixVerFV.values = fixVerIDs.ToArray();
                    data.Add(fixVerFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Fix Version/s"]);
                if (ind >= 0)
                {
                    RemoteFieldValue fixVerFV = new RemoteFieldValue();
                    fixVerFV.id = "fixVersions";
                    List<string> fixVerIDs = new List<string>();
                    if (origIssue.fixVersions != null)
                    {
                        foreach (RemoteVersion fixVer in origIssue.fixVersions)
                        {
                            fixVerIDs.Add(fixVer.id);
                        }
                    }
                    fixVerFV.values = fixVerIDs.ToArray();
                    data.Add(fixVerFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Affects Version/s"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Affects Version/s"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.affectsVersions != (issue.affectsVersions))
                {
                    RemoteFieldValue affVerFV = new RemoteFieldValue();
                    // The server's field id for affected versions is "versions", not the model's
                    // property name.
                    affVerFV.id = "versions";
                    List<string> affVerIDs = new List<string>();
                    if (issue.affectsVersions != null)
                    {
                        foreach (RemoteVersion affVer in issue.affectsVersions)
                        {
                            affVerIDs.Add(affVer.id);
                        }
                    }
                    affVerFV.values = affVerIDs.ToArray();
                    data.Add(affVerFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Affects Version/s"]);
                if (ind >= 0)
                {
                    RemoteFieldValue affVerFV = new RemoteFieldValue();
                    affVerFV.id = "versions";
                    List<string> affVerIDs = new List<string>();
                    if (origIssue.affectsVersions != null)
                    {
                        foreach (RemoteVersion affVer in origIssue.affectsVersions)
                        {
                            affVerIDs.Add(affVer.id);
                        }
                    }
                    affVerFV.values = affVerIDs.ToArray();
                    data.Add(affVerFV);
                }
            }

            // Each custom value is sent when its grid cell, found by the value's key as the column
            // name, is colored as edited. There is no check against the server's value here.
            if (issue.customFieldValues != null)
            {
                foreach (RemoteCustomFieldValue customFieldValue in issue.customFieldValues)
                {
                    if (issuesDataGrid.Rows[index].Cells[customFieldValue.key].Style.BackColor == ExcelConstants.COLOR_EDIT)
                    {
                        RemoteFieldValue customFV = new RemoteFieldValue();
                        customFV.id = customFieldValue.customfieldId;
                        customFV.values = customFieldValue.values;
                        data.Add(customFV);
                    }
                }
            }

            // The estimate runs only when the column exists, its cell is not empty and it is
            // colored as edited. The cell's Value must not be null, or ToString throws.
            if (ExcelConstants.IsHeaderAvailable("Original Estimate") &&
                    (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Original Estimate"]].Value.ToString() != "") &&
                    (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Original Estimate"]].Style.BackColor == ExcelConstants.COLOR_EDIT))
            {
                // GetOriginalEstimate turns a negative server value into 0, so an issue with no
                // estimate is compared as 0 seconds.
                long origValue = InstanceManager.Instance.JiraConnector.GetOriginalEstimate(issue.key);
                long value = InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec
                    (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Original Estimate"]].Value.ToString());
                // A translated value of -1 is never sent, and an equal value makes no call. The
                // setter runs at once, before the main update and before the editability check.
                if (origValue != value && value != -1)
                    InstanceManager.Instance.JiraConnector.SetOriginalEstimate(issue.key, value);
            }
            if (ExcelConstants.IsHeaderAvailable("Remaining Estimate") &&
                    (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Remaining Estimate"]].Value.ToString() != "") &&
                    (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Remaining Estimate"]].Style.BackColor == ExcelConstants.COLOR_EDIT))
            {
                // Same flow as the original estimate: the server value, with negatives read as 0,
                // is compared to the cell's seconds.
                long origValue = InstanceManager.Instance.JiraConnector.GetRemainingEstimate(issue.key);
                long value = InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec
                    (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Remaining Estimate"]].Value.ToString());
                if (origValue != value && value != -1)
                    InstanceManager.Instance.JiraConnector.SetRemainingEstimate(issue.key, value);
            }

            if (ExcelConstants.IsHeaderAvailable("Security Level"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Security Level"]].Style.BackColor == ExcelConstants.COLOR_EDIT)
                {
                    String origSecurityLevel = null;
                    // The current level is read only to decide which branch runs; the name from
                    // the sheet is the one written.
                    RemoteSecurityLevel origInfo = InstanceManager.Instance.JiraConnector.GetSecurityLevelForIssue(issue.key);
                    if (origInfo != null)
                    {
                        origSecurityLevel = origInfo.name;
                    }
                    String secName = issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Security Level"]].Value.ToString();
                    // When the issue already has a level, the sheet's name is written even if it
                    // is empty. When it has none, only a non-empty name is written, so an empty
                    // cell on an issue with no level makes no call.
                    if (origSecurityLevel != null && origSecurityLevel != null)
                    {
                        SetSecurityLevelForIssue(issue.key, secName);
                    }
                    else if (secName != null && secName != "")
                    {
                        SetSecurityLevelForIssue(issue.key, secName);
                    }
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Security Level"]);
                if (ind >= 0)
                {
                    String origSecurityLevel = null;
                    RemoteSecurityLevel origInfo = InstanceManager.Instance.JiraConnector.GetSecurityLevelForIssue(issue.key);
                    // A missing level object is read as a null name, so an issue with no level
                    // makes no call.
                    origSecurityLevel = origInfo != null ? origInfo.name : null;
                    if (origSecurityLevel != null)
                    {
                        // Writes the issue's current level back as it is, through its own call and
                        // not through the update list.
                        SetSecurityLevelForIssue(issue.key, origSecurityLevel);
                    }
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Environment"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Environment"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && origIssue.environment != (issue.environment))
                {
                    RemoteFieldValue environmentFV = new RemoteFieldValue();
                    environmentFV.id = "environment";
                    environmentFV.values = new string[] { issue.environment };
                    data.Add(environmentFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Environment"]);
                if (ind >= 0)
                {
                    RemoteFieldValue environmentFV = new RemoteFieldValue();
                    environmentFV.id = "environment";
                    environmentFV.values = new string[] { origIssue.environment };
                    data.Add(environmentFV);
                }
            }

            if (ExcelConstants.IsHeaderAvailable("Reporter"))
            {
                if (issuesDataGrid.Rows[index].Cells[ExcelConstants.LocaleUserFieldsInv["Reporter"]].Style.BackColor == ExcelConstants.COLOR_EDIT
                    && !string.IsNullOrEmpty(issue.reporter) && origIssue.reporter != issue.reporter)
                {
                    RemoteFieldValue reporterFV = new RemoteFieldValue();
                    reporterFV.id = "reporter";
                    reporterFV.values = new string[] { issue.reporter };
                    data.Add(reporterFV);
                }
            }
            else
            {
                int ind = requiredFields.IndexOf(ExcelConstants.LocaleJIRAFieldsInv["Reporter"]);
                if (ind >= 0)
                {
                    RemoteFieldValue reporterFV = new RemoteFieldValue();
                    reporterFV.id = "reporter";
                    reporterFV.values = new string[] { origIssue.reporter };
                    data.Add(reporterFV);
                }
            }

            RemoteStatus[] status = rest.getStatuses();
            string origstatusName = null;
            RemoteNamedObject[] nextStatus;

            for (int i = 0; i < status.Length; i++)
            {
                if (status[i].id.Equals(origIssue.status))
                {
                    origstatusName = status[i].name;
                    break;
                }
            }

            nextStatus = GetAvailableActions(issue.key);
            if (nextStatus != null)
            {
                for (int j = 0; j < nextStatus.Length; j++)
                {
                    if (nextStatus[j].id.Equals(issue.status))
                    {
                        origstatusName = nextStatus[j].name;
                        break;
                    }
                }
            }

            RemoteIssue newRemoteIssue = null;
            // Estimates and security level above may already be written even when this check fails
            // and null is returned.
            if (InstanceManager.Instance.JiraConnector.IsIssueEditable(origIssue.key))
            {
                // Sends the collected field list; an empty list still makes the update call when
                // the issue is editable.
                newRemoteIssue = rest.updateIssue(issue.key, data);
            }
            return newRemoteIssue;
        }

        /// <summary>
        /// The display name is turned into the server's field name first; both null arguments pick
        /// the translation overload that takes no project or issue type.
        /// </summary>
        public string GetCustomFieldValue(string issueKey, string customFieldName)
        {
            return rest.getCustomFieldValue(issueKey, InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName((string)null, (string)null, customFieldName));
        }

        /// <summary>
        /// Returns the cached type name of the custom field, or an empty string when the cache has
        /// none, so callers never get null.
        /// </summary>
        public string GetCustomFieldType(string customFieldName)
        {
             String custFieldtype = InstanceManager.Instance.CachedDataProcessor.GetCustomFieldTypeByFieldName(customFieldName);
             if (custFieldtype == null)
             {
                 custFieldtype = "";
             }
             return custFieldtype;
        }

        /// <summary>
        /// Returns the client's map unchanged, with no error-marker check.
        /// </summary>
        public Dictionary<string, string[]> GetCustomFieldsInfo()
        {
            return rest.getCustomFieldsInfo();
        }

        /// <summary>
        /// A negative ratio gives an empty string; otherwise the percent sign is added. Example: 75
        /// becomes "75%", and 0 becomes "0%".
        /// </summary>
        public string GetWorkRatio(string issueKey)
        {
            long workRatio = rest.getWorkRatio(issueKey);
            if (workRatio < 0)
            {
                return "";
            }
            string result = workRatio.ToString();
            
            return result + "%";
        }

        /// <summary>
        /// Joins sub-task keys with ", ". A null list gives "", and an error marker is printed and
        /// thrown as in the list methods.
        /// </summary>
        public string GetSubTasks(string issueKey)
        {
            string[] subtasks = rest.getSubTasksList(issueKey);
            if (subtasks == null)
            {
                return "";
            }
            if (subtasks != null && subtasks.Length > 0 && String.Equals(subtasks[0], "#Exception#"))
            {
                foreach (String str in subtasks)
                {
                    Mainframe.summaryForm.printMessage(str);
                }
                throw new Exception("WebService Exception");
            }
            StringBuilder str_rep = new StringBuilder();
            foreach (String s in subtasks)
            {
                str_rep.Append(s + ", ");
            }
            // Cuts the trailing ", " that the loop leaves. Example: ["A-1","A-2"] builds "A-1,
            // A-2, ", and two characters are removed to give "A-1, A-2". An empty array leaves the
            // builder empty, so nothing is cut.
            if (str_rep.Length > 1)
            {
                str_rep.Remove(str_rep.Length - 2, 2);
            }
            return str_rep.ToString();
        }

        /// <summary>
        /// Returns the client's value as it is; nothing is caught here.
        /// </summary>
        public DateTime GetResolutionDate(string issueKey)
        {
            return rest.getResolutionDateByKey(issueKey);
        }

        /// <summary>
        /// Negative seconds from the server become 0, so callers never see a negative estimate.
        /// </summary>
        public long GetOriginalEstimate(string issueKey)
        {
            long seconds = rest.getOriginalEstimate(issueKey);

            if (seconds < 0)
                return 0;
            return seconds;
        }

        /// <summary>
        /// Sends the estimate in seconds together with the stored username.
        /// </summary>
        public void SetOriginalEstimate(string issueKey, long estimate)
        {
            rest.setOriginalEstimate(issueKey, estimate, username);
        }

        /// <summary>
        /// Same rule as the original estimate: anything below zero is returned as 0.
        /// </summary>
        public long GetRemainingEstimate(string issueKey)
        {
            long remEst = rest.getRemainingEstimate(issueKey);

            if (remEst < 0)
                return 0;

            return remEst;
        }

        /// <summary>
        /// Writes the remaining estimate in seconds for the stored user.
        /// </summary>
        public void SetRemainingEstimate(string issueKey, long estimate)
        {
            rest.setRemainingEstimate(issueKey, estimate, username);
        }

        /// <summary>
        /// Unlike the array methods, the client returns a List here; its first element is checked
        /// for the same "#Exception#" marker.
        /// </summary>
        public List<string> GetAllIssueUsers(string issueKey)
        {
            List<String> allIssueUsers = rest.getAllIssueUsers(issueKey);
            if (allIssueUsers != null && allIssueUsers.Count > 0 && String.Equals(allIssueUsers[0], "#Exception#"))
            {
                foreach (String str in allIssueUsers)
                {
                    Mainframe.summaryForm.printMessage(str);
                }
                throw new Exception("WebService Exception");
            }
            return allIssueUsers;
        }
        /// <summary>
        /// Time spent is clamped to 0 the same way as the estimates.
        /// </summary>
        public long GetTimeSpent(string issueKey)
        {
            long time = rest.getTimeSpent(issueKey);
            if (time < 0)
                return 0;
            return time;
        }

        /// <summary>
        /// The sub-task totals below are returned as the client reports them, with no clamping of
        /// negative values.
        /// </summary>
        public long GetTimeSpentWithSubTasks(string issueKey)
        {
            return rest.getTimeSpentWithSubTasks(issueKey);
        }

        public long GetOriginalEstimateWithSubTasks(string issueKey)
        {
            return rest.getOriginalEstimateWithSubTasks(issueKey);
        }

        public long GetRemainingEstimateWithSubTasks(string issueKey)
        {
            return rest.getRemainingEstimateWithSubTasks(issueKey);
        }

        /// <summary>
        /// Progress values go through unchanged; callers get whatever number the client computes.
        /// </summary>
        public long GetIssueProgress(string issueKey)
        {
            return rest.getIssueProgress(issueKey);
        }

        public long GetIssueProgressWithSubTasks(string issueKey)
      {
          return rest.getIssueProgressWithSubTasks(issueKey);
      }

        /// <summary>
        /// Runs the workflow action with the given field values; the action id must come from the
        /// issue's available actions.
        /// </summary>
        public void ProgressWorkflowAction(string issueKey, string actionId, RemoteFieldValue[] remoteFieldValues)
        {
            rest.progressWorkflowAction(issueKey, actionId, remoteFieldValues);
        }

        /// <summary>
        /// Posts the comment object as it is; nothing is caught here.
        /// </summary>
        public void AddComment(string issueKey, RemoteComment comment)
        {
            rest.addComment(issueKey, comment);
        }

        /// <summary>
        /// Estimate text is turned into seconds before the call, so a worklog like "2h" reaches the
        /// client as seconds. The three worklog methods differ only in how the remaining estimate
        /// is handled.
        /// </summary>
        public void AddWorklogAndAutoAdjustRemainingEstimate(string issueKey, string timeSpent, DateTime startedDate)
        {
            rest.addWorklogAndAutoAdjustRemainingEstimate(issueKey, InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(timeSpent), startedDate, username);
        }

        public void AddWorklogAndRetainRemainingEstimate(string issueKey, string timeSpent, DateTime startedDate)
        {           
            rest.addWorklogAndRetainRemainingEstimate(issueKey, InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(timeSpent), startedDate, username);
        }

        /// <summary>
        /// Both the time spent and the new remaining estimate are converted to seconds by the same
        /// translator.
        /// </summary>
        public void AddWorklogWithNewRemainingEstimate(string issueKey, string timeSpent, DateTime startedDate, string newEstimate)
        {            
            rest.addWorklogWithNewRemainingEstimate(issueKey, InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(timeSpent), startedDate,
                    InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(newEstimate), username);
        }

        /// <summary>
        /// Works out the new remaining estimate here and sends it as an explicit value. The raw
        /// server value is used, not the clamped GetRemainingEstimate. Example: 3600 remaining and
        /// a reduction that converts to 5400 gives -1800, so 0 is sent; a reduction of 1800 sends
        /// 1800.
        /// </summary>
        public void AddWorklogWithReducedRemainingEstimate(string issueKey, string timeSpent, DateTime startedDate, string estimateReduce)
        {
            long remainingEstimate = rest.getRemainingEstimate(issueKey);
            long reduce = InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(estimateReduce);
            long newRemEstimate = remainingEstimate - reduce;
            if (newRemEstimate < 0)
            {
                rest.addWorklogWithNewRemainingEstimate(issueKey, InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(timeSpent), startedDate, 0, username);
                return;
            }
            rest.addWorklogWithNewRemainingEstimate(issueKey, InstanceManager.Instance.CachedDataProcessor.TranslateEstimateToSec(timeSpent), startedDate, newRemEstimate, username);
        }

        /// <summary>
        /// Like GetSubTasks, but returns the raw array (null included) and not a joined string.
        /// </summary>
        public string[] GetSubTasksList(string issueKey)
        {
            string[] subTasks = rest.getSubTasksList(issueKey);
             if (subTasks != null && subTasks.Length > 0 && String.Equals(subTasks[0], "#Exception#"))
            {
                foreach (String str in subTasks)
                {
                    Mainframe.summaryForm.printMessage(str);
                }
                throw new Exception("WebService Exception");
            }
            return subTasks;
        }

        /// <summary>
        /// Fetched from the server on every read; UpdateIssue reads it each time it formats a due
        /// date.
        /// </summary>
        public string UserLocale
        {
            get 
            {
                string locale = rest.getUserLocale(username);
                if (locale.Equals("en-UK"))
                    locale = "en-GB"; // algorithm requires GB, no UK. so replace with GB
                return locale;
            }
        }

        /// <summary>
        /// The server-wide locale, as opposed to the per-user locale above.
        /// </summary>
        public string JIRALocale
        {
            get { return rest.getJIRALocale(); }
        }
        
        /// <summary>
        /// Returns null when the client has no options, unlike the other list methods, which pass
        /// null on; a non-null result is checked for the "#Exception#" marker.
        /// </summary>
        public List<String> GetOptions(string projectKey, string customFieldName, string issueKey)
        {
            string name = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(customFieldName);
            string[] options = rest.getOptionsForCustomField(name, issueKey);
            if (options != null)
            {
                if (options != null && options.Length > 0 && String.Equals(options[0], "#Exception#"))
                {
                    foreach (String str in options)
                    {
                        Mainframe.summaryForm.printMessage(str);
                    }
                    throw new Exception("WebService Exception");
                }
                return new List<String>(options);
            }
            return null;
        }

        /// <summary>
        /// A field counts as custom exactly when the cache can turn its name into a server field
        /// name.
        /// </summary>
        public Boolean IsCustomField(string fieldName)
        {
            if (InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(fieldName) != null)
                return true;
            return false;
        }

        /// <summary>
        /// Always reports true; no check reaches the server.
        /// </summary>
        public bool IsTokenValid
        {
            get { return true; }
        } 

        /// <summary>
        /// Levels are asked for as the stored user, so the list may depend on that user's rights.
        /// </summary>
        public RemoteSecurityLevel[] GetSecurityLevels(string projectKey)
        {
            RemoteSecurityLevel[] remoteSecurityLevel = rest.getSecurityLevels(projectKey, username);
            return remoteSecurityLevel;
        }

        /// <summary>
        /// May return null when the issue has no level; UpdateIssue checks for that.
        /// </summary>
        public RemoteSecurityLevel GetSecurityLevelForIssue(string issueKey)
        {
            RemoteSecurityLevel securityLevel = rest.getSecurityLevelForIssue(username, issueKey);
            return securityLevel;
        }

        /// <summary>
        /// Issue types valid for a move of this issue, checked for the "#Exception#" marker like
        /// the other arrays.
        /// </summary>
        public String[] GetValidIssueTypes(string issueKey, string projectKey)
        {
            string[] issueTypes = rest.getIssueTypesForIssue(issueKey, projectKey, username);
            if (issueTypes != null && issueTypes.Length > 0 && String.Equals(issueTypes[0], "#Exception#"))
            {
                foreach (String str in issueTypes)
                {
                    Mainframe.summaryForm.printMessage(str);
                }
                throw new Exception("WebService Exception");
            }
            return issueTypes;
        }

        /// <summary>
        /// Returns the server's pattern in its own syntax; Login converts it and saves it to
        /// settings.
        /// </summary>
        public string DateFormat
        {
            get { return rest.getDateFormat(); }
        }

        public string DateTimeFormat
        {
            get { return rest.getDateTimeFormat(); }
        }

        /// <summary>
        /// Time-tracking settings come straight from the server on each read.
        /// </summary>
        public int TimeTrackingDaysPerWeek
        {
            get { return rest.getTimeTrackingDaysPerWeek(); }
        }

        public int TimeTrackingHoursPerDay
        {
            get { return rest.getTimeTrackingHoursPerDay(); }
        }
        /// <summary>
        /// Each header is first mapped to its field name, then, when the cache knows it as a custom
        /// field, swapped for the custom field's server name. Array positions match the column
        /// order.
        /// </summary>
        public string[] GetActualData(string[] issueKeys, string[] columnNames)
        {
            string[] localecolumnNames = new string[columnNames.Length];
            int colIndex = 0;
            foreach (string colName in columnNames)
            {
                if (ExcelConstants.LocaleUserFields.ContainsKey(colName))
                {
                    localecolumnNames[colIndex] = ExcelConstants.LocaleUserFields[colName];
                }
                else
                {
                    localecolumnNames[colIndex] = colName;
                }
                String fieldName = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(localecolumnNames[colIndex]);
                if (fieldName != null)
                {
                    localecolumnNames[colIndex] = fieldName;
                }
                colIndex++;
            }
            return rest.getActualData(issueKeys, localecolumnNames, username);
        }

        /// <summary>
        /// Only the locale mapping is applied here; custom field names are not translated, unlike
        /// GetActualData.
        /// </summary>
        public List<DropDownData> GetDropDowns(string[] issueKeys, string[] columnNames)
        {
            string[] localecolumnNames = new string[columnNames.Length];
            int colIndex = 0;
            foreach (string colName in columnNames)
            {
                if (ExcelConstants.LocaleUserFields.ContainsKey(colName))
                {
                    // The index moves forward inside each branch, so every column fills exactly
                    // one slot in order.
                    localecolumnNames[colIndex++] = ExcelConstants.LocaleUserFields[colName];
                }
                else
                {
                    localecolumnNames[colIndex++] = colName;
                }
            }
            return rest.getDropDowns(issueKeys, localecolumnNames, username);
        }

        public Dictionary<string, string[]> GetSubtasksForIssues(string[] issueKeys)
        {
            return rest.getSubtasksForIssues(issueKeys);
        }

        public bool[] IsCustomFieldsSupported(string[] columnNames)
        {
            return rest.isCustomFieldsSupported(columnNames);
        }

        /// <summary>
        /// Same name translation as GetActualData, but the data is read through the selected-issues
        /// call.
        /// </summary>
        public string[] GetActualDataForSelectedIssues(string[] issueKeys, string[] columnNames)
        {
            string[] localecolumnNames = new string[columnNames.Length];
            int colIndex = 0;
            foreach (string colName in columnNames)
            {
                if (ExcelConstants.LocaleUserFields.ContainsKey(colName))
                {
                    localecolumnNames[colIndex] = ExcelConstants.LocaleUserFields[colName];
                }
                else
                {
                    localecolumnNames[colIndex] = colName;
                }
                String fieldName = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(localecolumnNames[colIndex]);
                if (fieldName != null)
                {
                    localecolumnNames[colIndex] = fieldName;
                }
                colIndex++;
            }
            return rest.getActualDataForSelectedIssues(issueKeys, localecolumnNames, username);
        }

        /// <summary>
        /// UpdateIssue calls this before sending its field list.
        /// </summary>
        public Boolean IsIssueEditable(string issueKey)
        {
            Boolean response = rest.isIssueEditable(issueKey);
            return response;
        }

        public string GetIssueTypeIdByName(string issueTypeName, string issueKey)
        {
            return rest.getIssueTypeIdByName(issueTypeName, issueKey, username);
        }

        public string GetIssueTypeNameById(string issueTypeId, string issueKey)
        {
            return rest.getIssueTypeNameById(issueTypeId, issueKey, username);
        }

        /// <summary>
        /// The level is set by name for the stored user; UpdateIssue calls this outside the main
        /// update.
        /// </summary>
        public void SetSecurityLevelForIssue(string issueKey, string securityLeveLName)
        {
            rest.setSecurityLevelForIssue(username, issueKey, securityLeveLName);
        }

        /// <summary>
        /// Each read asks the server for the stored user's favourite filters.
        /// </summary>
        public List<IDictionary<string, String>> UserFavouriteFilters
        {
            get
            {
                return rest.getUserFavouriteFilters(username);
            }
        }

        /// <summary>
        /// Returns the issue keys the chosen filter yields for the stored user.
        /// </summary>
        public string[] GetIssuesForFavouriteFilters(long selectedFilter)
        {
            return rest.getIssuesFromSelectedFilter(selectedFilter, username);
        }

        /// <summary>
        /// One flag per column name, in the same order as the input.
        /// </summary>
        public bool[] CanWrapText(string[] columnNames)
        {
            return rest.canWrapTextInExcel(columnNames);
        }

        /// <summary>
        /// Passes the key to the client and returns its answer unchanged.
        /// </summary>
        public Boolean DoesProjectExists(string projectKey)
        {
            return rest.doesProjectExists(projectKey);
        }

    }
}
