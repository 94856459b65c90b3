/*
 * Wraps the HTTP calls that the spreadsheet code makes to a Jira server. Each public method builds
 * a path, either under the plugin prefix held in url or under the standard /rest/api/2 API, and
 * sends it through the one RestClient. The reply text is then turned into booleans, numbers,
 * arrays or model objects. Simple getters pass their arguments as path segments, while calls that
 * carry several values serialize an anonymous object or dictionary as a JSON body. Results that
 * feed the sheet are flattened into strings split by "$&col_sep&$" and "$&opt_sep&$" markers.
 * Issue creation and update first ask the server for each custom field's type, then turn the cell
 * text into the JSON shape for that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using Excel2JIRA.Log;
using Excel2JIRA.JiraSoapService;
using log4net;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Excel2JIRA.REST.Models;

namespace Excel2JIRA.REST
{
    /// <summary>
    /// Every request goes through the one RestClient made in the constructor, so an instance stays
    /// bound to the address and credentials it was created with. Request and parsing failures reach
    /// the caller, except in canWrapTextInExcel and doesProjectExists, which catch them.
    /// </summary>
    class RestMethods
    {

        private ExcelPopulator ep;

        private RestClient rest;

        /// <summary>
        /// Path prefix of the plugin endpoints. Methods that call the built-in Jira API write their
        /// /rest/api/2/ paths out in full instead of using this prefix.
        /// </summary>
        private string url = "/rest/e2j/1.0/";
        
        /// <summary>
        /// The Jira base address is read from the sheet through a new ExcelPopulator while the
        /// object is built and handed to the client as a string, so a later change to that cell
        /// does not reach an existing instance.
        /// </summary>
        public RestMethods(string base64Credentials)
        {
            ep = new ExcelPopulator();

            rest = new RestClient(ep.GetJiraURLfromSheet(), base64Credentials);
        }   
        
        public bool isLicenseValid()
        {
         // Convert.ToBoolean accepts "true" or "false" in any letter case, with surrounding white
         // space allowed. A null reply gives false, and any other text throws FormatException.
         bool licValid = Convert.ToBoolean(rest.MakeRequest(url + "isLicenseValid"));

            return licValid;
        }

        public string[] getLicenseInfo()
        {
            // The reply must be a JSON array of strings; a JSON null comes back as a null array
            // rather than an empty one.
            return JsonConvert.DeserializeObject<string[]>(rest.MakeRequest(url + "getLicenseInfo"));
        }

        public int getTimeTrackingHoursPerDay()
        {
            // Convert.ToInt32 parses the reply text with the current culture. A null reply gives
            // 0, and non-numeric text throws FormatException.
            return Convert.ToInt32(rest.MakeRequest(url + "getTimeTrackingHoursPerDay"));
        }

        public int getTimeTrackingDaysPerWeek()
        {
            return Convert.ToInt32(rest.MakeRequest(url + "getTimeTrackingDaysPerWeek"));
        }

        public string getDateFormat()
        {
            return rest.MakeRequest(url + "getDateFormat");
        }   
        
        public string getDateTimeFormat()
        {
            return rest.MakeRequest(url + "getDateTimeFormat");
        }     

        public string getUsernameByFullName(string fullName)
        {
            // The full name is appended as a raw path segment with no encoding done by this
            // method, and the reply text is returned unchanged as the user name.
            return rest.MakeRequest(url + "getUsernameByFullName" + "/" + fullName);
        }

        public string[] getAllUsers()
        {
            return JsonConvert.DeserializeObject<string[]>(rest.MakeRequest(url + "getAllUsers"));
        }

        public string[] getAllProjects()
        {
            // Each project arrives as a flat string map, and only its "name" and "key" entries are
            // read.
            var projectList = JsonConvert.DeserializeObject<List<IDictionary<string,string>>>(rest.MakeRequest(url + "getAllProjects"));
            
             List<string> projects = new List<string>();

               foreach(IDictionary<string,string> project in projectList)
               {
                string name;
                // TryGetValue leaves a missing entry null, and null concatenates as empty text. So
                // {"name":"Alpha","key":"ALP"} gives "Alpha - ALP", and a project with no key
                // gives "Alpha - ".
                project.TryGetValue("name", out name);
                string key;
                project.TryGetValue("key", out key);
                    projects.Add(name + " - " + key);
               }
            return projects.ToArray();
        }

        public bool isIssueEditable(string issueKey)
        {
            return Convert.ToBoolean(rest.MakeRequest(url + "isIssueEditable" + "/" + issueKey));
        }

        public string getJIRALocale()
        {
            return rest.MakeRequest(url + "getJIRALocale");
        }

        public string getUserLocale(string username)
        {
           return rest.MakeRequest(url + "getUserLocale" + "/" + username);
        }

        public string setUserLocale(string username, string locale)
        {
            // The user name comes first in the path and the locale second, and the reply text is
            // returned unchanged.
            return rest.MakeRequest(url + "setUserLocale" + "/" + username + "/" + locale);        
        }

        public long getTimeSpent(string issueKey)
        {
            // The reply is parsed into a long with no unit conversion, so callers receive whatever
            // unit the endpoint sends; the estimate and progress getters below work the same way.
            return Convert.ToInt64(rest.MakeRequest(url + "getTimeSpent" + "/" + issueKey));
        }

        public long getTimeSpentWithSubTasks(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getTimeSpentWithSubTasks" + "/" + issueKey));
        }

        public long getOriginalEstimateWithSubTasks(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getOriginalEstimateWithSubTasks" + "/" + issueKey));
        }
        
        public long getRemainingEstimateWithSubTasks(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getRemainingEstimateWithSubTasks" + "/" + issueKey));
        }            
        
        public long getIssueProgress(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getIssueProgress" + "/" + issueKey));
        }    
        
        public long getIssueProgressWithSubTasks(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getIssueProgressWithSubTasks" + "/" + issueKey));
        }

        public List<string> getAllIssueUsers(String issueKey)
        {
            // The reply must be a JSON array of strings, which is read into a list.
            return JsonConvert.DeserializeObject<List<string>>(rest.MakeRequest(url + "getAllIssueUsers" + "/" + issueKey));
        }

        public long getRemainingEstimate(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getRemainingEstimate" + "/" + issueKey));
        }
              
        public long getOriginalEstimate(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getOriginalEstimate" + "/" + issueKey));
        }

        public long getWorkRatio(string issueKey)
        {
            return Convert.ToInt64(rest.MakeRequest(url + "getWorkRatio" + "/" + issueKey));
        }

        public List<IDictionary<string,string>> getUserFavouriteFilters(string username)
        {
            // Each favourite filter is returned as the flat string map the server sends, and
            // callers pick out the keys they need.
            return JsonConvert.DeserializeObject<List<IDictionary<string,string>>>(rest.MakeRequest(url + "getUserFavouriteFilters" + "/" + username));
        }

        public string[] getIssuesFromSelectedFilter(long filterId, string username)
        {
            // The numeric filter id and the user name are both path segments, with the id first.
            return JsonConvert.DeserializeObject<string[]>(rest.MakeRequest(url + "getIssuesFromSelectedFilter" + "/" + filterId + "/" + username));
        }

        public string[] getRequiredFieldsForCreate(String projectKey)
        {
            return JsonConvert.DeserializeObject<string[]>(rest.MakeRequest(url + "getRequiredFieldsForCreate" + "/" + projectKey));
        }

        public string[] getSubTasksList(String issueKey)
        {
            return JsonConvert.DeserializeObject<string[]>(rest.MakeRequest(url + "getSubTasksList" + "/" + issueKey));
        }

        public void setSecurityLevelForIssue(string username, string issueKey, string securityLevelName)
        {
            // The reply is ignored, so the only sign of failure the caller gets is an exception
            // raised by the client.
            rest.MakeRequest(url + "setSecurityLevelForIssue" + "/" + username + "/" + issueKey + "/" + securityLevelName);
        }

        public string getIssueTypeIdByName(string issueTypeName, string issueOrProjectKey, string username)
        {
            // The property names of the anonymous type become the JSON keys, for example
            // {"issueTypeName":"Bug","issueOrProjectKey":"ABC","username":"user1"}, and the reply
            // text is returned as the id.
            var body = new
            {
                issueTypeName = issueTypeName,
                issueOrProjectKey = issueOrProjectKey,
                username = username
            };

            return rest.MakePostRequest(url + "getIssueTypeIdByName",JsonConvert.SerializeObject(body));
        }

        public string getIssueTypeNameById(string issueTypeId, string issueKey, string username)
        {
            var body = new
            {
                issueTypeId = issueTypeId,
                issueKey = issueKey,
                username = username
            };

            return rest.MakePostRequest(url + "getIssueTypeNameById", JsonConvert.SerializeObject(body));
        }

        public void setOriginalEstimate(string issueKey, long originalEstimate, string username)
        {
            // Every value is sent as a JSON string, so an estimate of 3600 appears as "3600". No
            // unit conversion happens here, and the reply is ignored.
            IDictionary<string, string> body = new Dictionary<string, string>();
            body.Add("originalEstimate", originalEstimate.ToString());
            body.Add("issueKey", issueKey);
            body.Add("username", username);

            rest.MakePostRequest(url + "setOriginalEstimate", JsonConvert.SerializeObject(body));
        }

        public void setRemainingEstimate(string issueKey, long remainingEstimate, string username)
        {
            var body = new Dictionary<string, string>();
            body.Add("remainingEstimate", remainingEstimate.ToString());
            body.Add("issueKey", issueKey);
            body.Add("username", username);

            rest.MakePostRequest(url + "setRemainingEstimate", JsonConvert.SerializeObject(body));
        }

        public string getCustomFieldValue(string issueKey, string customFieldId)
        {
            var body = new Dictionary<string, string>();
            body.Add("issueKey", issueKey);
            body.Add("customFieldId", customFieldId);
            // The custom field value is returned as the raw reply text, without any parsing.
            return rest.MakePostRequest(url + "getCustomFieldValue", JsonConvert.SerializeObject(body));
        }

        public Dictionary<string, string[]> getCustomFieldsInfo()
        {
            // The user locale is fetched first with a separate request, using the connector's
            // current user name, and becomes the last path segment of the info request. Each call
            // therefore makes two requests.
            var locale = getUserLocale(InstanceManager.Instance.JiraConnector.Username);
            
               string customFieldsInfo = rest.MakeRequest(url + "getCustomFieldsInfo" + "/" + locale);
               Logger.WriteLog(LogLevel.INFO, "Getting custom fields: " + customFieldsInfo);

            // Each property of the reply object becomes one entry: its name is the key, and its
            // value is a two-element array of the "id" and "type" strings. For example
            // {"Team":{"id":"customfield_10010","type":"select"}} maps "Team" to
            // ["customfield_10010","select"]. A missing member is stored as null.
            var keyValue = JsonConvert.DeserializeObject<JObject>(customFieldsInfo);

            Dictionary<string, string[]> customFields = new Dictionary<string, string[]>();
            foreach (var field in keyValue)
            {
                string[] val = { field.Value.Value<string>("id"), field.Value.Value<string>("type") };
                customFields.Add(field.Key, val);
            }

            return customFields;
        }

        public string[] getRequiredFields(string[] issueKeys)
        {
            // The issue keys are posted as a plain JSON array, such as ["ABC-1","ABC-2"], and a
            // string array is read back.
            return JsonConvert.DeserializeObject<string[]>(rest.MakePostRequest(url + "getRequiredFields", JsonConvert.SerializeObject(issueKeys)));
        }

        public string[] getFieldsForIssuesEdit(string[] issueKeys, string username)
        {
            // The user name goes into the path and the issue keys into the JSON body.
            return JsonConvert.DeserializeObject<string[]>(rest.MakePostRequest(url + "getFieldsForIssuesEdit" + "/" + username, JsonConvert.SerializeObject(issueKeys)));
        }

        public void addComment(string issueKey, RemoteComment comment)
        {
            Dictionary<string, Object> body = new Dictionary<string, object>();
            // The author is looked up with a separate call to the user endpoint. Only its "name"
            // property is kept, because the reply is read into an anonymous type with that one
            // member, so "author" is sent as {"name": ...}.
            body.Add("author", JsonConvert.DeserializeAnonymousType(rest.MakeRequest("/rest/api/2/user?username=" + comment.author), new { name = "" }));
            body.Add("body", comment.body);
            body.Add("created", comment.created);
            body.Add("groupLevel", comment.groupLevel);
            body.Add("id", comment.id);
            body.Add("updated", comment.updated);
            body.Add("updateAuthor", comment.updateAuthor);
            body.Add("roleLevel", comment.roleLevel);

            // The other comment properties are copied unchanged. The default serializer settings
            // used here keep null members, so unset properties are sent as JSON null.
            rest.MakePostRequest("/rest/api/2/issue/" + issueKey + "/comment", JsonConvert.SerializeObject(body));
        }
       
        public void addWorklogAndAutoAdjustRemainingEstimate(string issueKey, long timeSpent, DateTime date, string username)
        {
            var body = new Dictionary<string, string>();
            // In the custom pattern "d/M/yyyy HH:mm", "/" stands for the current culture's date
            // separator. With a "/" separator, 5 March 2021 at 14:30 becomes "5/3/2021 14:30".
            body.Add("date", string.Format("{0:d/M/yyyy HH:mm}",date).ToString());
            body.Add("comment","");
            body.Add("username", username);
            // The issue key and the time spent are path segments, while the date, an empty comment
            // and the user name travel in the JSON body. The reply is ignored.
            rest.MakePostRequest(url + "addWorklogAndAutoAdjustRemainingEstimate" + "/" + issueKey + "/" + timeSpent, JsonConvert.SerializeObject(body));
        }

        public void addWorklogAndRetainRemainingEstimate(string issueKey, long timeSpent, DateTime date, string username)
        {
            var body = new Dictionary<string, string>();
            body.Add("date", string.Format("{0:d/M/yyyy HH:mm}", date).ToString());
            body.Add("comment", "");
            body.Add("username", username);
            // The body is built exactly as in the auto-adjust variant; only the endpoint name
            // differs.
            rest.MakePostRequest(url + "addWorklogAndRetainRemainingEstimate" + "/" + issueKey + "/" + timeSpent, JsonConvert.SerializeObject(body));
        }

        public void addWorklogWithNewRemainingEstimate(string issueKey, long timeSpent, DateTime date, long newEstimate, string username)
        {
            var body = new Dictionary<string, string>();
            body.Add("date", string.Format("{0:d/M/yyyy HH:mm}", date).ToString());
            body.Add("comment", "");
            body.Add("username", username);
            // The new remaining estimate is one more path segment, after the time spent.
            rest.MakePostRequest(url + "addWorklogWithNewRemainingEstimate" + "/" + issueKey + "/" + timeSpent + "/" + newEstimate, JsonConvert.SerializeObject(body));
        }

        public Dictionary<string, string[]> getSubtasksForIssues(string[] issueKeys)
        {
            // Each property of the reply object must hold a JSON array. The cast to JArray throws
            // InvalidCastException for any other value.
            var keyValue = JsonConvert.DeserializeObject<JObject>(rest.MakePostRequest(url + "getSubtasksForIssues", JsonConvert.SerializeObject(issueKeys)));

            Dictionary<string, string[]> subtasks = new Dictionary<string, string[]>();
            foreach (var field in keyValue)
            {
                var value = (JArray)field.Value;
                string[] val = new string[value.Count];
                // Each array element is converted to a string, so {"ABC-1":["ABC-2","ABC-3"]} maps
                // "ABC-1" to ["ABC-2","ABC-3"]. A JSON null element becomes a null string.
                for (int i = 0; i < val.Length; i++)
                {
                    val[i] = (string)value[i];
                }
                subtasks.Add(field.Key, val);
            }

            return subtasks;
        }

        public bool[] isCustomFieldsSupported(string[] columnNames)
        {
            // The column names are posted as a JSON array, and a boolean array is read back.
            return JsonConvert.DeserializeObject<bool[]>(rest.MakePostRequest(url + "isCustomFieldsSupported", JsonConvert.SerializeObject(columnNames)));
        }

        public RemoteProject getProjectByKey(string projectKey)
        {
            // The project JSON is read into the Project model and then wrapped in a RemoteProject
            // built from it.
            Project p = JsonConvert.DeserializeObject<Project>(rest.MakeRequest("/rest/api/2/project/" + projectKey));
            RemoteProject remoteProject = new RemoteProject(p);
            return remoteProject;
        }

        public List<RemoteResolution> getResolutions()
        {
            return JsonConvert.DeserializeObject<List<RemoteResolution>>(rest.MakeRequest("/rest/api/2/resolution"));
        }

        internal bool[] canWrapTextInExcel(string[] columnNames)
        {
            try
            {
                // A WebException from the request yields an empty array instead of an error, so
                // callers cannot count on one flag per column. Other exceptions, such as a JSON
                // parse failure, still propagate.
                return JsonConvert.DeserializeObject<bool[]>(rest.MakePostRequest(url + "canWrapTextInExcel", JsonConvert.SerializeObject(columnNames)));
            }
            catch (System.Net.WebException)
            {
                return new bool[0];
            }     
        }

        public RemoteUser getUser(string user)
        {
           // The user name is put into the query string as given, with no encoding done by this
           // method.
           return JsonConvert.DeserializeObject<RemoteUser>(rest.MakeRequest("/rest/api/2/user?username=" + user));
        }

        public String[] getUserNames(string[] users)
        {
            // The user strings are posted as a JSON array, and a string array is read back.
            return JsonConvert.DeserializeObject<String[]>(rest.MakePostRequest(url + "userNames", JsonConvert.SerializeObject(users)));
        }

        public List<RemotePriority> getPriorities()
        {
            // Replies from the standard endpoints are deserialized directly into the Remote
            // models, and Newtonsoft matches JSON properties to members by name, ignoring case.
            return JsonConvert.DeserializeObject<List<RemotePriority>>(rest.MakeRequest("/rest/api/2/priority"));
        }

        public RemoteStatus[] getStatuses()
        {
            return JsonConvert.DeserializeObject<RemoteStatus[]>(rest.MakeRequest("/rest/api/2/status"));
        }

        public RemoteComponent[] getComponents(string projectKey)
        {
           return JsonConvert.DeserializeObject <RemoteComponent[]>(rest.MakeRequest("/rest/api/2/project/" + projectKey + "/components"));         
        }

        public RemoteSecurityLevel[] getSecurityLevels(string projectId, string username)
        {
            // The path puts the user name before the project id, the reverse of the parameter
            // order.
            return JsonConvert.DeserializeObject<RemoteSecurityLevel[]>(rest.MakeRequest(url + "getSecurityLevels" + "/" + username + "/" + projectId));
        }

        public RemoteSecurityLevel getSecurityLevelForIssue(string username, string issueKey)
        {
            return JsonConvert.DeserializeObject<RemoteSecurityLevel>(rest.MakeRequest(url + "getSecurityLevelForIssue" + "/" + username + "/" + issueKey));
        }

        public RemoteVersion[] getVersions(string projectKey)
        {
            return JsonConvert.DeserializeObject<RemoteVersion[]>(rest.MakeRequest("/rest/api/2/project/" + projectKey + "/versions"));
        }

        public RemoteIssueType[] getIssueTypesForProject(String projectId)
        {
            // This reads the project's statuses endpoint and maps each element of the reply to a
            // RemoteIssueType.
            return JsonConvert.DeserializeObject<RemoteIssueType[]>(rest.MakeRequest("/rest/api/2/project/" + projectId + "/statuses"));
        }

        public RemoteIssue getIssue(string issueKey)
        {
           RemoteIssue issue = JsonConvert.DeserializeObject<RemoteIssue>(rest.MakeRequest("/rest/api/2/issue/"+issueKey));
           // mapFields runs on the issue returned here. Other methods that return a RemoteIssue,
           // such as createNewIssue and updateIssue, hand back the deserialized object without
           // calling it.
           issue.mapFields();
           return issue;
        }

        public string[] getActualDataForSelectedIssues(string[] issueKeys, string[] columnNames, string username)
        {
            var body = new
            {
                issueKeys = issueKeys,
                columnNames = columnNames,
                username = username
            };

            // The reply holds one ActualDataForIssues per issue, each with a map from column name
            // to text.
            ActualDataForIssues[] actualData = JsonConvert.DeserializeObject<ActualDataForIssues[]>(rest.MakePostRequest(url + "getActualData",JsonConvert.SerializeObject(body)));

            string[] data = new string[actualData.Length];
            // Builds one row string per returned issue, with the values in columnNames order
            // joined by "$&col_sep&$". For columns ["Summary","Status"] and data
            // {Summary:"A",Status:"Open"}, the row is "A$&col_sep&$Open". A column missing from
            // the map adds empty text.
            for (int i = 0; i < actualData.Length; i++)
            {
                string row = "";

                foreach (string columnName in columnNames)
                {
                    string val;
                    actualData[i].data.TryGetValue(columnName, out val);
                    row += val;
                    
                    // The separator is skipped by comparing names with the last column name, so
                    // any column whose name equals the last one gets no separator after it.
                    if (columnName != columnNames[columnNames.Length - 1])
                    {
                        row += "$&col_sep&$";
                    }
                }
                data[i] = row;
            }
            return data;
        }

        public String[] getIssueTypesForIssue(String issueKey, String projectKey, String username)
        {
            return JsonConvert.DeserializeObject<String[]>(rest.MakeRequest(url + "getIssueTypesForIssue" + "/" + issueKey + "/" + projectKey + "/" + username));
        }

        public String[] getOptionsForCustomField(string customFieldId, string issueKey)
        {
            var body = new
            {
                issueKey = issueKey,
                customFieldId = customFieldId
            };

            return JsonConvert.DeserializeObject<String[]>(rest.MakePostRequest(url + "getOptionsForCustomField", JsonConvert.SerializeObject(body)));
        }

        public DateTime getResolutionDateByKey(string issueKey)
        {
            // Only the resolutiondate field is requested from the issue endpoint.
            RemoteIssue issue = JsonConvert.DeserializeObject<RemoteIssue>(rest.MakeRequest("/rest/api/2/issue/" + issueKey + "?fields=resolutiondate"));
            if (issue.fields.resolutiondate.HasValue)
            {
                return issue.fields.resolutiondate.Value;
            }
            // An unresolved issue gives default(DateTime), which is DateTime.MinValue, so callers
            // test for that value rather than for null.
            return default(DateTime);
        }
        
        public string[] getActualData(string[] issueKeys, string[] columnNames, string username)
        {
            var body = new
            {
                issueKeys = issueKeys,
                columnNames = columnNames,
                username = username
            };

            string jsonRes = rest.MakePostRequest(url + "getActualData",JsonConvert.SerializeObject(body));

            // This uses the same endpoint and reply as getActualDataForSelectedIssues, but
            // transposes the result into one string per column. Each string holds that column's
            // value for every returned issue, in reply order.
            ActualDataForIssues[] actualData = JsonConvert.DeserializeObject<ActualDataForIssues[]>(jsonRes);

            string[] data = new string[columnNames.Length];

            // Issues ABC-1 with Summary "A" and ABC-2 with Summary "B" give "A$&col_sep&$B" for
            // the Summary column. When no issues are returned, each column string stays empty.
            for (int colNum = 0; colNum < columnNames.Length; colNum++)
            {
                string col = "";

                foreach(ActualDataForIssues issueData in actualData)
                {
                    string val;
                    issueData.data.TryGetValue(columnNames[colNum], out val);
                    col += val;

                    // The separator is left out after any entry whose issue key equals the last
                    // entry's key, because the comparison is by key rather than by position.
                    if (issueData.issueKey != actualData[actualData.Length - 1].issueKey)
                    {
                        col += "$&col_sep&$";
                    }
                }
                data[colNum] = col;
            }
            return data;
        }

        public string getDropDownsForIssueCreate(string projectKey, string[] columnNames, string username)
        {
            var body = new {
                projectKey = projectKey,
                columnNames = columnNames,
                username = username
            };

            // Each DropDownData element carries a map from column name to its list of options, and
            // that map may be null.
            DropDownData[] dropDownData = JsonConvert.DeserializeObject<DropDownData[]>(rest.MakePostRequest(url + "getDropDownsForIssueCreate", JsonConvert.SerializeObject(body)));

            string res = "";

            // Produces one string: columns are joined by "$&col_sep&$", and the options inside a
            // column by "$&opt_sep&$". For columns ["Priority","Component"] and one element
            // holding Priority ["High","Low"] and Component ["UI"], the result is
            // "High$&opt_sep&$Low$&col_sep&$UI".
            for (int colNum = 0; colNum < columnNames.Length; colNum++)
            {
                string col = "";

                // Options from successive elements are appended to the same column text, with no
                // separator between one element's last option and the next element's first.
                foreach (DropDownData issueData in dropDownData)
                {
                    string[] val = null;
                    // An element with a null map, or without an entry for this column, adds
                    // nothing.
                    if (issueData.data != null)
                    {
                        issueData.data.TryGetValue(columnNames[colNum], out val);
                    }

                    if (val != null)
                    {
                        for (int optNum = 0; optNum < val.Length; optNum++)
                        {
                            col += val[optNum];
                            if (optNum != val.Length - 1)
                            {
                                col += "$&opt_sep&$";
                            }
                        }
                    }
                }

                res += col;
                if (colNum != columnNames.Length - 1)
                {
                    res += "$&col_sep&$";
                }

            }
            return res;
        }
    
        public List<DropDownData> getDropDowns(string[] issueKeys, string[] columnNames, string username)
        {
            var body = new
            {
                issueKeys = issueKeys,
                columnNames = columnNames,
                username = username
            };

            // Unlike getDropDownsForIssueCreate, the reply objects are returned as a list without
            // flattening.
            return JsonConvert.DeserializeObject<List<DropDownData>>(rest.MakePostRequest(url + "getDropDowns", JsonConvert.SerializeObject(body)));
        }
   
        public RemoteCustomField[] getCustomFieldsForIssueType(string projectKey, string issueTypeID)
        {
            return JsonConvert.DeserializeObject<RemoteCustomField[]>(rest.MakeRequest(url + "getCustomFieldsForIssueType" + "/" + projectKey + "/" + issueTypeID));
        }

        public RemoteIssue createNewIssue(RemoteIssue issue)
        {
            // prepareToCreate runs before any field is read, so the values copied below are the
            // prepared ones.
            issue.prepareToCreate();

            // Standard fields are added only when non-null, so an absent field is left out of the
            // request instead of being sent as null.
            Dictionary<string, Object> fields = new Dictionary<string, Object>();
            if(issue.fields.description != null) fields.Add("description", issue.fields.description);
            if (issue.fields.assignee != null) fields.Add("assignee", issue.fields.assignee);
            if (issue.fields.reporter != null) fields.Add("reporter", issue.fields.reporter);
            if (issue.fields.priority != null) fields.Add("priority", issue.fields.priority);
            if (issue.fields.summary != null) fields.Add("summary", issue.fields.summary);
            if (issue.fields.project != null) fields.Add("project", issue.fields.project);
            if (issue.fields.status != null) fields.Add("status", issue.fields.status);
            if (issue.fields.issuetype != null) fields.Add("issuetype", issue.fields.issuetype);
            if (issue.fields.created != null) fields.Add("created", issue.fields.created);
            if (issue.fields.duedate != null) fields.Add("duedate", issue.fields.duedate);
            if (issue.fields.components != null) fields.Add("components", issue.fields.components);
            if (issue.fields.versions != null) fields.Add("versions", issue.fields.versions);
            if (issue.fields.fixVersions != null) fields.Add("fixVersions", issue.fields.fixVersions);
            if (issue.fields.environment != null) fields.Add("environment", issue.fields.environment);
            if (issue.fields.attachment != null) fields.Add("attachment", issue.fields.attachment);
            if (issue.fields.resolutiondate != null) fields.Add("resolutiondate", issue.fields.resolutiondate);

            if (issue.customFieldValues != null)
            {
                foreach (RemoteCustomFieldValue rcfValue in issue.customFieldValues)
                {
                    // Each custom field costs one extra request for its type, and the branch is
                    // picked by the type marker the reply text contains. Most branches read
                    // values[0], so a value list needs at least one entry. A repeated custom field
                    // id throws ArgumentException from Dictionary.Add.
                    var type = rest.MakeRequest(url + "getCFType" + "/" + rcfValue.customfieldId);
                    if (type.Contains("customfieldtypes:select"))
                    {
                        // A select value is sent as an object, {"value": text}.
                        fields.Add(rcfValue.customfieldId, new { value = rcfValue.values[0] });
                    }
                    else if(type.Contains("customfieldtypes:float"))
                    {
                        var valToParse = rcfValue.values[0];
                        double parseResult = Double.NaN;
                        try
                        {
                            // Double.Parse uses the current culture, so "3.5" parses only where
                            // "." is the decimal mark. Any parse failure is caught and becomes
                            // NaN.
                            parseResult = Double.Parse(valToParse);
                        }
                        catch(Exception){
                            parseResult = Double.NaN;
                        }
                        // A value that cannot be parsed is left out of the request entirely rather
                        // than sent.
                        if (!Double.IsNaN(parseResult))
                        {
                            fields.Add(rcfValue.customfieldId, parseResult);
                        }
                    }
                    else if (type.Contains("customfieldtypes:datepicker"))
                    {
                        // The text must match "dd/MMM/yy" with English month abbreviations, so
                        // "05/Mar/21" becomes "2021-03-05". Any other text throws FormatException,
                        // which is not caught here.
                        DateTime dateTime = DateTime.ParseExact(rcfValue.values[0], "dd/MMM/yy",
                                         CultureInfo.InvariantCulture);
                        fields.Add(rcfValue.customfieldId, dateTime.ToString("yyyy-MM-dd"));
                    }
                    else if (type.Contains("customfieldtypes:datetime"))
                    {
                        // Only the whole hours of the standard offset are used. At UTC-5, time is
                        // -5 and formats as "-05", which gets no "+" in front, so the value ends
                        // in "-0500".
                        int time = TimeZoneInfo.Local.BaseUtcOffset.Hours;

                        // The cell text must have three space-separated parts: date, time and
                        // AM/PM marker. Fewer parts throw IndexOutOfRangeException.
                        string datePart = rcfValue.values[0].Split(' ')[0];
                        string hrs = rcfValue.values[0].Split(' ')[1];
                        // The time and marker are parsed together, such as "2:30 PM", and
                        // reformatted as the 24-hour "14:30" so that hours and minutes can be
                        // split apart.
                        DateTime singleDateTime = DateTime.Parse(hrs + " " + rcfValue.values[0].Split(' ')[2]);
                        string formattedTimePart = singleDateTime.ToString("HH:mm");
                        string timeZonePlus = string.Format("{0}{1}", time >= 0 ? "+" : "", time.ToString("00"));

                        DateTime newDateTime = DateTime.ParseExact(datePart, "dd/MMM/yy",
                                                         CultureInfo.InvariantCulture);
                        // The parsed hour and minutes are added to midnight, and while daylight
                        // saving applies its delta is taken off to match the standard offset
                        // appended below. Example: "05/Mar/21 2:30 PM" in standard time gives
                        // 2021-03-05T14:30:00.
                        DateTime newerDateTime = newDateTime.AddHours(Int32.Parse(formattedTimePart.Split(':')[0]));
                        DateTime newestDateTime = newerDateTime.AddMinutes(Int32.Parse(formattedTimePart.Split(':')[1]));
                        newestDateTime = newestDateTime.Add(TimeZoneInfo.Local.BaseUtcOffset - TimeZoneInfo.Local.GetUtcOffset(newestDateTime));

                        // The result looks like "2021-03-05T14:30:00.000+0100". The minutes of the
                        // offset are always "00".
                        var jiraDateTime = newestDateTime.ToString("s") + ".000" + timeZonePlus + "00";
                        fields.Add(rcfValue.customfieldId, jiraDateTime);

                    }
                    else if (type.Contains("customfieldtypes:userpicker"))
                    {
                        // A user picker value is sent as {"name": text}.
                        fields.Add(rcfValue.customfieldId, new { name = rcfValue.values[0] });
                    }
                    else if (type.Contains("customfieldtypes:multiselect"))
                    {
                        // The first value is used as is, and every later value has its first space
                        // removed by ReplaceFirst, so ["Red", " Blue"] is sent as "Red" and
                        // "Blue". Only one space is stripped, and an empty value list throws at
                        // index 0.
                        object[] multiArray = new object[rcfValue.values.Length];
                        multiArray[0] = new { value = rcfValue.values[0] };
                        for (int i = 1; i < rcfValue.values.Length; i++)
                        {
                            multiArray[i] = new { value = ReplaceFirst(rcfValue.values[i], " ", "") };
                        }
                        fields.Add(rcfValue.customfieldId, multiArray);
                    }                                        
                    else if (type.Contains("customfieldtypes:multiuserpicker"))
                    {
                        // Every value becomes a {"name": ...} object with nothing trimmed, and an
                        // empty list gives an empty array.
                        object[] multiArray = new object[rcfValue.values.Length];
                        for (int i = 0; i < rcfValue.values.Length; i++)
                        {
                            multiArray[i] = new { name = rcfValue.values[i] };
                        }
                        fields.Add(rcfValue.customfieldId, multiArray);
                    }
                    else if (type.Contains("customfieldtypes:multicheckboxes"))
                    {
                        // Checkbox values get the same treatment as multiselect: the first is used
                        // as is and each later one loses its first space.
                        object[] multiArray = new object[rcfValue.values.Length];
                        multiArray[0] = new { value = rcfValue.values[0] };
                        for (int i = 1; i < rcfValue.values.Length; i++)
                        {
                            multiArray[i] = new { value = ReplaceFirst(rcfValue.values[i], " ", "") };
                        }

                        fields.Add(rcfValue.customfieldId, multiArray);
                    }
                    else if (type.Contains("customfieldtypes:radiobuttons"))
                    {                        
                        fields.Add(rcfValue.customfieldId, new { value = rcfValue.values[0] });
                    }
                    else
                    {
                        // Any other type sends the first value as plain text.
                        fields.Add(rcfValue.customfieldId, rcfValue.values[0]);
                    }
                }
            }

            var body = new
            {
                fields = fields
            };

            // The body is {"fields": {...}}, serialized indented with null members dropped, and
            // the reply is read back as a RemoteIssue.
            RemoteIssue createdIssue = JsonConvert.DeserializeObject<RemoteIssue>(rest.MakePostRequest("/rest/api/2/issue", JsonConvert.SerializeObject(body, Formatting.Indented,new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore })));
            return createdIssue;
        }

        public void progressWorkflowAction(string issueKey, string actionId, RemoteFieldValue[] remoteFieldValues)
        {
            // Only the "assignee" and "resolution" entries are turned into fields, each as
            // {"name": value}; entries with any other id are ignored.
            Dictionary<string, Object> fields = new Dictionary<string, Object>();

            if (remoteFieldValues != null)
            {
                foreach (RemoteFieldValue rfValue in remoteFieldValues)
                {
                    var type = rest.MakeRequest(url + "getCFType" + "/" + rfValue.id);

                    if (rfValue.id.Equals("assignee"))
                    {
                        fields.Add("assignee", new { name = rfValue.values[0] });
                    }
                    else if (rfValue.id.Equals("resolution"))
                    {
                        fields.Add("resolution", new { name = rfValue.values[0] });
                    }
                }
            }
            
            // The body is assembled by hand around the serialized fields, for example
            // {"transition": {"id": "31"}, "fields":{"resolution":{"name":"Done"}}}. The action id
            // is placed between the quotes as given.
            rest.MakePostRequest("/rest/api/2/issue/"+issueKey+"/transitions","{\"transition\": {\"id\": \""+actionId+"\"}, \"fields\":"  + JsonConvert.SerializeObject(fields) + "}");
        }

        public RemoteIssue updateIssue(string issueKey, List<RemoteFieldValue> fieldValues)
        {

           RemoteIssue issue = JsonConvert.DeserializeObject<RemoteIssue>(rest.MakeRequest("/rest/api/2/issue/" + issueKey));

            // Each id may appear only once in fieldValues, because Dictionary.Add throws
            // ArgumentException on a repeated key.
            Dictionary<string, Object> fields = new Dictionary<string, Object>();
            // When a custom field named "Status" exists, its id is looked up so that values sent
            // for it can be skipped below. Otherwise the id stays empty and no entry is skipped.
            bool isStatusCustomField = InstanceManager.Instance.JiraConnector.IsCustomField("Status");
            string idOfCustomFieldNamedStatus = "";
            if (isStatusCustomField)
            {
                idOfCustomFieldNamedStatus = rest.MakeRequest(url + "getCustomFieldId/Status");
            }
            Logger.WriteLog(LogLevel.DEBUG, "UI, idocfns: " + idOfCustomFieldNamedStatus);
            foreach (RemoteFieldValue rfValue in fieldValues)
            {
                // One type request is made for each entry, before the check for a null id.
                var type = rest.MakeRequest(url + "getCFType" + "/" + rfValue.id);
                if (rfValue.id != null)
                {
                    // Entries whose first value is non-empty are converted here. Entries whose
                    // first value is empty go to the clearing branch further down, and entries
                    // with null or no values are left out.
                    if (rfValue.values != null && rfValue.values.Length >= 1 && rfValue.values[0] != "")
                    {
                        // A value for the Status custom field is only logged and never added to
                        // the update.
                        if (idOfCustomFieldNamedStatus != "" && rfValue.id.Equals(idOfCustomFieldNamedStatus))
                        {
                            Logger.WriteLog(LogLevel.INFO, "idOfCustomFieldNamedStatus=" + idOfCustomFieldNamedStatus + ", Field.id=" + rfValue.id);
                        }
                        else
                        {
                            // Built-in ids are tested before the custom types: issuetype is sent
                            // by id, assignee and reporter by name, and components, versions and
                            // fixVersions as an array with one {"id": ...} object per value.
                            if (rfValue.id.Equals("issuetype"))
                            {
                                fields.Add(rfValue.id, new { id = rfValue.values[0] });
                            }
                            else if (rfValue.id.Equals("assignee") || rfValue.id.Equals("reporter"))
                            {
                                fields.Add(rfValue.id, new { name = rfValue.values[0] });
                            }
                            else if (rfValue.id.Equals("components") || rfValue.id.Equals("versions") || rfValue.id.Equals("fixVersions"))
                            {
                                object[] multiArray = new object[rfValue.values.Length];
                                for (int i = 0; i < multiArray.Length; i++)
                                {
                                    multiArray[i] = new { id = rfValue.values[i] };
                                }
                                fields.Add(rfValue.id, multiArray);
                            }
                            else if (type.Contains("customfieldtypes:select"))
                            {
                                // From this branch on, the custom field conversions match
                                // createNewIssue's for the same type markers.
                                fields.Add(rfValue.id, new { value = rfValue.values[0] });
                            }
                            else if (type.Contains("customfieldtypes:float"))
                            {
                                var valToParse = rfValue.values[0];
                                double parseResult = Double.NaN;
                                try
                                {
                                    parseResult = Double.Parse(valToParse);
                                }
                                catch (Exception)
                                {
                                    parseResult = Double.NaN;
                                }
                                if (!Double.IsNaN(parseResult))
                                {
                                    fields.Add(rfValue.id, parseResult);
                                }
                            }
                            else if (type.Contains("customfieldtypes:datepicker"))
                            {
                                DateTime dateTime = DateTime.ParseExact(rfValue.values[0], "dd/MMM/yy",
                                                 CultureInfo.InvariantCulture);
                                fields.Add(rfValue.id, dateTime.ToString("yyyy-MM-dd"));
                            }
                            else if (type.Contains("customfieldtypes:datetime"))
                            {
                                // This uses the same conversion as createNewIssue. A value of
                                // "05/Mar/21 2:30 PM" at UTC+1 is sent as
                                // "2021-03-05T14:30:00.000+0100".
                                int time = TimeZoneInfo.Local.BaseUtcOffset.Hours;

                                string datePart = rfValue.values[0].Split(' ')[0];
                                string hrs = rfValue.values[0].Split(' ')[1];
                                DateTime singleDateTime = DateTime.Parse(hrs + " " + rfValue.values[0].Split(' ')[2]);
                                string formattedTimePart = singleDateTime.ToString("HH:mm");
                                string timeZonePlus = string.Format("{0}{1}", time >= 0 ? "+" : "", time.ToString("00"));

                                DateTime newDateTime = DateTime.ParseExact(datePart, "dd/MMM/yy",
                                                                 CultureInfo.InvariantCulture);
                                DateTime newerDateTime = newDateTime.AddHours(Int32.Parse(formattedTimePart.Split(':')[0]));
                                DateTime newestDateTime = newerDateTime.AddMinutes(Int32.Parse(formattedTimePart.Split(':')[1]));
                                newestDateTime = newestDateTime.Add(TimeZoneInfo.Local.BaseUtcOffset - TimeZoneInfo.Local.GetUtcOffset(newestDateTime));

                                var jiraDateTime = newestDateTime.ToString("s") + ".000" + timeZonePlus + "00";
                                fields.Add(rfValue.id, jiraDateTime);
                            }
                            else if (type.Contains("customfieldtypes:userpicker"))
                            {
                                fields.Add(rfValue.id, new { name = rfValue.values[0] });
                            }
                            else if (type.Contains("customfieldtypes:multiselect"))
                            {
                                object[] multiArray = new object[rfValue.values.Length];
                                multiArray[0] = new { value = rfValue.values[0] };
                                for (int i = 1; i < rfValue.values.Length; i++)
                                {
                                    multiArray[i] = new { value = ReplaceFirst(rfValue.values[i], " ", "") };
                                }
                                fields.Add(rfValue.id, multiArray);
                            }
                            else if (type.Contains("customfieldtypes:multiuserpicker"))
                            {
                                object[] multiArray = new object[rfValue.values.Length];
                                for (int i = 0; i < rfValue.values.Length; i++)
                                {
                                    multiArray[i] = new { name = rfValue.values[i] };
                                }
                                fields.Add(rfValue.id, multiArray);
                            }
                            else if (type.Contains("customfieldtypes:multicheckboxes"))
                            {
                                object[] multiArray = new object[rfValue.values.Length];
                                multiArray[0] = new { value = rfValue.values[0] };
                                for (int i = 1; i < rfValue.values.Length; i++)
                                {
                                    multiArray[i] = new { value = ReplaceFirst(rfValue.values[i], " ", "") };
                                }
                                fields.Add(rfValue.id, multiArray);
                            }
                            else if (type.Contains("customfieldtypes:radiobuttons"))
                            {
                                fields.Add(rfValue.id, new { value = rfValue.values[0] });
                            }
                            else if (rfValue.id.Equals("priority"))
                            {
                                // Priority is sent by name. This check comes after the custom
                                // types, so it applies only when the type reply matches none of
                                // them.
                                fields.Add("priority", new { name = rfValue.values[0] });
                            }
                            else
                            {
                                // Any other field sends its first value as plain text.
                                fields.Add(rfValue.id, rfValue.values[0]);
                            }
                        }


                    }
                    else if (rfValue.values != null && rfValue.values.Length > 0 && rfValue.values[0] == "")
                    {
                        // An empty first value clears the field: float, text area and text field
                        // custom fields and assignee are sent as JSON null, and any id containing
                        // "description" is set to empty text. Other fields with an empty value are
                        // left out and so stay unchanged.
                        if (type.Contains("customfieldtypes:float") || type.Contains("customfieldtypes:textarea") || type.Contains("customfieldtypes:textfield") || rfValue.id.Equals("assignee"))
                        {
                            fields.Add(rfValue.id, null);
                        }
                        else if (rfValue.id.Contains("description"))
                        {
                            fields.Add(rfValue.id, "");
                        }
                    }
                }
            }

            // Only the collected fields are sent with the PUT request. The issue is then fetched
            // again and returned without mapFields, so the caller sees the server's state after
            // the update.
            rest.MakePutRequest("/rest/api/2/issue/" + issueKey, "{\"fields\":" + JsonConvert.SerializeObject(fields) + "}");

            return JsonConvert.DeserializeObject<RemoteIssue>(rest.MakeRequest("/rest/api/2/issue/" + issueKey));
        }

        private string ReplaceFirst(string text, string search, string replace)
        {
            // Only the first match is replaced, so ReplaceFirst(" Blue Sky", " ", "") returns
            // "Blue Sky". IndexOf(string) compares using the current culture, and an empty search
            // string matches at position 0, which puts replace at the front.
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        public RemoteNamedObject[] getAvailableActions(string issueKey)
        {
            // The anonymous schema picks only the "transitions" array out of the reply, and each
            // transition is read as a RemoteNamedObject.
            var schema = new { transitions = new RemoteNamedObject[0] };
            var keyValue = JsonConvert.DeserializeAnonymousType(rest.MakeRequest("/rest/api/2/issue/" + issueKey + "/transitions"), schema);

            return keyValue.transitions;
        }

        public RemoteNamedObject[] getAvailableActionsForTransition(string issueKey)
        {
            var schema = new { transitions = new TransitionTarget[0] };

            var keyValue = JsonConvert.DeserializeAnonymousType(rest.MakeRequest("/rest/api/2/issue/" + issueKey + "/transitions"), schema);

            // Each result is the transition's target status object with its id replaced by the
            // transition id. The name is therefore the destination status, and the id is the value
            // that progressWorkflowAction sends as the transition id.
            RemoteNamedObject[] transitions = new RemoteNamedObject[keyValue.transitions.Length];
            for (int i = 0; i < transitions.Length; i++)
            {
                transitions[i] = keyValue.transitions[i].to;
                transitions[i].id = keyValue.transitions[i].id;
            }

            return transitions;
        }

        public RemoteField[] getFieldsForAction(string issueKey, string statusId)
        {

            // statusId is sent as the transitionId query parameter, and the expand parameter asks
            // for each transition's fields.
            string action = rest.MakeRequest("/rest/api/2/issue/" + issueKey + "/transitions?transitionId=" + statusId + "&expand=transitions.fields");

            var schema = new { transitions = new[] { new { fields = new Dictionary<string,RemoteField>() } } };

            var keyValue = JsonConvert.DeserializeAnonymousType(action, schema);

            if(keyValue.transitions.Length > 0)
            {
                // The field map is keyed by field id, and that key is copied into each
                // RemoteField's id so that the returned array keeps it.
                foreach (var key in keyValue.transitions[0].fields.Keys)
                {
                    keyValue.transitions[0].fields[key].id = key;
                }

                // Only the first transition in the reply is used, and an empty transitions array
                // gives an empty result.
                return keyValue.transitions[0].fields.Values.ToArray();
            }

            return new RemoteField[0];
        }

        public String[] getFieldsForIssueCreate(string projectKey)
        {
            DataForFieldsForIssueCreateMeta meta = JsonConvert.DeserializeObject<DataForFieldsForIssueCreateMeta>(rest.MakeRequest("/rest/api/2/issue/createmeta?projectKeys=" + projectKey + "&expand=projects.issuetypes.fields"));

            HashSet<string> fields = new HashSet<string>();
            // Only the first project of the reply is read. Field names from every issue type are
            // merged in a HashSet, so a name shared by several types appears once, and the order
            // of the array is not guaranteed.
            foreach (IssueTypeForCreateMeta it in meta.projects[0].issueTypes)
            {
                foreach (FieldForCreateMeta fm in it.fields.Values)
                {
                    fields.Add(fm.name);
                }
            }

            return fields.ToArray();
        }

        public bool doesProjectExists(String projectKey)
        {
            try
            {
                // Any exception thrown by the request returns false, so false means either that
                // the project is absent or that the request failed for some other reason.
                rest.MakeRequest("/rest/api/2/project/" + projectKey + "/");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
  }
}
