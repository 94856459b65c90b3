/*
 * Shows an issue's key, summary and comments in a read-only box, and posts typed text as a new
 * comment. Initialize fills the box and stores the issue key that SendButton_Click posts to, so it
 * must run before sending. After a successful post, the comment returned by the API is appended
 * and the input cleared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ExcelConnector.Api;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Translations;
using log4net;
using Ninject;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Lists an issue's comments and adds new ones; a sent comment is appended to the list.
    /// </summary>
    public partial class ViewCommentsForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// JIRA's default limit for a text field.
        /// </summary>
        private const int MAX_COMMENT_LENGTH = 32767;

        private readonly IApiFacade apiFacade;
        private string issueKey;

        [Inject]
        public ViewCommentsForm(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
            InitializeComponent();
        }

        public ViewCommentsForm Initialize(string issueKey, string summary, List<Comment> comments)
        {
            this.issueKey = issueKey;
            // The summary is appended directly after the formatted header text.
            header.Text = string.Format(translate.ViewCommentsIssueHeader, issueKey) + summary;
            // Comments are appended in list order; a null list throws here.
            comments.ForEach(AddToList);
            return this;
        }

        /// <summary>
        /// Comment.ToString separates its lines with "\n", which a text box on Windows shows only
        /// as Environment.NewLine.
        /// </summary>
        private void AddToList(Comment comment)
        {
            // Converting "\r\n" to "\n" first keeps existing Windows breaks from doubling:
            // "a\r\nb" becomes "a\nb" and then "a\r\nb", not "a\r\r\nb".
            commentsTextBox.AppendText(comment.ToString().Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            string body = newCommentTextBox.Text;
            // Empty or whitespace-only text is refused before any call is made.
            if (string.IsNullOrWhiteSpace(body))
            {
                MessageBox.Show(translate.ViewCommentsCannotBeEmpty, translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Length counts UTF-16 characters; for example, 32768 characters is refused, and the
            // message shows both the limit and the actual length.
            if (body.Length > MAX_COMMENT_LENGTH)
            {
                MessageBox.Show(string.Format(translate.ViewCommentsTooLong, MAX_COMMENT_LENGTH, body.Length), translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The list shows the comment as the API returns it, not the typed text. The input
                // is cleared only after success, so the text survives a failure.
                AddToList(apiFacade.AddComment(issueKey, body));
                newCommentTextBox.Clear();
            }
            catch (Exception ex)
            {
                log.Error("Cannot add comment to " + issueKey + ": " + ex.Message);
                log.ErrorStackTrace(ex);
                // The raw exception message is shown, and the form stays open.
                MessageBox.Show(ex.Message, translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
