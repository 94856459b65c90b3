/*
 * Keeps the issue tracker's metadata in memory and mirrors it as JSON strings in the user
 * settings. That metadata is create metadata per project and issue type, the full field list, and
 * per-issue edit metadata and transitions. The constructor deserializes all four saved strings.
 * UpdateMeta refetches create metadata and all fields through the API facade.
 * FillCreateMetaDetailsForProject refreshes single projects in place, matched by name. Edit
 * metadata and transitions are keyed by issue key and filled from loaded issues by
 * UpdateEditMetaAndTransitions. Most lookups walk createMeta.Projects directly, so they expect
 * createMeta to have been loaded or fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelConnector.Api;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using log4net;
using Newtonsoft.Json;
using Ninject;
using Settings = ExcelConnector.Properties.Settings;

namespace ExcelConnector.Services.Implementations
{
    public class MetaService : IMetaService
    {
        private readonly IApiFacade apiFacade;

        /// <summary>
        /// Create metadata whose project entries are replaced or appended by name on refresh; read
        /// by nearly every lookup below.
        /// </summary>
        private Meta createMeta;
        /// <summary>
        /// Every known field keyed by field key; scanned by the epic and sprint key getters.
        /// </summary>
        private Dictionary<string, MetaField> allFields;
        /// <summary>
        /// Edit metadata keyed by issue key, then by field key; created empty in
        /// UpdateEditMetaAndTransitions if loading left it null.
        /// </summary>
        private Dictionary<string, Dictionary<string, MetaField>> editMeta;
        /// <summary>
        /// Available transitions keyed by issue key; created empty in UpdateEditMetaAndTransitions
        /// if loading left it null.
        /// </summary>
        private Dictionary<string, List<Transition>> transitions;

        //optimalization for searching same fields
        private string epicNameFieldKey;
        /// <summary>
        /// Each stays null until its getter finds a match in allFields; a scan with no match leaves
        /// it null, so the next call scans again.
        /// </summary>
        private string epicLinkFieldKey;
        private string sprintFieldKey;

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [Inject]
        public MetaService(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
            LoadMetaFromFile();
        }

        public void UpdateMeta()
        {
            try
            {
                // The two fetches assign the fields directly, so if GetFields throws, createMeta
                // already holds the new value while allFields and the saved settings keep the old
                // ones.
                createMeta = apiFacade.GetCreateMetaFromJira();
                allFields = apiFacade.GetFields();

                var createMetaJson = JsonConvert.SerializeObject(createMeta);
                var allFieldsJson = JsonConvert.SerializeObject(allFields);

                SaveMetaToFile(createMetaJson, allFieldsJson);
            }
            catch (Exception e)
            {
                // The error is logged and shown but not rethrown, so callers carry on with
                // whatever metadata is in memory.
                log.Error("Error during meta update: " + e.Message);
                log.ErrorStackTrace(e);
                MessageBox.Show(
                    string.Format(
                        translate.MetaUpdateError,
                        e.Message,
                        "\n\n",
                        e.StackTraceFormatted()
                    )
                );
            }

        }

        /// <summary>
        /// Reads each issue's project name from its "project" field; the set keeps one copy per
        /// name, so issues in A, A and B lead to one request covering A and B.
        /// </summary>
        public void RefreshCreateMetaForIssues(List<Issue> issues)
        {
            var neededProjectNames = new HashSet<string>();
            foreach (var issue in issues)
            {
                neededProjectNames.Add(issue.Fields["project"].ViewableContent);
            }

            FillCreateMetaDetailsForProject(neededProjectNames);
        }
        /// <summary>
        /// Names are turned into keys through the current createMeta, so a name it does not know
        /// adds a null key to the request list.
        /// </summary>
        public void FillCreateMetaDetailsForProject(HashSet<string> projectNames)
        {
            var neededProjectKeys = new List<string>();
            foreach (var name in projectNames)
            {
                neededProjectKeys.Add(GetProjectKeyByName(name));
            }
            var newCreateMeta = apiFacade.GetCreateMetaForProjects(neededProjectKeys);

            // Each returned project replaces its old entry or is appended, and both createMeta and
            // allFields are then saved again.
            newCreateMeta.Projects.ForEach(ReplaceOldProjectCreateMeta);

            SaveMetaToFile(JsonConvert.SerializeObject(createMeta), JsonConvert.SerializeObject(allFields));
        }

        /// <summary>
        /// Matches by exact, case-sensitive name; the first project with that name is replaced, and
        /// a new name grows the list.
        /// </summary>
        private void ReplaceOldProjectCreateMeta(Project newProjectCreateMeta)
        {
            var oldProjectInMetaIndex = createMeta.Projects.FindIndex(p => p.Name.Equals(newProjectCreateMeta.Name));

            if (oldProjectInMetaIndex > -1)
            {
                createMeta.Projects[oldProjectInMetaIndex] = newProjectCreateMeta;
            }
            else
            {
                createMeta.Projects.Add(newProjectCreateMeta);
            }
        }

        public void CheckIfMetaFileExist()
        {
            var ribbon = Globals.Ribbons.ExcelConnectorRibbon;

            if (Settings.Default.CreateMeta == "" || Settings.Default.AllFields == "")
            {
                ribbon.SetRibbonItemsVisiblityForLogOut(false);
            }
            else
            {
                ribbon.SetRibbonItemsVisiblityForLogOut(false);
            }
        }

        /// <summary>
        /// Saves only editMeta; transitions are saved by UpdateEditMetaAndTransitions.
        /// </summary>
        public void SaveEditMetaToFile()
        {
            Settings.Default.EditMeta = JsonConvert.SerializeObject(editMeta);
            Settings.Default.Save();
        }

        /// <summary>
        /// Keys come back in the set's enumeration order, with null for any name not in createMeta.
        /// </summary>
        public List<string> GetProjectsKeysByNames(HashSet<string> projectsPresentOnSheet)
        {
            return projectsPresentOnSheet.Select(GetProjectKeyByName).ToList();
        }

        /// <summary>
        /// Save jira metas in app settings file in user's roaming folder (C:\Users\[user]\AppData\Roaming\Microsoft\Excel)
        /// </summary>
        /// <param name="createMeta"></param>
        /// <param name="allFields"></param>
        private void SaveMetaToFile(string createMeta, string allFields)
        {
            Settings.Default.CreateMeta = createMeta;
            Settings.Default.AllFields = allFields;
            Settings.Default.Save();
        }

        /// <summary>
        /// Load jira metas from app settings file in user's roaming folder (C:\Users\[user]\AppData\Roaming\Microsoft\Excel)
        /// </summary>
        private void LoadMetaFromFile()
        {
            createMeta = JsonConvert.DeserializeObject<Meta>(Settings.Default.CreateMeta);
            allFields = JsonConvert.DeserializeObject<Dictionary<string, MetaField>>(Settings.Default.AllFields);
            editMeta = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, MetaField>>>(Settings.Default.EditMeta);
            transitions = JsonConvert.DeserializeObject<Dictionary<string, List<Transition>>>(Settings.Default.Transitions);
        }

        /// <summary>
        /// Linear scan returning the first project with that exact name, or null when none matches.
        /// </summary>
        public string GetProjectKeyByName(string projectName)
        {
            foreach (var project in createMeta.Projects)
            {
                if (project.Name == projectName)
                    return project.Key;
            }
            return null;
        }

        public List<string> GetProjectsNamesFromMetaFile()
        {
            var projectNames = new List<string>();
            foreach (var project in createMeta.Projects)
            {
                projectNames.Add(project.Name);
            }
            return projectNames;
        }

        public List<Project> GetProjects()
        {
            return createMeta.Projects;
        }

        /// <summary>
        /// Returns the project's own list, not a copy, or null when no project has that key.
        /// </summary>
        public List<IssueType> GetIssueTypesForProjectFromMetaFile(string projectKey)
        {
            List<IssueType> issueTypes = null;
            foreach (var project in createMeta.Projects)
            {
                if (project.Key == projectKey)
                {
                    issueTypes = project.IssueTypes;
                    break;
                }

            }
            return issueTypes;
        }

        /// <summary>
        /// Returns the first "parent" field found across all projects and issue types. Otherwise it
        /// builds a new MetaField with an issuelink schema each call, which is never stored.
        /// </summary>
        public KeyValuePair<string, MetaField> GetParentField()
        {
            foreach (var project in createMeta.Projects)
            {
                foreach (var issueType in project.IssueTypes)
                {
                    // Fields can be null; GetCreateMetaFields treats that as a sign the project
                    // needs a detail refresh.
                    if (issueType.Fields == null) continue;
                    if (issueType.Fields.ContainsKey("parent"))
                    {
                        return new KeyValuePair<string, MetaField>("parent", issueType.Fields["parent"]);
                    }
                }
            }
            log.Trace("Parent field not found - creating.");
            var parentSchema = new Schema()
            {
                Type = "issuelink",
                System = "parent",
            };
            var parentMetaField = new MetaField()
            {
                Name = "Parent",
                Schema = parentSchema
            };
            return new KeyValuePair<string, MetaField>("parent", parentMetaField);
        }

        public Meta GetCreateMeta()
        {
            return createMeta;
        }

        public Dictionary<string, MetaField> GetAllFields()
        {
            return allFields;
        }

        /// <summary>
        /// Both maps are created when missing. Each issue then stores its edit fields and
        /// transitions under its key, replacing older entries. Finally both maps are saved.
        /// </summary>
        public void UpdateEditMetaAndTransitions(List<Issue> issues)
        {
            if (editMeta == null)
            {
                editMeta = new Dictionary<string, Dictionary<string, MetaField>>();
            }
            if (transitions == null)
            {
                transitions = new Dictionary<string, List<Transition>>();
            }

            foreach (var issue in issues)
            {
                try
                {
                    // Indexer assignment adds the key or overwrites the earlier entry for it.
                    editMeta[issue.Key] = issue.Editmeta.Fields;
                }
                catch (KeyNotFoundException)
                {
                    log.Warn("Can't find key in meta: " + issue.Key);
                    editMeta.Add(issue.Key, issue.Editmeta.Fields);
                }

                try
                {
                    transitions[issue.Key] = issue.Transitions;
                }
                catch (KeyNotFoundException)
                {
                    log.Warn("Can't find transitions for key: " + issue.Key);
                    transitions.Add(issue.Key, issue.Transitions);
                }
            }
            // Saving both maps after the loop keeps the settings in step with memory for all
            // issues passed in.
            Settings.Default.EditMeta = JsonConvert.SerializeObject(editMeta);
            Settings.Default.Transitions = JsonConvert.SerializeObject(transitions);
            Settings.Default.Save();
        }

        /// <summary>
        /// Gives false when editMeta was never loaded or created.
        /// </summary>
        public bool IsIssueKeyInEditMetaFile(string issueKey)
        {
            return editMeta?.ContainsKey(issueKey) ?? false;
        }

        /// <summary>
        /// Changes memory only; SaveEditMetaToFile must follow for the removal to persist.
        /// </summary>
        public void DeleteIssueFromEditMeta(string issueKey)
        {
            editMeta.Remove(issueKey);
        }

        /// <summary>
        /// A missing key shows a warning naming the issue and then rethrows, so callers still
        /// receive the exception.
        /// </summary>
        public Dictionary<string, MetaField> GetEditMetaForIssue(string issueKey)
        {
            try
            {
                return editMeta[issueKey];
            }
            catch (Exception exception)
            {
                MessageBox.Show(
                    string.Format(
                        translate.MetaCannotFindMeta,
                        issueKey,
                        "\n"
                    ),
                    translate.Warning, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button1);
                throw exception;
            }
        }

        /// <summary>
        /// Unknown keys get a new empty list that is not stored.
        /// </summary>
        public List<Transition> GetTransitionsForIssue(string issueKey)
        {
            if (transitions.ContainsKey(issueKey))
            {
                return transitions[issueKey];
            }
            else return new List<Transition>();
        }

        public Project GetProjectMetaByName(string projectName)
        {
            foreach (var project in createMeta.Projects)
            {
                if (project.Name == projectName)
                    return project;
            }
            return null;
        }

        /// <summary>
        /// On first use, scans allFields for a custom schema type containing "gh-epic-label" as a
        /// substring. The loop does not stop at a match, so the last matching field wins.
        /// </summary>
        public string GetEpicNameFieldKey()
        {
            if (epicNameFieldKey == null)
            {
                foreach (var field in allFields)
                {
                    if (field.Value.Schema == null)
                    {
                        continue;
                    }

                    if (field.Value.Schema.Custom != null)
                    {
                        if (field.Value.Schema.Custom.Contains("gh-epic-label"))
                        {
                            epicNameFieldKey = field.Key;
                        }
                    }
                }
                return epicNameFieldKey;
            }
            else
            {
                return epicNameFieldKey;
            }
        }

        /// <summary>
        /// Same lazy scan as GetEpicNameFieldKey, but matching "gh-epic-link"; the last matching
        /// field wins.
        /// </summary>
        public string GetEpicLinkFieldKey()
        {
            if (epicLinkFieldKey == null)
            {
                foreach (var field in allFields)
                {
                    if (field.Value.Schema == null)
                    {
                        continue;
                    }

                    if (field.Value.Schema.Custom != null)
                    {
                        if (field.Value.Schema.Custom.Contains("gh-epic-link"))
                        {
                            epicLinkFieldKey = field.Key;
                        }
                    }
                }
                return epicLinkFieldKey;
            }
            else
            {
                return epicLinkFieldKey;
            }
        }

        /// <summary>
        /// Same lazy scan, matching "gh-sprint"; because this is a substring test, any custom type
        /// containing it matches, and the last one wins.
        /// </summary>
        public string GetSprintFieldKey()
        {
            if (sprintFieldKey == null)
            {
                foreach (var field in allFields)
                {
                    if (field.Value.Schema == null)
                    {
                        continue;
                    }
                    if (field.Value.Schema.Custom != null)
                    {
                        if (field.Value.Schema.Custom.Contains("gh-sprint"))
                        {
                            sprintFieldKey = field.Key;
                        }
                    }
                }
                return sprintFieldKey;
            }
            else
            {
                return sprintFieldKey;
            }
        }

        public IssueType GetIssueTypeByName(string projectKey, string issueTypeName)
        {
            return createMeta.GetIssueTypeByName(projectKey, issueTypeName);
        }

        public List<string> GetIssueTypeNamesForProject(string projectKey)
        {
            return createMeta.GetIssueTypeNames(projectKey);
        }

        /// <summary>
        /// Resolves the project key from its name, then reads the issue type's fields. If Fields is
        /// null, only that project is refetched.
        /// </summary>
        public Dictionary<string, MetaField> GetCreateMetaFields(string projectName, string issueTypeName)
        {
            var projectKey = GetProjectKeyByName(projectName);

            var issueTypeCreateMetaByName = GetIssueTypeByName(projectKey, issueTypeName);
            if (issueTypeCreateMetaByName.Fields == null)
            {
                var name = new HashSet<string> { projectName };
                // The refresh replaces the project object in createMeta and saves settings. The
                // earlier IssueType reference points into the old project, so it must be looked up
                // again.
                FillCreateMetaDetailsForProject(name);
                issueTypeCreateMetaByName = GetIssueTypeByName(GetProjectKeyByName(projectName), issueTypeName);
            }

            return issueTypeCreateMetaByName.Fields;
        }
    }
}
