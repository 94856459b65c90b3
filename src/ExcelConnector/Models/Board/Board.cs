/*
 * Holds a board's id, name, type, sprints and projects, as filled in by its property setters. The
 * board answers three queries: whether a project is on the board, by exact name; the names of its
 * active or future sprints; and the id of such a sprint by name. The projects and sprints lists
 * must be set before the queries run.
 */
using System.Collections.Generic;
using ExcelConnector.Models.Issues.Fields.Patterns;

namespace ExcelConnector.Models.Board
{
    public class Board
    {
        private string id;
        private string name;
        private string type;
        private List<BoardSprint> sprints;
        private List<FieldWithName> projects;

        public string Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Type { get { return type; } set { type = value; } }
        public List<BoardSprint> Sprints { get { return sprints; } set { sprints = value; } }
        public List<FieldWithName> Projects { get { return projects; } set { projects = value; } }

        /// <summary>
        /// Comparison is exact and case-sensitive on each project's Name; the first match returns
        /// true.
        /// </summary>
        public bool IsBoardPresentOnProject(string projectName)
        {
            foreach (FieldWithName projectData in projects)
            {
                if (projectData.Name.Equals(projectName)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns names in sprint-list order, keeping only sprints whose state is "active" or
        /// "future"; the list is empty when none qualify.
        /// </summary>
        public List<string> GetSprintNames()
        {
            List<string> activeOrFutureBoardSprints = new List<string>();

            foreach (BoardSprint boardSprint in sprints)
            {
                if (boardSprint.IsActiveOrFuture())
                {
                    activeOrFutureBoardSprints.Add(boardSprint.Name);
                }
            }

            return activeOrFutureBoardSprints;
        }

        /// <summary>
        /// Returns the id of the first active or future sprint with exactly this name, or an empty
        /// string when none matches, so callers test for "" rather than null.
        /// </summary>
        public string GetActiveOrFutureSprintId(string sprintName)
        {
            foreach(BoardSprint boardSprint in sprints)
            {
                if (boardSprint.IsActiveOrFuture() && boardSprint.Name.Equals(sprintName))
                {
                    return boardSprint.Id;
                }
            }
            return "";
        }
    }
}
