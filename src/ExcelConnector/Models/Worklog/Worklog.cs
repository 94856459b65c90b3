/*
 * Holds one worklog's author, comment, times and time spent, and formats them as labelled lines
 * for display.
 */
using System.Text;

namespace ExcelConnector.Models.Worklog
{
    using ExcelConnector.Translations;

    public class Worklog
    {
        private Author author;
        private string comment;
        private object created;
        private object updated;
        private object started;
        private string timeSpent;

        public Author Author { get { return author; } set { author = value; } }
        public string Comment { get { return comment; } set { comment = value; } }
        public object Created { get { return created; } set { created = value; } }
        public object Updated { get { return updated; } set { updated = value; } }
        public object Started { get { return started; } set { started = value; } }
        public string TimeSpent { get { return timeSpent; } set { timeSpent = value; } }

        /// <summary>
        /// Builds four translated-label lines: author key, start time, time spent and comment. The
        /// first three end in "\n" and the comment ends in Environment.NewLine through AppendLine.
        /// ViewLogWork lists this text as one item per worklog. A null author or start time throws
        /// here.
        /// </summary>
        public override string ToString()
        {
            string newLine = "\n";
            StringBuilder worklogModel = new StringBuilder();

            worklogModel
                .Append(translate.WorklogAuthor).Append(author.Key).Append(newLine)
                .Append(translate.WorklogLogged).Append(started.ToString()).Append(newLine)
                .Append(translate.WorklogTimeSpent).Append(timeSpent).Append(newLine)
                .Append(translate.WorklogComment).AppendLine(comment);

            return worklogModel.ToString();
        }
    }
}
