/*
 * Wraps a list of boards; EMPTY is one shared instance whose empty list is visible to every user
 * of it.
 */
using System.Collections.Generic;


namespace ExcelConnector.Models.Board
{
    public class Boards
    {
        public static Boards EMPTY = new Boards() {values = new List<Board>()};
        private List<Board> values;

        public List<Board> Values { get { return values; } set { values = value; } }
    }
}
