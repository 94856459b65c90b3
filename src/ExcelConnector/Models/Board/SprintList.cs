/*
 * BoardSprint holds a sprint's id, name and state and reports whether the state is active or
 * future. SprintList wraps a list of such sprints, with a shared empty instance.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.Board
{
    public class BoardSprint
    {
        private string id;
        private string name;
        private string state;
        public string Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string State { get { return state; } set { state = value; } }

        public bool IsActiveOrFuture()
        {
            // The match is exact and case-sensitive on the two state strings; a null state throws
            // here.
            if (state.Equals("active") || state.Equals("future")) return true;
            else return false;
        }
    }

    public class SprintList
    {
        public static SprintList EMPTY = new SprintList() { values = new List<BoardSprint>()};
        private List<BoardSprint> values;

        public List<BoardSprint> Values { get { return values; } set { values = value; } }
    }
}
