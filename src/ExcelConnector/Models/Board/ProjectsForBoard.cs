/*
 * Wraps a list of named project entries for a board; EMPTY is one shared instance holding an empty
 * list.
 */
using System.Collections.Generic;
using ExcelConnector.Models.Issues.Fields.Patterns;

namespace ExcelConnector.Models.Board
{
    public class ProjectsForBoard
    {
        public static ProjectsForBoard EMPTY = new ProjectsForBoard() { values = new List<FieldWithName>()};
        private List<FieldWithName> values;

        public List<FieldWithName> Values { get { return values; } set { values = value; } }
    }
}
