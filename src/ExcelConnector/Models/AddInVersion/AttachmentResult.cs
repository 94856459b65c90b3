/*
 * Attachment lists one page's attachments, reached through Children.Attachment of a Result, and
 * each entry's History.CreatedDate is its upload date.
 */
using System;
using System.Collections.Generic;

namespace ExcelConnector.Models.AddInVersion
{
    public class Attachment
    {
        private List<AttachmentResult> results;

        public List<AttachmentResult> Results { get { return results; } set { results = value; } }
    }

    /// <summary>
    /// One attached installer, with the date it was uploaded.
    /// </summary>
    public class AttachmentResult
    {
        private History history;

        public History History { get { return history; } set { history = value; } }
    }

    public class History
    {
        /// <summary>
        /// Stays DateTime.MinValue when nothing sets it.
        /// </summary>
        private DateTime createdDate;

        public DateTime CreatedDate { get { return createdDate; } set { createdDate = value; } }
    }
}
