/*
 * Wraps a Jira instance's REST endpoints for the Excel add-in: reading create metadata, filters,
 * issues, users, boards, permissions and worklogs, and writing issue updates, transitions,
 * comments and sprint removals. Every request goes through the one JiraRestClientWrapper built in
 * the constructor, mostly via the RequestData and RequestDataWithPost helpers near the end.
 * License, configuration, issue creation and issue type conversion are delegated to injected
 * objects that receive that same wrapper. Issue searches first ask Jira for the total count, then
 * fetch pages of 100 in parallel and reassemble them in request order. GetReportersCount stores
 * the search token that GetReporters later uses on server instances, so the count call should come
 * first.
 */
using System;
using System.Net;
using System.Reflection;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ExcelConnector.Constants;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Metas;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Board;
using ExcelConnector.Models;
using ExcelConnector.Models.Permissions;
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Models.TemporaryClasses;
using ExcelConnector.Extensions;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using ExcelConnector.Services.Interfaces;
using Ninject;
using ExcelConnector.Utils;
using ExcelConnector.Models.Worklog;
using ExcelConnector.Services;
using ExcelConnector.Models.License;

namespace ExcelConnector.Api.REST
{
    /// <summary>
    /// Holds per-connection state: the REST wrapper, the injected collaborators and the reporter
    /// search token. Only the logger is static.
    /// </summary>
    class JiraRestConnector
    {
        /// <summary>
        /// The wrapper used for every request. It is also handed to jiraSolution and to the
        /// creation and conversion strategies, so they share this connection.
        /// </summary>
        private JiraRestClientWrapper jiraRestClientWrapper;
        private IJiraSolutionRest jiraSolution;
        private IssueCreationStrategyMap createIssueStrategyMap;
        private IIssueTypeConversionStrategy issueTypeConversionStrategy;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Query token for the server user search. It starts as "%" and is overwritten by
        /// GetReportersCount with whichever of "%" or "." matched more users.
        /// </summary>
        private string reporterSearchToken = "%";
        /// <summary>
        /// Builds the REST client from the base URL and Base64 credentials. The injected
        /// collaborators are stored as given.
        /// </summary>
        public JiraRestConnector(string url, string base64Credentials, IJiraSolutionRest jiraSolution,
            IssueCreationStrategyMap createIssueStrategyMap, IIssueTypeConversionStrategy issueTypeConversionStrategy)
        {
            RestClient restClient = new RestClient(url, base64Credentials);
            jiraRestClientWrapper = new JiraRestClientWrapper(restClient);
            this.jiraSolution = jiraSolution;
            this.createIssueStrategyMap = createIssueStrategyMap;
            this.issueTypeConversionStrategy = issueTypeConversionStrategy;
        }

        public Meta GetCreateMetaFromJira()
        {
            // Requests create metadata without the expand parameter that GetCreateMetaForProjects
            // sends, so per-issue-type field definitions are not asked for here.
            Meta meta = RequestData<Meta>("/rest/api/2/issue/createmeta", Meta.EMPTY);
            return meta;
        }

        public Meta GetCreateMetaForProjects(List<string> projectKeys)
        {
            Meta meta = new Meta();
            // An empty key list returns an empty Meta without sending any request.
            if (projectKeys.Count == 0) return meta;
            // Keys are sent in batches. The projects from every batch response are appended to one
            // Meta in batch order.
            var chunks = GroupProjectKeysIntoQueryParamChunks(projectKeys);

            foreach (string chunk in chunks)
            {
                Meta metaFromRequest = RequestData<Meta>("/rest/api/2/issue/createmeta?expand=projects.issuetypes.fields&projectKeys=" + chunk, Meta.EMPTY);
                meta.Projects.AddRange(metaFromRequest.Projects);
            }

            return meta;
        }

        private List<String> GroupProjectKeysIntoQueryParamChunks(List<String> projectKeys)
        {
            List<String> chunks = new List<string>();
            // Numbers each key and groups by index / 25, so 60 keys give groups of 25, 25 and 10,
            // keeping their original order.
            var listOfListOfString = projectKeys.Select((x, i) => new { Index = i, Value = x }).GroupBy(x => x.Index / 25).Select(x => x.Select(v => v.Value).ToList()).ToList();

            foreach (List<String> list in listOfListOfString)
            {
                // Each group becomes one comma-separated value for the projectKeys query
                // parameter, e.g. "A,B,C".
                chunks.Add(String.Join(",", list));

            }
            
            return chunks;
        }

        /// <summary>
        /// Get the license of the connector in Jira
        /// </summary>

        public EcLicense GetLicense()
        {
            // The license and add-on version calls are delegated to jiraSolution, which receives
            // the shared wrapper so it can make its own requests.
            return jiraSolution.GetLicense(jiraRestClientWrapper);
        }

        public string GetLicenseInfo()
        {
           return jiraSolution.GetLicenseInfo(jiraRestClientWrapper);
        }

        public string GetAddOnVersion()
        {
            return jiraSolution.GetAddOnVersion(jiraRestClientWrapper);
        }

        public string GetAddInVersion()
        {
            // The add-in version calls pass no wrapper, so this class sends no Jira request for
            // them.
            return jiraSolution.GetAddInVersion();            
        }

        public string GetAddInPrevVersion()
        {
            return jiraSolution.GetAddInPrevVersion();
        }

        public List<Issue> GetIssues(List<string> issueKeys, bool refreshAssignableUsersPerProject = false)
        {
            // An empty key list returns an empty list without querying Jira.
            if (!issueKeys.Any())
            {
                return new List<Issue>();
            }
            string jql = BuildJql(issueKeys);
            List<Issue> results;
            // The assignable-user and reporter metadata is refreshed only on cloud, and only when
            // the caller asks for it. Otherwise a plain search runs.
            if (ServerInfo.isCloudPlatform() && refreshAssignableUsersPerProject)
            {
                results = GetIssuesFromJqlAndUpdateAssignableUsersPerProject(jql);
            }
            else
            {
                results = GetIssuesFromJql(jql);
            }

            // Sort the results
            List<Issue> sortedList = new List<Issue>();

            // Reorders the search results to follow issueKeys. Each match is removed from results
            // so it cannot be taken twice. With keys [B, A, B] and results [A, B], the output is
            // [B, A], and the second B finds nothing.
            foreach (string issueKey in issueKeys)
            {
                for (int i = 0; i < results.Count; i++)
                {
                    if (results[i].Key.Equals(issueKey))
                    {
                        sortedList.Add(results[i]);
                        results.RemoveAt(i);
                        break;
                    }
                }
            }


            // Add any "removed" results
            if (results.Count > 0)
            {
                // Results whose key matched none of the requested keys are appended after the
                // ordered ones rather than dropped.
                foreach (Issue issue in results)
                {
                    sortedList.Add(issue);
                }
            }

            return sortedList;
        }

        private string BuildJql(List<string> issueKeys)
        {
            string jql = string.Empty;
            // Joins one "issuekey = KEY" clause per key with OR, each followed by a space. For
            // [A-1, A-2] this gives "issuekey = A-1 OR issuekey = A-2 ". Keys are inserted exactly
            // as given.
            for (int i = 0; i < issueKeys.Count; i++)
            {
                if (i == 0)
                    jql += "issuekey = " + issueKeys[i] + " ";
                else
                    jql += "OR issuekey = " + issueKeys[i] + " ";

            }

            return jql;
        }

        public List<Filter> GetUserFavouriteFilters()
        {
            // Returns the current user's favourite filters. An empty list is passed as the default
            // value.
            List<Filter> filter = RequestData<List<Filter>>("/rest/api/2/filter/favourite", new List<Filter>());
            return filter;
        }

        public FilterList GetAllFiltersSharedWithUser()
        {
            // Uses the gadget pickers endpoint, not the core filter API, to list filters shared
            // with the user.
            FilterList filters = RequestData<FilterList>("/rest/gadget/1.0/pickers/filters", new FilterList());
            return filters;
        }
        
        public List<Issue> GetIssuesFromJql(string jql)
        {
            // Flattens the issues of every page into one list in page order.
            List<IssueSearchResult> listOfListIssueSearchResults = GetIssueSearchResultsFromJql(jql);
            return listOfListIssueSearchResults.SelectMany(isr => isr.GetListofIssues()).ToList();
        }

        public List<Issue> GetIssuesFromJqlAndUpdateAssignableUsersPerProject(string jql)
        {
            // Keeps the raw TemporaryIssue objects of every page so the user field metadata can be
            // built from them before they are converted to issues.
            List<IssueSearchResult> listOfListOfISR = GetIssueSearchResultsFromJql(jql);
            List<TemporaryIssue> temporaryIssues = listOfListOfISR.SelectMany(listOfListISR => listOfListISR.Issues).ToList(); 
            // Both metadata services are resolved from the global Ninject kernel on each call
            // rather than injected into this class.
            IUserFieldMetaData userFieldMetaData = Ninjector.ninject.Get<IUserFieldMetaData>();
            IReporterFieldMetaData reporterFieldMetaData = Ninjector.ninject.Get<IReporterFieldMetaData>();
            // User metadata is built from the fetched issues first, then reporter data is created.
            // The issues are returned only after both steps.
            userFieldMetaData.CreateDataFromTemporaryIssues(temporaryIssues);
            reporterFieldMetaData.CreateReportersData();
            return listOfListOfISR.SelectMany(isr => isr.GetListofIssues()).ToList();
        }


        private List<IssueSearchResult> GetIssueSearchResultsFromJql(string jql)
        {
            int startAtOffset = 0;
            // The total from a maxResults=0 search decides how many pages to request.
            int issueCounter = GetCountOfIssuesInFilter(jql);
            List<Task> tasks = new List<Task>();
            Dictionary<int, List<IssueSearchResult>> indexedIssuesMap = new Dictionary<int, List<IssueSearchResult>>();
            int count = 0;
            // The do-while always sends at least one page request, even when the count is 0, so a
            // query with no matches still yields one result entry.
            do
            {
                // Copies the offset into a per-iteration local so each task's lambda sees its own
                // start value, not the offset after later increments.
                int currentStartAt = startAtOffset;
                List<IssueSearchResult> partOfIssues = new List<IssueSearchResult>();
                // Each page gets its own list, keyed by the loop index. Tasks may finish in any
                // order, and the index restores page order afterwards.
                indexedIssuesMap.Add(count, partOfIssues);
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    const string apiRequest = "/rest/api/2/search";
                    // The page size of 100 must match the 100 subtracted from issueCounter and
                    // added to startAtOffset below. Otherwise pages would overlap or leave gaps.
                    IssueSearchResult issueSearchResult = RequestDataWithPost(apiRequest, BuildJqlRequestData(jql, currentStartAt, 100), IssueSearchResult.EMPTY);
                    lock (partOfIssues)
                    {
                        partOfIssues.Add(issueSearchResult);
                    }
                }));
                count++;
                // Example: a count of 250 gives requests at startAt 0, 100 and 200. issueCounter
                // goes 250, 150, 50, -50, and then the loop stops.
                issueCounter -= 100;
                startAtOffset = startAtOffset + 100;
            } while (issueCounter > 0);
            // Blocks until every page request finishes. An exception in any task surfaces here
            // wrapped in an AggregateException.
            Task.WaitAll(tasks.ToArray());
            return ConcatenateIndexedIssuesMap(indexedIssuesMap);
        }

        private List<IssueSearchResult> ConcatenateIndexedIssuesMap(Dictionary<int, List<IssueSearchResult>> indexedIssuesMap)
        {
            // Sorting by the loop index restores request order, so issues come back in the order
            // Jira returned them across pages.
            return indexedIssuesMap.OrderBy(key => key.Key).SelectMany(kv => kv.Value).ToList();
        }

        private string BuildJqlRequestData(string jql, int startAt, int maxResults)
        {
            // Each page asks for editmeta, transitions and all fields, so the returned issues
            // carry what editing and transitioning them needs.
            var jqlRequestData = new
            {
                jql = jql,
                startAt = startAt,
                maxResults = maxResults,
                expand = new List<string> { "editmeta", "transitions" },
                fields = new List<string> { "*all" }
            };
            return JsonConvert.SerializeObject(jqlRequestData);
        }

        /// <summary>
        /// Splits the incoming issues into creates and updates and sends each group separately. A
        /// group left empty leaves its response property unset.
        /// </summary>
        public CreateUpdateIssueResponse CreateOrUpdate(IssueToSend[] issues)
        {
            // Create list of created issues for initial response
            CreateUpdateIssueResponse response = new CreateUpdateIssueResponse();

            // Create and Update metrics
            List<IssueToSend> create = new List<IssueToSend>();
            List<IssueToSend> update = new List<IssueToSend>();
            List<String> errorMessages = new List<String>();

            // Seperate update/create
            foreach (IssueToSend issue in issues)
            {
                // A key of "%" marks an issue not yet in Jira. Any other key is treated as an
                // existing issue to update.
                if (issue.key == "%")
                {
                    create.Add(issue);
                }
                else
                {
                    update.Add(issue);
                }
            }

            // Create Issues
            if (create.Any()) {
                // Creates are sent before updates.
                response.createdIssues = CreateIssues(create);
            }

            // Update Issues
            if (update.Any()) {
                // The error list starts empty here; UpdateIssues fills it and displays it.
                response.updatedIssues = UpdateIssues(update,errorMessages);
            }

            return response;
        }


        private ExcelConnector.Models.Configuration.Configuration GetExcelConnectorConfiguration()
        {
            return jiraSolution.GetExcelConnectorConfiguration(jiraRestClientWrapper);
        }

        private List<IssueToSend> CreateIssues(List<IssueToSend> createIssues) {
            // Fetches the connector configuration from Jira on every create call. The strategy map
            // picks an implementation from that configuration and the number of issues.
            ExcelConnector.Models.Configuration.Configuration configuration = GetExcelConnectorConfiguration();
            IIssueCreationStrategy issueCreationStrategy = createIssueStrategyMap.GetIssueCreationImplementation(configuration, createIssues.Count);
            return issueCreationStrategy.CreateIssues(createIssues, jiraRestClientWrapper);        
        }
        
        private List<IssueToSend> UpdateIssues(List<IssueToSend> updateIssues, List<String> errorMessages) {
            List<IssueToSend> updatedIssues = new List<IssueToSend>();
            // Sprint removals run first and strip the REMOVE_SPRINT entry from fields, so the PUT
            // body below no longer contains it.
            updateIssues = RemoveSprints(updateIssues);

            // Update each issue
            foreach (IssueToSend issue in updateIssues)
            {
                try
                {
                    // An update carrying both parent and issuetype goes through the conversion
                    // strategy before the PUT.
                    if (issue.fields.ContainsKey("parent") && issue.fields.ContainsKey("issuetype"))
                    {
                        issueTypeConversionStrategy.ConvertIssueType(jiraRestClientWrapper, issue);
                    }
                    // The whole IssueToSend is serialized as the PUT body. Only issues whose PUT
                    // returns without an exception are added to the result.
                    jiraRestClientWrapper.RestClient.MakePutRequest("/rest/api/2/issue/" + issue.key, JsonConvert.SerializeObject(issue));
                    updatedIssues.Add(issue);
                }
                catch (ApplicationException e)
                {
                    // An ApplicationException is recorded with the issue key, and the loop moves
                    // on to the next issue.
                    errorMessages.Add(string.Format("{0}: {1}\n", issue.key, e.Message));
                }
                catch (Exception e) when (e is WebException || e is Exceptions.ECExceptions.ECConnectionErrorException || e is NoResponseException)
                {
                    // A connection-type failure shows an error box and stops the loop, so the
                    // remaining issues are not sent. Issues already updated stay in the returned
                    // list.
                    System.Windows.Forms.MessageBox.Show(Translations.translate.JiraRestConnectorConnectionFailedTryAgain, Translations.translate.JiraRestConnectorConnectionFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            }

            // Once all issues are updated, if there were any errors report those
            if (errorMessages.Any())
            {
                // All recorded failures are appended after the translated heading and shown
                // together in one warning box.
                String updateFailedMessage = String.Format(Translations.translate.JiraRestConnectorProblemUpdating, "\n\n");
                errorMessages.ForEach(message => updateFailedMessage += message);
                System.Windows.Forms.MessageBox.Show(updateFailedMessage, Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return updatedIssues;
        }

        public List<IssueToSend> RemoveSprints(List<IssueToSend> issues)
        {
            // Modifies the passed issues in place and returns the same list.
            foreach (IssueToSend issue in issues)
            {
                if (issue.fields.ContainsKey("REMOVE_SPRINT"))
                {
                    // Each issue carrying REMOVE_SPRINT is first taken out of that sprint, and
                    // then the entry is removed from its fields.
                    RemoveIssueFromSprint(issue.key, issue.fields["REMOVE_SPRINT"].ToString());
                    issue.fields.Remove("REMOVE_SPRINT");
                }
            }

            return issues;
        }

        /// <summary>
        /// Remove an issue from the sprint in Jira
        /// </summary>
        /// <param name="issueKey">The issue key</param>
        /// <param name="fieldId">The designated sprint field to remove</param>
        public void RemoveIssueFromSprint(string issueKey, string fieldId)
        {
            List<string> issues = new List<string> { issueKey };
            // The sprint id is fieldId with its first 12 characters dropped, so the value must be
            // at least 12 characters long or Substring throws. The issue is moved to the backlog.
            var sprintRemoval = new
            {
                issues = issues,
                sprintId = fieldId.Substring(12),
                addToBacklog = true
            };

            try
            {
                // Do the deletion
                jiraRestClientWrapper.RestClient.MakePutRequest("/rest/greenhopper/1.0/sprint/rank", JsonConvert.SerializeObject(sprintRemoval));
            }
            catch (ApplicationException e)
            {
                // A failure is shown as a warning and not rethrown, so RemoveSprints and the
                // following update continue.
                System.Windows.Forms.MessageBox.Show(e.Message, Translations.translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }


        public void DeleteIssueFromJira(string issueKey)
        {
            // deleteSubtasks=true deletes the issue together with its subtasks in one request.
            jiraRestClientWrapper.RestClient.MakeDeleteRequest("/rest/api/2/issue/" + issueKey + "?deleteSubtasks=true", string.Empty);
        }
        
        public IssueWorklogs GetWorkLog(string issueKey)
        {
            return RequestData<IssueWorklogs>("/rest/api/2/issue/" + issueKey + "/worklog", IssueWorklogs.EMPTY);
        }


        public string AddWorkLog(string issueKey, string data, string adjustEstimateTime, WorkLog type)
        {
            string path = "/rest/api/2/issue/" + issueKey + "/worklog";

            // The WorkLog value picks the adjustEstimate query. AUTO sends none, LEAVE keeps the
            // estimate, MANUAL reduces it by adjustEstimateTime, and NEW replaces it with
            // adjustEstimateTime. The time is appended to the URL as given.
            switch (type)
            {
                case WorkLog.AUTO:
                    return jiraRestClientWrapper.RestClient.MakePostRequest(path, data);
                case WorkLog.LEAVE:
                    return jiraRestClientWrapper.RestClient.MakePostRequest(path + "?adjustEstimate=leave", data);
                case WorkLog.MANUAL:
                    return jiraRestClientWrapper.RestClient.MakePostRequest(path + "?adjustEstimate=manual&reduceBy=" + adjustEstimateTime, data);
                case WorkLog.NEW:
                    return jiraRestClientWrapper.RestClient.MakePostRequest(path + "?adjustEstimate=new&newEstimate=" + adjustEstimateTime, data);
                default:
                    // Any other WorkLog value sends no request and returns null.
                    return null;
            }
        }
        
        public UserField GetUserFromProject(string project, string username)
        {
            // The trimmed username is used both in the query and in the exact-match check below.
            username = username.Trim();
            List<UserField> users = RequestData("/rest/api/2/user/assignable/search?project=" + project + "&username=" + username, new List<UserField>());

            if (users.Count == 0)
            {
                log.Debug("Cannot find assignable user with username=" + username + " for project with key=" + project);
                return null;
            }
            else if (users.Count == 1)  //no possibility for exact match if only one user found for given project and username
                return users.ElementAt(0);

            // With several hits, the first one whose DisplayName equals the username wins. For
            // "ann" with hits "Anna" and "ann", the second is returned.
            foreach (UserField user in users)
            {
                if (user.DisplayName.Equals(username))  //look for exact match given username
                    return user;
            }
            log.Warn("Found " + users.Count + " users with username=" + username + " for project with key=" + project + ", using the first element");
            // Without an exact match, the first hit is returned and a warning is logged.
            return users.ElementAt(0);
        }

        public Dictionary<string, MetaField> GetFields()
        {
            MetaField[] metaFields = RequestData("/rest/api/2/field", new MetaField[]{});

            Dictionary<string, MetaField> metaFieldsDictionary = new Dictionary<string, MetaField>();
            foreach(MetaField metaField in metaFields)
            {
                // Keys the fields by Id. Dictionary.Add throws if the response contains the same
                // Id twice.
                metaFieldsDictionary.Add(metaField.Id, metaField);
            }

            return metaFieldsDictionary;
        }

        public Transition GetTransition(string issueKey, string transitionName)
        {
            TemporaryTransition transitions = RequestData("/rest/api/2/issue/" + issueKey + "/transitions?expand=transitions.fields", TemporaryTransition.EMPTY);
            // Names are compared with ==, which is case-sensitive.
            foreach (Transition transition in transitions.Transitions)
            {
                if (transition.Name == transitionName)
                {
                    return transition;
                }
            }
            // When no transition has that name, a new empty Transition is returned instead of
            // null.
            return new Transition();
        }

        public void DoTransition(string issueKey, string transitionId, Dictionary<string, object> fields)
        {
            // With null fields, the body carries only the transition id. Otherwise the fields map
            // is serialized beside it.
            if (fields == null)
            {
                var transitionWithoutField = new
                {
                    transition = new
                    {
                        id = transitionId
                    }
                };
                jiraRestClientWrapper.RestClient.MakePostRequest("/rest/api/2/issue/" + issueKey + "/transitions", JsonConvert.SerializeObject(transitionWithoutField));
            }
            else
            {
                var transitionWithFields = new
                {
                    transition = new
                    {
                        id = transitionId
                    },
                    fields = fields
                };
                jiraRestClientWrapper.RestClient.MakePostRequest("/rest/api/2/issue/" + issueKey + "/transitions", JsonConvert.SerializeObject(transitionWithFields));
            }
        }

        public bool TestCredentials(int timeoutForLogin)
        {
            // Requests the current-user endpoint, whose response shows whether the credentials are
            // accepted.
            HttpWebResponse response = jiraRestClientWrapper.RestClient.MakeGetRequestAsync("/rest/api/2/myself", timeoutForLogin, true);
            if (response == null)
            {
                log.Error("Test connection returned null response!");
                return false;
            }
            // Success means the body contains a "self" property. If reading the body fails,
            // GetResponseAsString returns an empty string and this yields false.
            return GetResponseAsString(response).Contains("\"self\"");
        }

        public bool TestConnection(int timeoutForLogin)
        {
            HttpWebResponse response = jiraRestClientWrapper.RestClient.MakeGetRequestAsync("/rest/api/2/serverInfo", timeoutForLogin, false);
            if (response == null)
            {
                log.Error("Test connection returned null response!");
                return false;
            }

            // Will return ok if found server
            using (response)
            {
                // The using block disposes the response. Only status 200 counts as a reachable
                // server.
                return response.StatusCode == HttpStatusCode.OK;
            }
        }

        public string GetLoggedInUserFullName()
        {
            // Each of these name getters makes its own request to /myself.
            return GetLoggedInUser().DisplayName;
        }

        public string GetLoggedInUserName()
        {
            return GetLoggedInUser().Name;
        }

        public User GetLoggedInUser()
        {
            return RequestData<User>("/rest/api/2/myself", User.EMPTY_USER);
        }

        public List<String> GetAssignableUsers(String projectKey)
        {
            List<String> allAssignableLoginNames = new List<String>();
            bool tryAnotherLoop = true;
            int startIndex = 0;
            while (tryAnotherLoop)
            {
                List<String> assignableLoginNames = new List<String>();
                foreach (UserField user in RequestData("/rest/api/2/user/assignable/search?project=" + projectKey.ToUpper() + "&maxResults=1000&startAt=" + startIndex, new List<UserField>()))
                {
                    // Only display names are collected, despite the list's name.
                    assignableLoginNames.Add(user.DisplayName);
                }

                // Pages of 1000 are fetched while a full page comes back. 2500 users take requests
                // at 0, 1000 and 2000, and exactly 1000 users cost one extra request that returns
                // none.
                if (assignableLoginNames.Count == 1000)
                {
                    startIndex += 1000;
                }
                else
                {
                    tryAnotherLoop = false;
                }

                allAssignableLoginNames.AddRange(assignableLoginNames);
            }
            return allAssignableLoginNames;
        }


        public List<UserField> GetAssignableUsersFields(String projectKey)
        {
            List<UserField> allAssignableUserFields = new List<UserField>();
            bool tryAnotherLoop = true;
            int startIndex = 0;
            try
            {
                while (tryAnotherLoop)
                {
                    List<UserField> assignableInformation = new List<UserField>();
                    foreach (UserField user in RequestData("/rest/api/2/user/assignable/search?project=" + projectKey.ToUpper() + "&maxResults=1000&startAt=" + startIndex, new List<UserField>()))
                    {
                        assignableInformation.Add(user);
                    }

                    // Same full-page paging as GetAssignableUsers, but the whole UserField objects
                    // are kept.
                    if (assignableInformation.Count == 1000)
                    {
                        startIndex += 1000;
                    }
                    else
                    {
                        tryAnotherLoop = false;
                    }

                    allAssignableUserFields.AddRange(assignableInformation);
                }
            }
            catch (ErrorResponseException e)
            {
                // A 401 ends the paging and returns whatever was collected before it. Any other
                // error response is rethrown.
                if (e.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    log.Warn("User cannot view assignees, skipping Unauthorized response.");
                    return allAssignableUserFields;
                }
                else
                {
                    throw e;
                }
            }
            return allAssignableUserFields;
        }

        public int GetReportersCount()
        {
            // Queries the user picker with each token and maxResults=1, reading only Total.
            int countOfReportersAsPercent = RequestData("/rest/api/2/user/picker?query=%&maxResults=1", UserSearchResult.EMPTY).Total;
            int countOfReportersAsDot = RequestData("/rest/api/2/user/picker?query=.&maxResults=1", UserSearchResult.EMPTY).Total;

            // The token with the larger total is kept for GetReporters; ties go to ".". For
            // example, 40 for "%" and 55 for "." stores "." and returns 55.
            if (countOfReportersAsPercent > countOfReportersAsDot)
            {
                this.reporterSearchToken = "%";
                return countOfReportersAsPercent;
            }
            else
            {
                this.reporterSearchToken = ".";
                return countOfReportersAsDot;
            }
        }

        public List<UserField> GetReporters()
        {
            List<UserField> allReporters = new List<UserField>();
            bool tryAnotherLoop = true;
            int startIndex = 0;

            // The endpoint is read once before paging. On server it embeds the token set by the
            // last GetReportersCount call, or "%" if that was never called.
            var usersSearchEndpoint = GetAllUsersEndpoint();
            string paginatedQuery = "maxResults=1000&startAt=";

            while (tryAnotherLoop)
            {
                List<UserField> reporters = new List<UserField>();
                foreach (UserField user in RequestData($"{usersSearchEndpoint}{paginatedQuery}{startIndex}", new List<UserField>()))
                {
                    reporters.Add(user);
                }

                // Same full-page rule as the assignable-user loops: paging continues while 1000
                // users come back.
                if (reporters.Count == 1000)
                {
                    startIndex += 1000;
                }
                else
                {
                    tryAnotherLoop = false;
                }

                allReporters.AddRange(reporters);
            }
            return allReporters;
        }

        private string GetAllUsersEndpoint()
        {
            bool isCloudInstance = ServerInfo.isCloudPlatform();
            // Cloud uses the v3 users search without a query token, while server uses the v2 user
            // search with the stored token. Both results end in "?" or "&", so the paging
            // parameters can be appended directly.
            return isCloudInstance ? "/rest/api/3/users/search?" : "/rest/api/2/user/search?username=" + this.reporterSearchToken + "&";
        }

        private string GetResponseAsString(HttpWebResponse response)
        {
            // Returns an empty string when the stream is null or reading throws. The exception is
            // logged, not rethrown.
            string toRet = string.Empty;

            try
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            toRet = reader.ReadToEnd();
                        }
                    }
                    else
                    {
                        log.Debug("Got null stream from Response: " + response.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                log.Warn("Caught exception when converting REST response to string = " + e.Message);
                log.DebugStackTrace(e);
            }

            return toRet;
        }

        public List<Project> GetJiraProjects()
        {
            try
            {
                // Any failure, including a deserialization error, is logged and turns into an
                // empty project list.
                return JsonConvert.DeserializeObject<List<Project>>(jiraRestClientWrapper.RestClient.MakeRequest("/rest/api/2/project", 180000, true));
            }
            catch (Exception e)
            {
                log.Warn("Cannot get project list, reason: " + e.Message);
                log.DebugStackTrace(e);
                return new List<Project>();
            }
        }

        //Executes jql request to SEARCH endpoint with maxResults=0 (to return only totalIssues count) and returns as total count
        public int GetCountOfIssuesInFilter(string jql)
        {
            // Null or empty JQL returns 0 without sending a request.
            if (String.IsNullOrEmpty(jql))
            {
                log.Debug("Passed empty JQL - cannot get issue count");
                return 0;
            }
            var jsonData = new
            {
                jql = jql,
                maxResults = 0
            };
            string request = JsonConvert.SerializeObject(jsonData);
            IssueSearchResult issueSearchResult = RequestDataWithPost("/rest/api/2/search", request, IssueSearchResult.EMPTY);

            return issueSearchResult.Total;
        }

        public string GetEpicName(string epicKey, string epicNameFieldKey)
        {
            //perform jql request to /rest/api/2/search and parse received json's
            string jql = "issueKey = " + epicKey;
            // Requests only the epic name field and at most one issue.
            List<string> fields = new List<string>
            {
                epicNameFieldKey
            };
            var jqlRequestData = new
            {
                jql = jql,
                maxResults = 1,
                fields = fields
            };
            string jsonRequestData = JsonConvert.SerializeObject(jqlRequestData);
            IssueSearchResult issueSearchResult = RequestDataWithPost("/rest/api/2/search", jsonRequestData, IssueSearchResult.EMPTY);

            //return parsed result from json
            List<Issue> issues = issueSearchResult.GetListofIssues();
            // The key must match an issue, because an empty result makes issues[0] throw. Returns
            // the field's ViewableContent.
            return issues[0].Fields[epicNameFieldKey].ViewableContent;
        }


        public string GetEpicKey(string epicName, string epicNameFieldKey, string project)
        {
            // An empty epic name returns "" without sending a request.
            if (epicName.Equals("")) return "";
            //perform jql request to /rest/api/2/search and parse received json's
            string jql = "project = '" + EscapeJqlString(project) + "' AND cf[" + epicNameFieldKey.Substring(epicNameFieldKey.IndexOf("_") + 1) + "] = '" + EscapeJqlString(epicName) + "'";
            // The JQL uses cf[id], where id is the text after the first underscore of the field
            // key, so "customfield_10011" becomes cf[10011]. A key without an underscore is used
            // whole. Project and epic name are escaped and single-quoted.
            List<string> fields = new List<string>
            {
                epicNameFieldKey
            };
            var jqlRequestData = new
            {
                jql = jql,
                maxResults = 1,
                fields = fields
            };
            string jsonRequestData = JsonConvert.SerializeObject(jqlRequestData);
            IssueSearchResult issueSearchResult = RequestDataWithPost("/rest/api/2/search", jsonRequestData, IssueSearchResult.EMPTY); 

            //return parsed result from json
            if (issueSearchResult.Issues.Count == 0) return "";
            // Returns "" when nothing matches, otherwise the key of the first match.
            return issueSearchResult.Issues[0].Key;
        }

        private static string EscapeJqlString(string value)
        {
            // Backslashes are doubled before quotes are escaped. In the reverse order, the
            // backslash added for each quote would be doubled too. "O'Brien" becomes "O\'Brien",
            // and null is returned unchanged.
            return value == null ? value : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        public T RequestData<T>(string requestPath, T defaultValue)
        {
            // Sends a GET with an empty body. The default value and deserialization are handled by
            // the wrapper.
            return jiraRestClientWrapper.RequestAndDeserialize(requestPath, defaultValue, HttpVerb.GET, "");
        }

        private T RequestDataWithPost<T>(string requestPath, string requestBody, T defaultValue)
        {
            // Same as RequestData but POSTs the given JSON body. The search calls in this class go
            // through it.
            return jiraRestClientWrapper.RequestAndDeserialize(requestPath, defaultValue, HttpVerb.POST,requestBody);
        }

        public List<Comment> GetComments(string issueKey)
        {
            // Unwraps the Comments list from the comment endpoint's container object.
            return RequestData("/rest/api/2/issue/" + issueKey + "/comment", TemporaryComment.EMPTY).Comments;
        }

        public Comment AddComment(string issueKey, string commentBody)
        // Doubles each line break for Jira Cloud REST API compatibility
        {
            var request = new { body = ServerInfo.isCloudPlatform() ? commentBody.Replace("\n","\n\n") : commentBody };
            // Deserializes and returns the comment that the POST response describes.
            return JsonConvert.DeserializeObject<Comment>(jiraRestClientWrapper.RestClient.MakePostRequest("/rest/api/2/issue/" + issueKey + "/comment", JsonConvert.SerializeObject(request)));
        }

        #region All Boards
        /// <summary>
        /// Get all of the boards
        /// </summary>
        public List<Board> GetAllBoards()
        {
            // Returns the Values list of the board response.
            return RequestData<Boards>("/rest/agile/1.0/board", Boards.EMPTY).Values;
        }

        /// <summary>
        /// Get projects associated with this board
        /// </summary>
        public List<FieldWithName> GetProjectsForBoard(string boardId)
        {
            try
            {
                // Any exception becomes an empty list, so a failed request looks the same as a
                // board with no projects.
                return RequestData<ProjectsForBoard>("/rest/agile/1.0/board/" + boardId + "/project", ProjectsForBoard.EMPTY).Values;
            }
            catch (Exception)
            {
                return new List<FieldWithName>();
            }
        }

        /// <summary>
        /// Returns the sprints associated with the board
        /// </summary>
        /// <param name="boardId">The board ID</param>
        public List<BoardSprint> GetSprintsForBoard(string boardId)
        {
            try
            {
                // Same for sprints: any failure yields an empty list.
                return RequestData<SprintList>("/rest/agile/1.0/board/" + boardId + "/sprint", SprintList.EMPTY).Values;
            }
            catch (Exception)
            {
                return new List<BoardSprint>();
            }
        }
        #endregion

        /// <summary>
        /// Returns the user's permission information
        /// </summary>
        public UserPermissions GetIssuePermissions(string issueKey)
        {
            // List the permissions required
            string permissionsToDownload = SheetPermissions.GetAllSheetPermissionsAsQueryParam();

            // Piece together the request
            string requestStr = "/rest/api/2/mypermissions" +
                                "?permissions=" + permissionsToDownload +
                                "&issueKey=" + issueKey;
            try
            {
                // Requests every sheet permission for one issue. An ApplicationException yields an
                // empty UserPermissions, with details logged only when debug mode is on. Other
                // exceptions propagate.
                string response = jiraRestClientWrapper.RestClient.MakeRequest(requestStr, 180000, true);
                UserPermissions perms = JsonConvert.DeserializeObject<UserPermissions>(response);
                return perms;
            }
            catch (ApplicationException e)
            {
                if (new DebugController().IsOn())
                {
                    log.Debug("Problem occured while downloading issue permissions." + e.Message);
                    log.Debug(e.StackTrace);
                }
                return new UserPermissions();
            }

        }

        /// <summary>
        /// Returns the user's permission information
        /// </summary>
        public UserPermissions GetProjectPermissions(string projectKey)
        {
            // List the permissions required
            string permissionsToDownload = SheetPermissions.GetAllSheetPermissionsAsQueryParam();

            // Piece together the request
            string requestStr = "/rest/api/2/mypermissions" +
                                "?permissions=" + permissionsToDownload +
                                "&projectKey=" + projectKey;
            try
            {
                // Same as the issue permissions request, but scoped by project key.
                string response = jiraRestClientWrapper.RestClient.MakeRequest(requestStr, 180000, true);
                UserPermissions perms = JsonConvert.DeserializeObject<UserPermissions>(response);
                return perms;
            }
            catch (ApplicationException e)
            {
                if (new DebugController().IsOn())
                {
                    log.Debug("Problem occured while downloading project permissions." + e.Message);
                    log.Debug(e.StackTrace);
                }
                return new UserPermissions();
            }

        }

        public UserInformation GetLoggedInUserInformation()
        {
            // Same /myself endpoint as GetLoggedInUser, deserialized into UserInformation with its
            // own default.
            return RequestData("/rest/api/2/myself", UserInformation.DEFAULT);
        }

        public List<Issue> GetUnrecognizedIssues(List<string> unrecognizedIssues, bool refreshAssignableUsersPerProject = false)
        {
            // Uses a single "issuekey in (...)" clause instead of the OR chain that BuildJql
            // builds.
            string jql = "issuekey in (" + string.Join(",", unrecognizedIssues) + ")";
            // An empty list returns an empty result without sending a request.
            if (unrecognizedIssues.Count != 0)
            {
                try
                {
                    // Same cloud-only metadata refresh choice as GetIssues.
                    if (ServerInfo.isCloudPlatform() && refreshAssignableUsersPerProject)
                    {
                        return GetIssuesFromJqlAndUpdateAssignableUsersPerProject(jql);
                    }
                    else
                    {
                        return GetIssuesFromJql(jql);
                    }
                }
                catch (Exception e)
                {
                    // Any failure is logged and an empty list is returned, so the caller gets no
                    // issues rather than an exception.
                    log.Error("Unrecognized Issues error: " + e.Message);
                    log.ErrorStackTrace(e);
                    return new List<Issue>();
                }
            }
            else return new List<Issue>();
        }
    }
}
