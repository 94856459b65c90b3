/*
 * Wraps a JiraRestConnector behind IApiFacade so the rest of the add-in talks to Jira through one
 * object. Login is the entry point and must run first: it encodes the credentials, reads
 * serverInfo, records it in ServerInfo.CURRENT and builds the connector for that deployment type.
 * It then runs the connection, credential, licence and version checks, showing a top-most dialog
 * for most failures. Nearly every public method after that passes straight to the connector. A few
 * choose a cloud-specific call or turn failure into an empty result.
 */
using System;
using System.Collections.Generic;
using Ninject;
using ExcelConnector.Api.REST;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Api.REST.Models;
using System.Linq;
using ExcelConnector.Constants;
using log4net;
using ExcelConnector.Models;
using ExcelConnector.Models.Metas;
using ExcelConnector.Utils;
using ExcelConnector.Extensions;
using ExcelConnector.Translations;
using System.Reflection;
using System.Net;
using System.Windows.Forms;


namespace ExcelConnector.Api
{
    public class ApiFacade : IApiFacade 
    {
        /// <summary>
        /// Null until Login succeeds in building it, so any delegating method called before Login
        /// throws a NullReferenceException.
        /// </summary>
        private JiraRestConnector api;
        /// <summary>
        /// Only read and written through LoginState; Login itself does not change it.
        /// </summary>
        private bool loginState = false;
        private readonly IApiFacadeStrategiesFactory apiFacadeStrategiesFactory;
        private readonly IVersionCompatibilityChecker versionCompatibilityChecker;
        /// <summary>
        /// Set by Login from the user name and password and kept for callers that need to make
        /// authenticated requests of their own.
        /// </summary>
        private string base64Credentials;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [Inject]
        public ApiFacade(IApiFacadeStrategiesFactory  apiFacadeStrategiesFactory, IVersionCompatibilityChecker versionCompatibilityChecker)
        {
            this.apiFacadeStrategiesFactory = apiFacadeStrategiesFactory;
            this.versionCompatibilityChecker = versionCompatibilityChecker;
        }

        public string Base64Credentials { get => base64Credentials; }
        public bool LoginState { get => loginState; set => loginState = value; }

        /// <summary>
        /// This method gets fullName of currently Logged In user.
        /// </summary>
        /// <returns>Returns fullName of currently Logged In user</returns>
        public string GetLoggedInUserFullName()
        {
            return api.GetLoggedInUserFullName();
        }

        /// <summary>
        /// This method gets username of currently Logged In user.
        /// </summary>
        /// <returns>Returns username of currently Logged In user</returns>
        public string GetLoggedInUserName()
        {
            return api.GetLoggedInUserName();
        }

        public User GetLoggedInUser()
        {
            return api.GetLoggedInUser();
        }

        /// <summary>
        /// This method retrieves JIRA projects from JIRA API.
        /// </summary>
        /// <returns>Returns the list of the projects.</returns>
        public List<Project> GetJiraProjects()
        {
            return api.GetJiraProjects();
        }

        private bool TestConnection(int timeoutForLogin)
        {
           return api.TestConnection(timeoutForLogin);
        }

        private bool TestCredentials(int timeoutForLogin)
        {
            return api.TestCredentials( timeoutForLogin);
        }

        /// <summary>
        /// Reads the add-in's current and previous versions and the server add-on version, and lets
        /// the injected checker decide. Failure is logged and shown in a dialog rather than thrown,
        /// so Login only sees false.
        /// </summary>
        private bool IsVersionCompatible()
        {
            string addInVersion = api.GetAddInVersion();
            string previousAddInVersion = api.GetAddInPrevVersion();
            string addOnVersion = api.GetAddOnVersion();

            bool isCompatible = versionCompatibilityChecker.IsAddInCompatibleWithAddOn(addInVersion, previousAddInVersion, addOnVersion);
            if (!isCompatible)
            {
                // Cloud uses a message without version numbers. Server fills in the add-in and
                // add-on versions so the user sees which pair clashed.
                string errorMessage = ServerInfo.isCloudPlatform() ? string.Format(translate.JiraFacadeCloudIncopatibileVersions, "\n", "\n")
                    : string.Format(translate.JiraFascadeIncopatibileVersions, addInVersion, addOnVersion, "\n");
                log.Error(errorMessage);

                MessageBox.Show(new Form() { TopMost = true }, errorMessage, translate.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method for loggign in to Jira
        /// </summary>
        /// <param name="url">JIRA instance URL</param>
        /// <param name="username">JIRA instance username</param>
        /// <param name="password">JIRA instance password</param>
        /// <returns>Returns if login was succesfull or not</returns>
        public bool Login(string url, string username, string password)
        {
            // The encoded credentials are needed before any request, because the serverInfo call
            // below already goes through a RestClient built with them.
            base64Credentials = JiraCredentialEncoder.GetEncodedCredentials(username, password);
            RestClient rc = new RestClient(url, base64Credentials);
            // If the request cannot produce a ServerInfo, ServerInfo.UNKNOWN is passed as the
            // value to fall back on.
            ServerInfo serverInfoFromJira = new JiraRestClientWrapper(rc).RequestAndDeserialize<ServerInfo>("/rest/api/2/serverInfo", ServerInfo.UNKNOWN);
            // Stored globally before the connector is built, because isCloudPlatform checks
            // elsewhere (user fields, JQL search) read this shared value.
            ServerInfo.CURRENT = serverInfoFromJira;
            // A missing deployment type is treated as "Server", so the solution map always
            // receives a key.
            string serverType = serverInfoFromJira.DeploymentType ?? "Server";
            IJiraSolutionRest jiraSolution = apiFacadeStrategiesFactory.GetJiraSolutionMap().GetJiraSolutionImplementation(serverType);
            /*
            * Username and password is stored in this instance of API to use it every request we send
            * Url should not end with "/"
            */
            api = new JiraRestConnector(url, base64Credentials, jiraSolution, apiFacadeStrategiesFactory.GetIssueCreationStrategyMap(), apiFacadeStrategiesFactory.GetIssueTypeConversionStrategy());

            // The && chain short-circuits, so the checks run in order and stop at the first
            // failure. For example, with a bad password the licence and version are never
            // requested, and the user sees one dialog, not four. Both network checks get the same
            // 15000 timeout.
            return CheckConnection(15000) && TestLoginData(15000)
                && TestLicence() && TestVersion();
        }

        private bool CheckConnection(int timeoutForLogin)
        {
            try
            {
                // A false result is turned into a plain Exception so it falls into the general
                // catch below and shows the same warning as an unexpected error.
                if (!TestConnection(timeoutForLogin))
                    throw new Exception();

                return true;
            }
            catch (WebException connectionException)
            {

                // Transport failures are only logged here, with no dialog, and Login returns
                // false.
                log.Error("Connection failed. " + connectionException.Message);
                log.ErrorStackTrace(connectionException);
                return false;
            }
            catch (Exception)
            {
                // Reached both by the exception thrown above and by any non-web error while
                // testing the connection.
                string messageFormat = string.Format(translate.JiraFascadeConnectionProblem,"\n","\n");
                log.Error(messageFormat);
                DialogResult result = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, messageFormat,
                   translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // Connection with API could not be established.
                return false;
            }
        }

        private bool TestLoginData(int timeoutForLogin)
        {
            try
            {
                // A false credential test shows the JiraFascadeCAPTCHARequired text as a login
                // failure. Exceptions instead lead to the incorrect-credentials warning below.
                if (!TestCredentials(timeoutForLogin))
                {
                    string message = string.Format(translate.JiraFascadeCAPTCHARequired, "\n\n");
                    DialogResult result = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true },
                        message, translate.JiraFascadeLoginFailure, MessageBoxButtons.OK, MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return false;
                }

                return true;
            }
            catch (WebException connectionException)
            {
                log.Error("Connection failed. " + connectionException.Message);
                log.ErrorStackTrace(connectionException);
                // Connection with API could not be established.
                return false;
            }
            catch (Exception)
            {
                // Testing connection with JIRA Rest API failed.
                // Unknown exceptions
                log.Error("Connection failed because of incorrect credentials.");
                // Any non-web exception during the credential test is reported to the user as
                // incorrect credentials.
                string message = translate.JiraFascadeIncorrectCredentials;
                DialogResult result = System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, message, 
                    translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        private bool TestLicence()
        {
            try
            {
                ExcelConnector.Models.License.EcLicense ecLicense = api.GetLicense();

                // State decides the outcome. When it is false, the licence's own Message is shown,
                // so the text comes from the server.
                if (ecLicense.State)
                {
                    return true;
                }
                MessageBox.Show(new Form() { TopMost = true },  ecLicense.Message, translate.JiraFascadeLicenseError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (WebException connectionException)
            {
                log.Error("Connection failed. " + connectionException.Message);
                log.ErrorStackTrace(connectionException);
                return false;
            }
            catch (Exception)
            {
                // A non-web failure while reading the licence is reported as the missing-plugin
                // message.
                string message = translate.JiraFascadeMissingPluginMessage;
                log.Error(message);
                MessageBox.Show(new Form() { TopMost = true },
                    message, translate.JiraFascadeMissingPlugin, MessageBoxButtons.OK, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        private bool TestVersion()
        {
            try
            {
                // Only WebException is caught here. Any other exception from the version reads
                // propagates out of Login.
                return IsVersionCompatible();
            }
            catch (WebException connectionException)
            {
                log.Error("Connection failed. " + connectionException.Message);
                log.ErrorStackTrace(connectionException);
                return false;
            }

        }

        public List<Filter> GetUserFavouriteFilters()
        {

            return api.GetUserFavouriteFilters();


        }

        public FilterList GetAllFiltersSharedWithUser()
        {
            return api.GetAllFiltersSharedWithUser();
        }



        public List<Models.Issues.Issue> GetIssuesFromJql(string jql)
        {
            // On cloud, the search also refreshes assignable users per project. On server, the
            // plain JQL search is used.
            return ServerInfo.isCloudPlatform() ? api.GetIssuesFromJqlAndUpdateAssignableUsersPerProject(jql) : api.GetIssuesFromJql(jql);
        }

        public List<Models.Issues.Issue> GetIssueSearchResultsFromJqlAndUpdate(string jql)
        {
            return api.GetIssuesFromJqlAndUpdateAssignableUsersPerProject(jql);
        }

        public List<Models.Issues.Issue> GetIssues(List<string> recognizedIssues, List<string> unrecognizedIssues,
            bool refreshAssignableUsersPerProject = false)
        {
            // Recognized issues come first and unrecognized ones are appended after them. Both
            // lookups get the same refresh flag.
            var searchedIssues = api.GetIssues(recognizedIssues, refreshAssignableUsersPerProject);
            searchedIssues.AddRange(api.GetUnrecognizedIssues(unrecognizedIssues, refreshAssignableUsersPerProject).ToArray());

            return searchedIssues;
        }

        public string AddWorkLog(string issueKey, string data, string adjustEstimateTime, WorkLog type)
        {
            return api.AddWorkLog(issueKey, data, adjustEstimateTime, type);
        }

        public Models.Worklog.IssueWorklogs GetWorkLog(string issueKey)
        {
            return api.GetWorkLog(issueKey);

        }

        public string LicenseAbout()
        {
            return api.GetLicenseInfo();
        }
        public Models.Issues.Fields.Patterns.UserField GetAssignableUser(string projectKey, string username)
        {
            return api.GetUserFromProject(projectKey, username);
        }

        public Models.Issues.Fields.Patterns.UserField GetUserFromProject(string projectKey, string username)
        {
            return api.GetUserFromProject(projectKey, username);
        }

        public ExcelConnector.Models.CreateUpdateIssueResponse CreateOrUpdate(Models.Issues.IssueToSend[] issues)
        {
            return api.CreateOrUpdate(issues);
        }

        public void Delete(string issueKey)
        {
            api.DeleteIssueFromJira(issueKey);
        }

        public Meta GetCreateMetaFromJira()
        {
            return api.GetCreateMetaFromJira();
        }

        public Dictionary<string, MetaField> GetFields()
        {
            return api.GetFields();
        }

        public Models.Issues.Fields.Patterns.Transition GetTransition(string issueKey, string transitionName)
        {
            return api.GetTransition(issueKey, transitionName);
        }

        public void DoTransition(string issueKey, string transitionId, Dictionary<string, object> dataToSend)
        {
            api.DoTransition(issueKey, transitionId, dataToSend);
        }

        public List<string> GetAssignableUsers(string projectKey)
        {
            return api.GetAssignableUsers(projectKey);
        }

        public List<Models.Issues.Fields.Patterns.UserField> GetAssignableUsersFields(string projectKey)
        {
            return api.GetAssignableUsersFields(projectKey);
        }

        public int GetReportersCount()
        {
            return api.GetReportersCount();
        }

        public List<Models.Issues.Fields.Patterns.UserField> GetReporters()
        {
            return api.GetReporters();
        }

        public Meta GetCreateMetaForProjects(List<string> projectKeys)
        {
            return api.GetCreateMetaForProjects(projectKeys);
        }

        public int GetCountOfIssuesInFilter(string jql)
        {
            return api.GetCountOfIssuesInFilter(jql);
        }

        public string GetEpicName(string epicKey, string epicNameFieldKey)
        {
            return api.GetEpicName(epicKey, epicNameFieldKey);
        }

        public string GetEpicKey(string epicName, string epicNameFieldKey, string project)
        {
            return api.GetEpicKey(epicName, epicNameFieldKey, project);
        }
        
        public List<Models.Issues.Fields.Patterns.Comment> GetComments(string issueKey)
        {
            return api.GetComments(issueKey);
        }

        public Models.Issues.Fields.Patterns.Comment AddComment(string issueKey, string commentBody)
        {
            return api.AddComment(issueKey, commentBody);
        }

        public List<Models.Board.Board> GetAllBoards()
        {
            // Any exception yields an empty list, so callers cannot tell a failed request from a
            // user with no boards.
            try
            {
                return api.GetAllBoards();
            }
            catch(Exception)
            {
                return new List<Models.Board.Board>();
            }
        }

        public List<Models.Issues.Fields.Patterns.FieldWithName> GetProjectsForBoard(string boardId)
        {
            return api.GetProjectsForBoard(boardId);
        }

        public List<Models.Board.BoardSprint> GetSprintsForBoard(string boardId)
        {
            return api.GetSprintsForBoard(boardId);
        }


        public Models.Permissions.UserPermissions GetIssuePermissions(string issueKey)
        {
            return api.GetIssuePermissions(issueKey);
        }

        public Models.Permissions.UserPermissions GetProjectPermissions(string projectKey)
        {
            return api.GetProjectPermissions(projectKey);
        }

        public UserInformation GetLoggedInUserInformation()
        {
            return api.GetLoggedInUserInformation();
        }

        public string GetAddInVersion()
        {
            return api.GetAddInVersion();
        }

        public T RequestData<T>(string requestPath, T defaultValue)
        {
            return api.RequestData<T>(requestPath, defaultValue);
        }
    }
}
