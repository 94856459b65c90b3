using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ExcelConnector.Api;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Translations;
using log4net;
using Newtonsoft.Json;
using Ninject;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Logs the same work on each of the given issues, with the chosen way of adjusting the
    /// remaining estimate.
    /// </summary>
    public partial class LogWorkForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// JIRA durations: numbers each followed by w, d, h or m, e.g. "1d 4h" or "30m".
        /// </summary>
        private static readonly Regex TIME_DURATION = new Regex(@"^\s*(\d+(\.\d+)?\s*[wdhm]\s*)+$");

        private readonly IApiFacade apiFacade;
        private List<string> issueKeys;

        [Inject]
        public LogWorkForm(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
            InitializeComponent();
        }

        public void Initialize(List<string> issueKeys, string summary)
        {
            this.issueKeys = issueKeys;
            header.Text = string.Join(", ", issueKeys) + " " + summary;
        }

        /// <summary>
        /// Checks the durations first; nothing is sent while one is missing or malformed. A
        /// failure stops at the issue it happened on and keeps the form open.
        /// </summary>
        private void LogButton_Click(object sender, EventArgs e)
        {
            string timeSpent = timeSpentTextBox.Text.Trim();
            if (timeSpent.Length == 0)
            {
                MessageBox.Show(translate.LogWorkTimeSpentRequired, translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            WorkLog type = WorkLog.AUTO;
            string adjustEstimateTime = string.Empty;
            if (existingEstimateRadio.Checked)
            {
                type = WorkLog.LEAVE;
            }
            else if (setToRadio.Checked)
            {
                type = WorkLog.NEW;
                adjustEstimateTime = setToTextBox.Text.Trim();
            }
            else if (reduceByRadio.Checked)
            {
                type = WorkLog.MANUAL;
                adjustEstimateTime = reduceByTextBox.Text.Trim();
            }

            string invalidDuration = null;
            if (!TIME_DURATION.IsMatch(timeSpent))
            {
                invalidDuration = timeSpent;
            }
            else if ((type == WorkLog.NEW || type == WorkLog.MANUAL) && !TIME_DURATION.IsMatch(adjustEstimateTime))
            {
                invalidDuration = adjustEstimateTime;
            }
            if (invalidDuration != null)
            {
                MessageBox.Show(string.Format(translate.LogWorkInvalidTimeDuration, invalidDuration), translate.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string data = JsonConvert.SerializeObject(new
            {
                comment = descriptionTextBox.Text,
                started = FormatStarted(startedPicker.Value),
                timeSpent = timeSpent
            });
            try
            {
                foreach (string issueKey in issueKeys)
                {
                    apiFacade.AddWorkLog(issueKey, data, adjustEstimateTime, type);
                }
            }
            catch (Exception ex)
            {
                log.Error("Cannot log work: " + ex.Message);
                log.ErrorStackTrace(ex);
                MessageBox.Show(ex.Message, translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        /// <summary>
        /// JIRA's form of a start time, with the offset written without a colon, e.g.
        /// "2020-01-02T03:04:00.000+0200".
        /// </summary>
        private string FormatStarted(DateTime started)
        {
            string date = started.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
            return date.Remove(date.LastIndexOf(':'), 1);
        }

        private void CancelLogButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
