/*
 * Describes one issue link. It holds the link type's inward and outward wording and whichever
 * linked issue was filled in. The direction is recorded as a side effect of setting OutwardIssue,
 * and both GetDirection and GetIssueKey follow that flag.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;
using System;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class LinkedIssueDirection
    {
        private string inward;
        private string outward;
        public string Inward { get => inward; set => inward = value; }
        public string Outward { get => outward; set => outward = value; }
    }

    public class LinkedIssue
    {
        private LinkedIssueDirection type;
        private bool outward = false;
        private IssueField outwardIssue;
        private IssueField inwardIssue;
        public LinkedIssueDirection Type { get => type; set => type = value; }
        public IssueField OutwardIssue
        {
            get => outwardIssue;
            set
            {
                outwardIssue = value;
                // The only place the flag becomes true. Setting InwardIssue leaves it false, so
                // the inward branch is the default.
                outward = true;
            }
        }
        public IssueField InwardIssue { get => inwardIssue; set => inwardIssue = value; }

        /// <summary>
        /// Returns type.Outward when an outward issue was set, otherwise type.Inward, and empty
        /// text when there is no type.
        /// </summary>
        public string GetDirection()
        {
            if (type != null)
            {
                if (outward)
                {
                    return type.Outward;
                }
                else
                {
                    return type.Inward;
                }
            }
            else return string.Empty;

        }

        public string GetIssueKey()
        {
            // Relies on the issue for the chosen direction having been set. Otherwise the inward
            // branch dereferences a null inwardIssue.
            if (outward)
            {
                return outwardIssue.Key;
            }
            else
            {
                return inwardIssue.Key;
            }
        }
    }
}
