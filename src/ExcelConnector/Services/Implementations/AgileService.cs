/*
 * Loads every board with its projects and sprints from the API facade, then answers sprint lookups
 * by project name, sprint name or sprint id from that in-memory list. The constructor calls
 * Refresh, so boards is filled before any lookup, and lookups make no further API calls. Sprint
 * names per project are cached in sprintsOnProjects, but each GetSprintNamesForProject call
 * rebuilds that project's set from the current boards, adding the entry the first time and
 * replacing it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ExcelConnector.Api;
using ExcelConnector.Extensions;
using ExcelConnector.Forms;
using ExcelConnector.Models.Board;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
    public class AgileService : IAgileService
    {

        /// <summary>
        /// Replaced wholesale by Refresh; every lookup scans it.
        /// </summary>
        private List<Board> boards;

        private readonly IApiFacade apiFacade;
        /// <summary>
        /// Maps a project name to the union of sprint names across all boards on that project; the
        /// set keeps one copy of a name shared by two boards.
        /// </summary>
        private readonly Dictionary<String, HashSet<String>> sprintsOnProjects =
            new Dictionary<String, HashSet<String>>();

        [Inject]
        public AgileService(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
            Refresh();
        }

        public void Refresh()
        {
            var fetchingScreen =
                new ProgressDialog(translate.DownloadProjectsPBTitle, true);
            // The progress dialog runs modally on its own thread so the downloads below proceed on
            // the calling thread.
            new Thread(() => fetchingScreen.ShowDialog()).Start();
            try
            { 
                boards = apiFacade.GetAllBoards();
                foreach (Board board in boards)
                {
                    // One projects call and one sprints call per board, so a refresh costs 1 +
                    // 2×boards API calls; for example, 3 boards give 7.
                    board.Projects = apiFacade.GetProjectsForBoard(board.Id);
                    board.Sprints = apiFacade.GetSprintsForBoard(board.Id);
                }
            }
            finally
            {
                // Sits in finally so the dialog closes even if a download throws; the close runs
                // on the dialog's thread.
                fetchingScreen.BeginInvokeIfRequired(() => fetchingScreen.Close());
            }
        }

        public List<String> GetSprintNamesForProject(string projectName)
        {
            CheckIfSprintsWereMapped(projectName);
            // After the check the key is always present, so this returns the rebuilt set as a
            // list, which is empty when no board is on the project.
            return sprintsOnProjects.ContainsKey(projectName) == false
                ? new List<string>()
                : sprintsOnProjects[projectName].ToList();
        }

        private void CheckIfSprintsWereMapped(string projectName)
        {
            if (!sprintsOnProjects.ContainsKey(projectName))
            {
                SetSprintNamesForProject(projectName);
            }
            else
            {
                RefreshSprintNames(projectName);
            }
        }

        public string GetSprintIdForProject(string sprintName, string projectName)
        {
            foreach (var board in boards)
            {
                if (board.IsBoardPresentOnProject(projectName))
                {
                    // Every board present on the project is searched until one holds the sprint.
                    var sprintId = board.GetActiveOrFutureSprintId(sprintName);
                    if (!string.IsNullOrEmpty(sprintId))
                        return sprintId;
                }
            }
            // An empty string, not null, means no board of the project holds the sprint.
            return "";
        }

        public string GetSprintNameById(string id)
        {
            // Returns null when no sprint on any board has this id; if several sprints share the
            // id, the first match wins.
            return boards.SelectMany(board => board.Sprints).FirstOrDefault(sprint => sprint.Id.Equals(id))?.Name;
        }

        private void SetSprintNamesForProject(string projectName)
        {
            HashSet<string> sprintNames = new HashSet<string>();
            foreach (var board in boards)
            {
                if (!board.IsBoardPresentOnProject(projectName))
                    continue;
                foreach (var sprintName in board.GetSprintNames())
                {
                    sprintNames.Add(sprintName);
                }
            }
            sprintsOnProjects.Add(projectName, sprintNames);
        }

        private void RefreshSprintNames(string projectName)
        {
            HashSet<string> sprintNames = new HashSet<string>();
            foreach (var board in boards)
            {
                if (!board.IsBoardPresentOnProject(projectName))
                    continue;
                foreach (var sprintName in board.GetSprintNames())
                {
                    sprintNames.Add(sprintName);
                }
            }

            // The indexer overwrites the earlier set, so sprint names no longer on any board of
            // the project are dropped.
            sprintsOnProjects[projectName] = sprintNames;
        }
    }
}
