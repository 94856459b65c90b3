using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.Linq;
using System.Text;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class Comment
    {
        private UserField author;
        private string body;
        private string updated;

        public UserField Author { get => author; set => author = value; }
        public string Body { get => body; set => body = value; }
        public string Updated { get => updated; set => updated = value; }

        /// <summary>
        /// Formats the comment as its date and author key (the CommentAddedAt text), a blank line,
        /// the body and a separator line, for the cell text.
        /// </summary>
        public override string ToString()
        {
            string sep = "\n";
            StringBuilder sb = new StringBuilder();
            // Throws when Updated is null or not a parsable date; the offset is dropped and only
            // the local clock value is shown.
            var date = DateTimeOffset.Parse(updated);

            sb.Append(string.Format(Translations.translate.CommentAddedAt, date.DateTime, author.Key, sep)).Append(sep).AppendLine(body)
                .Append("________________________________________________________________________________").Append(sep);

            return sb.ToString();
        }
    }
}
