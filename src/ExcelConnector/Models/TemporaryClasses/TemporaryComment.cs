/*
 * Wraps a list of comments, with a shared instance holding an empty list.
 */
using ExcelConnector.Models.Issues.Fields.Patterns;
using System.Collections.Generic;

namespace ExcelConnector.Models.TemporaryClasses
{
    public class TemporaryComment
    {
        public static TemporaryComment EMPTY = new TemporaryComment() { comments = new List<Comment>() };

        private List<Comment> comments;

        public List<Comment> Comments { get { return comments; } set { comments = value; } }
    }
}
