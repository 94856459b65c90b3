/*
 * Shows an issue's worklogs in a top-most window with an owner-drawn list box. On load, each
 * worklog's text is measured and, while its height plus top and bottom margins exceeds 255 pixels,
 * cut to half its length with "..." appended. The shortened text is added as a list item, and the
 * widest item sets the horizontal scroll extent. MeasureItem repeats the same shortening test to
 * size each item. DrawItem paints each item offset by the margin and fills the header with the
 * issue key and summary stored by the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ExcelConnector.Constants;
using ExcelConnector.Models.Worklog;
using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    public partial class ViewLogWork : Form
    {
        //Listbox margin
        private int ItemMargin = 5;
        /// <summary>
        /// Worklogs passed to the constructor; Load turns them into list items and the read-only
        /// IssueWorklogs property hands them back.
        /// </summary>
        private IssueWorklogs issueWorklogs;
        private string issueKey;
        private string issueSummary;
        public IssueWorklogs IssueWorklogs { get { return issueWorklogs; } }
        public ViewLogWork(IssueWorklogs issueWorklogs, string issueKey, string issueSummary)
        {
            this.issueWorklogs = issueWorklogs;
            this.issueKey = issueKey;
            this.issueSummary = issueSummary;
            InitializeComponent();
        }

        private void LogWorkListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The header is rewritten on every item paint, before the index check, so it is set
            // even for paints that draw no item; the translated format gets the key, a newline
            // string and the summary as its three arguments.
            header.Text = string.Format(translate.ViewWorklogsIssueHeader, issueKey, "\n", issueSummary);
            // A negative index means there is no item to paint, so the handler stops before it
            // reads Items.
            if (e.Index < 0)
            {
                return;
            }
            ListBox lbSender = sender as ListBox;

            string text = (string)lbSender.Items[e.Index];

            e.DrawBackground();
      
            // A selected item uses the system highlight text brush; SystemBrushes are shared and
            // are not disposed here.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // draw the text in white if selected
                e.Graphics.DrawString(text, Font, SystemBrushes.HighlightText,
                    e.Bounds.Left, e.Bounds.Top + ItemMargin);
            }
            else
            {
                // The item's own fore colour needs a new brush, which the using block disposes
                // after the draw.
                using (SolidBrush br = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(text, Font, br,
                        e.Bounds.Left, e.Bounds.Top + ItemMargin);
                }
            }

            e.DrawFocusRectangle();
        }

        private void LogWorkListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {

            ListBox lbSender = sender as ListBox;

            string text = (string)lbSender.Items[e.Index];

            // Measure string .
            SizeF stringSize = e.Graphics.MeasureString(text, Font);

            // 255 is the largest item height a WinForms list box accepts in variable owner-draw
            // mode, and the margin counts twice for the space above and below. For example, with a
            // 5-pixel margin, a 400-pixel text cut to half its length would need to measure 245
            // pixels or less to stop the loop. The shortened text is used only for measuring; the
            // stored item is not changed here.
            while ((int)stringSize.Height + (2 * ItemMargin) > 255)
            {
                text = text.Substring(0, (text.Length / 2));
                text += "...";
                stringSize = e.Graphics.MeasureString(text, Font);
            }
            if ((int)stringSize.Height + (2 * ItemMargin) > 255)
            {
                e.ItemHeight = 255;
            }
            else
            {
                // For example, text measured 48 pixels high gives an item height of 48 + 10 = 58.
                e.ItemHeight = (int)stringSize.Height + (2 * ItemMargin);
            }
            // The width is reported so that horizontal scrolling covers the full item.
            e.ItemWidth = (int)stringSize.Width;
        }

        private void ViewLogWork_Load(object sender, EventArgs e)
        {
            int maxWidth = 0;
            int temp = 0;
            int height = 0;
    
            string text;

            // Items are added in the order the worklogs come, one list item per worklog.
            foreach (Worklog worklog in issueWorklogs.Worklogs)
            {
                text = worklog.ToString();

                // Text is measured against the list box's client size with NoPrefix, so an
                // ampersand counts as a literal character.
                height = TextRenderer.MeasureText(text, logWorkListBox.Font, logWorkListBox.ClientSize, TextFormatFlags.NoPrefix).Height;

                // This uses the same 255-pixel limit as MeasureItem, so stored items are already
                // shortened before the list box measures them.
                while (height + (2 * ItemMargin) > 255)
                {
                    text = text.Substring(0, (text.Length / 2));
                    text += "...";
                    height = TextRenderer.MeasureText(text, logWorkListBox.Font, logWorkListBox.ClientSize, TextFormatFlags.NoPrefix).Height;
                }

                // The width is measured after shortening, so maxWidth reflects the text that is
                // actually shown.
                temp = TextRenderer.MeasureText(text, logWorkListBox.Font, logWorkListBox.ClientSize, TextFormatFlags.NoPrefix).Width;

                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }

                logWorkListBox.Items.Add(text);
            }
            // HorizontalExtent lets the designer-enabled horizontal scrollbar reach the widest
            // item.
            logWorkListBox.HorizontalExtent = maxWidth;
        }
    }
}
