/*
 * Caches lookup data per project from the JIRA connector and translates between display names and
 * ids for issue types, versions, components, resolutions, statuses, priorities, projects and
 * custom fields. It also converts between seconds and week/day/hour/minute estimate strings.
 * AddProjectCache must run for a project key before any translate method that takes that key,
 * because those methods index cachedProjects directly. AddProjectCache also copies the connector's
 * time-tracking days per week and hours per day into fields that both estimate conversions use.
 * Custom field info is fetched on first use and reused after that, while available actions are
 * fetched from the connector on every call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using Excel2JIRA.JiraSoapService;
using Excel2JIRA.Log;
using Excel2JIRA.Beans;

namespace Excel2JIRA {
    class CachedDataProcessor {
        /// <summary>
        /// Keyed by project key, and AddProjectCache replaces an existing entry instead of adding a
        /// second one. The project name, key and id lookups scan only these entries.
        /// </summary>
        public Dictionary<string, CachedProject> cachedProjects = new Dictionary<string, CachedProject>();

        /// <summary>
        /// Both fields stay zero until an AddProjectCache call reaches its end. The last such call
        /// sets them for all projects.
        /// </summary>
        private int daysPerWeek;
        private int hoursPerDay;

        /// <summary>
        /// Filled from GetCustomFieldsInfo on first use. Index 0 of each array is read as the field
        /// id and index 1 as the field type.
        /// </summary>
        private Dictionary<string, string[]> customFieldsInfo;

        /// <summary>
        /// The project is fetched first because issue types are requested by its id, while the
        /// other lists are requested by key. Exceptions are logged and printed to the summary form,
        /// not thrown. If one occurs before the Add, the key keeps whatever entry it had before.
        /// </summary>
        public void AddProjectCache(string projectKey) {
            try {
                RemoteProject project = InstanceManager.Instance.JiraConnector.GetProjectByKey(projectKey);
                CachedProject cachedProject = new CachedProject();
                cachedProject.projectKey = projectKey;
                cachedProject.projectID = project.id;
                cachedProject.projectName = project.name;
                cachedProject.issueTypes = InstanceManager.Instance.JiraConnector.GetIssueTypes(project.id);
                cachedProject.priorities = InstanceManager.Instance.JiraConnector.GetPriorities(projectKey);
                cachedProject.resolutions = InstanceManager.Instance.JiraConnector.GetResolutions(projectKey);
                cachedProject.statuses = InstanceManager.Instance.JiraConnector.GetStatuses(projectKey);
                cachedProject.versions = InstanceManager.Instance.JiraConnector.GetVersions(projectKey);
                cachedProject.components = InstanceManager.Instance.JiraConnector.GetComponents(projectKey);
                
                // Removing first lets a refresh overwrite the entry. A plain Add on an existing
                // key would throw ArgumentException.
                if (cachedProjects.ContainsKey(projectKey))
                    cachedProjects.Remove(projectKey);
                cachedProjects.Add(projectKey, cachedProject);

                daysPerWeek = InstanceManager.Instance.JiraConnector.TimeTrackingDaysPerWeek;
                hoursPerDay = InstanceManager.Instance.JiraConnector.TimeTrackingHoursPerDay;
            } catch (Exception e) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR24: " + e.Message);
                Logger.WriteLog(LogLevel.ERROR, "ERROR24ST: " + e.StackTrace);
                Mainframe.summaryForm.printMessage("ERROR24: " + e.Message);
                Mainframe.summaryForm.printMessage(e.StackTrace);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an uncached project. Only the cached names are trimmed,
        /// so a cached "Bug " matches "Bug" but input " Bug" matches nothing. The first match wins,
        /// and the result is null when nothing matches.
        /// </summary>
        public string TranslateIssueTypeName(string projectKey, string issueTypeName) {
            CachedProject cachedProject = cachedProjects[projectKey];

            IEnumerable<string> issueTypes = cachedProject.issueTypes.Values.Where(issueType => issueType.name.Trim().Equals(issueTypeName)).Select(issueType => issueType.id);

            foreach (string issueType in issueTypes) {
                return issueType;
            }

            return null;
        }
        public string TranslateIssueTypeID(string projectKey, string issueID) {
            CachedProject cachedProject = cachedProjects[projectKey];

            IEnumerable<string> issueTypes = cachedProject.issueTypes.Values.Where(it => it.id.Equals(issueID)).Select(it => it.name);

            foreach (string issueType in issueTypes)
                return issueType;

            return null;
        }

        /// <summary>
        /// A null or empty name returns null before the cache is read, so an uncached key does not
        /// throw here.
        /// </summary>
        public string TranslateVersionName(string projectKey, string versionsName) {
            if (!string.IsNullOrEmpty(versionsName)) {
                CachedProject cachedProject = cachedProjects[projectKey];

                foreach (RemoteVersion version in cachedProject.versions.Values)
                    if (version.name.Equals(versionsName))
                        return version.id;
            }

            return null;
        }

        /// <summary>
        /// Follows the same pattern as the other id and name pairs: the indexer throws for an
        /// uncached project, the first exact, case-sensitive match wins, and the result is null
        /// otherwise.
        /// </summary>
        public string TranslateVersionID(string projectKey, string versionsID) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteVersion version in cachedProject.versions.Values)
                if (version.id.Equals(versionsID))
                    return version.name;

            return null;
        }

        public string TranslateComponentName(string projectKey, string componentName) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteComponent component in cachedProject.components.Values)
                if (component.name.Equals(componentName))
                    return component.id;

            return null;
        }

        public string TranslateComponentID(string projectKey, string componentID) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteComponent component in cachedProject.components.Values)
                if (component.id.Equals(componentID))
                    return component.name;

            return null;
        }
        
        public string TranslateResolutionName(string projectKey, string resolutionName) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteResolution resolution in cachedProject.resolutions.Values)
                if (resolution.name.Equals(resolutionName))
                    return resolution.id;

            return null;
        }

        public string TranslateResolutionID(string projectKey, string resolutionID) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteResolution resolution in cachedProject.resolutions.Values)
                if (resolution.id.Equals(resolutionID))
                    return resolution.name;

            return null;
        }

        /// <summary>
        /// Uses no cache and calls the connector on every invocation. The lookup is keyed by issue
        /// key, not project key, so the result can change between calls.
        /// </summary>
        public string TranslateAvailableStatusName(string issueKey, string statusName) {
            RemoteNamedObject[] availableActions = InstanceManager.Instance.JiraConnector.GetAvailableActions(issueKey);

            foreach (RemoteNamedObject availableAction in availableActions)
                if (availableAction.name.Equals(statusName))
                    return availableAction.id;

            return null;
        }

        public string TranslateStatusName(string projectKey, string statusName) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteStatus status in cachedProject.statuses.Values)
                if (status.name.Equals(statusName))
                    return status.id;

            return null;
        }

        public string TranslateStatusID(string projectKey, string statusID) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemoteStatus status in cachedProject.statuses.Values)
                if (status.id.Equals(statusID))
                    return status.name;

            return null;
        }

        public string TranslatePriorityName(string projectKey, string priorityName) {
            CachedProject cachedProject = cachedProjects[projectKey];

            IEnumerable<string> priorities = cachedProject.priorities.Values.Where(priority => priority.name.Equals(priorityName)).Select(priority => priority.id);

            foreach (string priority in priorities)
                return priority;

            return null;
        }

        public string TranslatePriorityID(string projectKey, string priorityID) {
            CachedProject cachedProject = cachedProjects[projectKey];

            foreach (RemotePriority priority in cachedProject.priorities.Values)
                if (priority.id.Equals(priorityID))
                    return priority.name;

            return null;
        }

        /// <summary>
        /// projectKey and issueTypeID take no part in the lookup, so this returns the same id as
        /// the one-argument overload. It differs only by also logging TCFN-11 when the id stays
        /// null. An unknown name makes the indexer throw, and that exception is caught and logged
        /// as TCFN-1.
        /// </summary>
        public string TranslateCustomFieldName(string projectKey, string issueTypeID, string customFieldName) {
            if (customFieldsInfo == null)
                customFieldsInfo = InstanceManager.Instance.JiraConnector.GetCustomFieldsInfo();

            string id = null;

            try {
                id = customFieldsInfo[customFieldName][0];
            } catch (Exception ex) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR TCFN-1: " + ex.Message + ", ST: " + ex.StackTrace);
            }

            if (id == null)
                Logger.WriteLog(LogLevel.ERROR, "ERROR TCFN-11: Cannot find: " + customFieldName);

            return id;
        }

        public string TranslateCustomFieldName(string customFieldName) {
            if (customFieldsInfo == null)
                customFieldsInfo = InstanceManager.Instance.JiraConnector.GetCustomFieldsInfo();

            string id = null;

            try {
                id = customFieldsInfo[customFieldName][0];
            } catch (Exception ex) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR TCFN-2: " + ex.Message + ", ST: " + ex.StackTrace);
            }

            return id;
        }

        /// <summary>
        /// Scans all entries and returns the name of the first entry whose id matches, or null.
        /// Unlike the name lookups, exceptions here are not caught.
        /// </summary>
        public string TranslateCustomFieldID(string customFieldID) {
            if (customFieldsInfo == null)
                customFieldsInfo = InstanceManager.Instance.JiraConnector.GetCustomFieldsInfo();

            foreach (KeyValuePair<string, string[]> customField in customFieldsInfo) {
                if (customField.Value[0].Equals(customFieldID))
                    return customField.Key;
            }

            return null;
        }

        /// <summary>
        /// Uses the same scan as TranslateCustomFieldID but returns the type element. An exception
        /// during the scan, such as from an entry whose array is too short, is logged and gives
        /// null.
        /// </summary>
        public string GetCustomFieldType(string customFieldID) {
            if (customFieldsInfo == null)
                customFieldsInfo = InstanceManager.Instance.JiraConnector.GetCustomFieldsInfo();

            string result = null;

            try {
                foreach (KeyValuePair<string, string[]> customField in customFieldsInfo) {
                    if (customField.Value[0].Equals(customFieldID))
                        return customField.Value[1];
                }
            } catch (Exception ex) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR GCFT: " + ex.Message + ", ST: " + ex.StackTrace);
            }

            return result;
        }

        public string GetCustomFieldTypeByFieldName(string customFieldName) {
            if (customFieldsInfo == null)
                customFieldsInfo = InstanceManager.Instance.JiraConnector.GetCustomFieldsInfo();

            string result = null;

            try {
                return customFieldsInfo[customFieldName][1];
            } catch (Exception ex) {
                Logger.WriteLog(LogLevel.ERROR, "ERROR GCFTBFN: " + ex.Message + ", ST: " + ex.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Looks only at the options of the field object passed in; neither the cache nor the
        /// connector is used.
        /// </summary>
        public string TranslateCustomFieldOptionName(RemoteCustomField customField, string optionName) {
            foreach (RemoteOption option in customField.options)
                if (option.name.Equals(optionName))
                    return option.id;

            return null;
        }

        public string TranslateCustomFieldOptionID(RemoteCustomField customField, string optionID) {
            foreach (RemoteOption option in customField.options)
                if (option.id.Equals(optionID))
                    return option.name;

            return null;
        }

        public string TranslateProjectName(string projectName) {
            foreach (CachedProject cachedProject in cachedProjects.Values)
                if (cachedProject.projectName.Equals(projectName))
                    return cachedProject.projectKey;

            return null;
        }

        /// <summary>
        /// Returns the project id for a key, limited to cached projects. Unlike the indexed
        /// lookups, a missing key gives null instead of an exception.
        /// </summary>
        public string TranslateProjectKey(string projectKey) {
            foreach (CachedProject cachedProject in cachedProjects.Values)
                if (cachedProject.projectKey.Equals(projectKey))
                    return cachedProject.projectID;

            return null;
        }

        public string TranslateProjectID(string projectID) {
            foreach (CachedProject cachedProject in cachedProjects.Values)
                if (cachedProject.projectID.Equals(projectID))
                    return cachedProject.projectKey;

            return null;
        }

        /// <summary>
        /// Only exact type names translate. A Project Picker value is read as a project key and
        /// becomes the project id, and a version picker value becomes the version id within
        /// projectKey. Every other type, and any value with no match, gives null.
        /// </summary>
        public string TranslateCustomFieldVauleName(string projectKey, string value, string customFieldType) {
            string result = null;

            if (customFieldType.Equals("Project Picker"))
                result = TranslateProjectKey(value);
            else if (customFieldType.Equals("Single Version Picker") || customFieldType.Equals("Version Picker"))
                result = TranslateVersionName(projectKey, value);

            return result;
        }

        /// <summary>
        /// Falls back to the raw value when translation gives null, so the result keeps the length
        /// and order of values. For example, with a Version Picker where "1.0" has id "10000",
        /// ["1.0", "x"] becomes ["10000", "x"].
        /// </summary>
        public List<string> TranslateCustomFieldValuesID(string projectKey, string[] values, string customFieldType) {
            List<string> results = new List<string>();

            foreach (string value in values) {
                string result = null;

                result = TranslateCustomFieldVauleName(projectKey, value, customFieldType);

                if (result != null)
                    results.Add(result);
                else
                    results.Add(value);
            }

            return results;
        }

        /// <summary>
        /// Splits seconds into units using hoursPerDay and daysPerWeek, dropping leftover seconds
        /// and zero units. For example, with 8 and 5, 93784 seconds is 1563 minutes, which is 26 h
        /// 3 m, which is 3 d 2 h 3 m, giving "3d 2h 3m". Less than 60 seconds gives an empty
        /// string. An hour or more throws DivideByZeroException while hoursPerDay is still zero.
        /// </summary>
        public string TranslateSecToEstimate(long seconds) {
            StringBuilder sb = new StringBuilder();
            long weeks = 0;
            long days = 0;
            long hours = 0;
            long mins = 0;

            mins = seconds / 60;
            if (mins > 0) {
                hours = mins / 60;
                mins = mins % 60;

                if (hours > 0) {
                    days = hours / hoursPerDay;
                    hours = hours % hoursPerDay;

                    if (days > 0) {
                        weeks = days / daysPerWeek;
                        days = days % daysPerWeek;

                        if (weeks > 0)
                            sb.Append(weeks + "w ");

                        if (days > 0)
                            sb.Append(days + "d ");
                    }

                    if (hours > 0)
                        sb.Append(hours + "h ");
                }

                if (mins > 0)
                    sb.Append(mins + "m");
            }

            // Trim removes the trailing space left when the last printed unit is weeks, days or
            // hours.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Returns -1 for null or empty input. It also returns -1, after showing a message box, for
        /// text that is not a run of number-plus-unit parts each followed by at most one whitespace
        /// character. For example, with 8 hours per day, "2d 3h" gives 2*3600*8 + 3*3600 = 68400
        /// seconds, and a repeated unit such as "1h 1h" adds up to 7200.
        /// </summary>
        public long TranslateEstimateToSec(string estimate) {
            if (string.IsNullOrEmpty(estimate))
                return -1;

            string pattern = @"^([0-9]+[d|w|h|m]\s?)*$";
            if (!Regex.IsMatch(estimate, pattern)) {
                MessageBox.Show("Invalid Log Work format!");
                return -1;
            }

            long seconds = 0;
            long value = 0;
            // Each part is a run of digits and its unit letter, whether or not whitespace separates
            // the parts. The last character of each part selects the unit.
            string[] estimates = Regex.Matches(estimate, @"[0-9]+[d|w|h|m]").Cast<Match>().Select(m => m.Value).ToArray();

            foreach (string est in estimates) {
                switch (est[est.Length - 1]) {
                    case 'w':
                        string v = est.Substring(0, est.Length - 1);
                        // TryParse fails only when a digit run exceeds the range of long, and that
                        // part is then skipped.
                        if (long.TryParse(v, out value))
                            seconds += value * 3600 * hoursPerDay * daysPerWeek;
                        break;
                    case 'd':
                        string v1 = est.Substring(0, est.Length - 1);
                        if (long.TryParse(v1, out value))
                            seconds += value * 3600 * hoursPerDay;
                        break;
                    case 'h':
                        string v2 = est.Substring(0, est.Length - 1);
                        if (long.TryParse(v2, out value))
                            seconds += value * 3600;
                        break;
                    case 'm':
                        string v3 = est.Substring(0, est.Length - 1);
                        if (long.TryParse(v3, out value))
                            seconds += value * 60;
                        break;
                }
            }

            return seconds;
        }
    }
}
