/*
 * IssueSearchResult holds one page of search output: the total, the start offset, the page size
 * and the raw issues. It turns those raw issues into Issue objects using a field builder from the
 * Ninject container. UserSearchResult carries only a total.
 */
using System.Collections.Generic;
using ExcelConnector.Constants;
using ExcelConnector.Models.Issues;
using ExcelConnector.Models.Issues.Fields;
using Ninject;

namespace ExcelConnector.Models.TemporaryClasses
{
    public class IssueSearchResult
    {
        /// <summary>
        /// In the shared empty instance MaxResults stays 0 along with the total and start.
        /// </summary>
        public static IssueSearchResult EMPTY = new IssueSearchResult() { total = 0, startAt = 0, issues = new List<TemporaryIssue>() };

        private int maxResults;

        private int total;

        private int startAt;

        private List<TemporaryIssue> issues;


        public int MaxResults { get { return maxResults; } set { maxResults = value; } }

        public int Total { get { return total; } set { total = value; } }

        public int StartAt { get { return startAt; } set { startAt = value; } }

        public List<TemporaryIssue> Issues { get { return issues; } set { issues = value; } }

        public List<Issue> GetListofIssues()
        {
            // One FieldsBuilder is resolved per call and shared by every Issue built in it.
            FieldsBuilder fieldsBuilder = Ninjector.ninject.Get<FieldsBuilder>();
            List<Issue> returnedList = new List<Issue>();
            // Issues keep their search order; a null Issues list throws here.
            foreach (TemporaryIssue temporaryIssue in Issues)
            {
                returnedList.Add(new Issue(temporaryIssue, fieldsBuilder));
            }
            return returnedList;
        }
    }

    class UserSearchResult
    {
        public static UserSearchResult EMPTY = new UserSearchResult() { Total = 0 };

        private int total;

        public int Total { get { return total; } set { total = value; } }
    }
}
