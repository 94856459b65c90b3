/*
 * Caches, per service instance, the reporter list and a map from project key to assignable users,
 * both filled from apiFacade. The properties create empty collections lazily, so readers never get
 * null. The sheet-based refresh resolves project names shown in the sheet to keys through
 * metaService before rebuilding the map. The copy method returns cloned users so callers can
 * change lists without touching the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using ExcelConnector.Api;
using ExcelConnector.Models.Issues;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Models.Issues.Fields.Patterns;
using Ninject;
using ExcelConnector.Models.Metas;

namespace ExcelConnector.Services.Implementations
{
    public class UserService : IUserService
    {

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private List<UserField> reporters;

        public List<UserField> Reporters
        {
            get
            {
                // Setting null is allowed; the next read replaces it with a new empty list.
                if (reporters == null) reporters = new List<UserField>();
                return reporters;
            }

            set
            {
                reporters = value;
            }
        }


        private Dictionary<String, List<UserField>> assignableUsersPerProject;
        public Dictionary<string, List<UserField>> AssignableUsersPerProject
        {
            get
            {
                if (assignableUsersPerProject == null) assignableUsersPerProject = new Dictionary<string, List<UserField>>();
                return assignableUsersPerProject;
            }

            set
            {
                assignableUsersPerProject = value;
            }
        }


        private readonly IMetaService metaService;
        private readonly IApiFacade apiFacade;
        private readonly ILocationService locationService;
        private readonly ISheetService sheetService;


        [Inject]
        public UserService(IApiFacade apiFacade, IMetaService metaService, ILocationService locationService, ISheetService sheetService)
        {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            this.locationService = locationService;
            this.sheetService = sheetService;
        }

        /// <summary>
        /// Matches projects by name and stops scanning once every requested name has a key: with
        /// two names, a match on the third of ten projects ends the loop. Names with no matching
        /// project are dropped from the result.
        /// </summary>
        private HashSet<String> GetProjectKeysFromGivenProjectNames(HashSet<string> projectNames)
        {
            List<Project> projects = metaService.GetProjects();
            HashSet<string> keys = new HashSet<string>();
            foreach (Project project in projects)
            {
                if (projectNames.Contains(project.Name))
                {
                    keys.Add(project.Key);
                    if (projectNames.Count == keys.Count)
                    {
                        break;
                    }
                }
            }
            return keys;
        }

        public void UpdateAssignableUsersPerProjectsFromSheet()
        {
            // Column locations are refreshed before the sheet's project names are read.
            locationService.RefreshAndGetColumnLocations();
            HashSet<String> projectKeysFromSheet = GetProjectKeysFromGivenProjectNames(sheetService.GetProjectNamesFromSheet());
            GetAssignableUsersPerProjects(projectKeysFromSheet);
        }

        public void UpdateAssignableUsersByProjectsKeys(List<String> projectsKeys)
        {
            // Clear runs first, so a failing API call leaves only the projects added so far. A
            // duplicate key in the list makes Dictionary.Add throw ArgumentException.
            AssignableUsersPerProject.Clear();
            projectsKeys.ForEach(delegate (string projectKey)
            {
                List<UserField> assignableUsers = apiFacade.GetAssignableUsersFields(projectKey);
                AssignableUsersPerProject.Add(projectKey, assignableUsers);
            });
        }

        public Dictionary<String, List<UserField>> GetCopyOfAssignableUsersPerProject()
        {
            // Each UserField is cloned into new lists, so changes to the copy do not alter the
            // cache.
            return AssignableUsersPerProject.ToDictionary(entry => entry.Key, entry => entry.Value.Select(UserField.Clone).ToList());
        }

        private void GetAssignableUsersPerProjects(HashSet<string> projectKeyList)
        {
            // The keys come from a HashSet, so Add here cannot meet a duplicate.
            AssignableUsersPerProject.Clear();
            List<UserField> assignableUsers;
            foreach (String projectKey in projectKeyList)
            {
                assignableUsers = apiFacade.GetAssignableUsersFields(projectKey);
                AssignableUsersPerProject.Add(projectKey, assignableUsers);
            }
        }

        public void UpdateCachedReporters()
        {
            // The count is only logged; the list itself comes from a separate GetReporters call.
            int reportersCount = apiFacade.GetReportersCount();

            log.Debug("Found " + reportersCount + " potential reporters in Jira");

            Reporters = apiFacade.GetReporters();
        }
    }
}
