/*
 * Runs a two-step wizard that moves a set of JIRA issues through one workflow transition at a
 * time. The public constructor asks the connector which actions each issue allows and groups the
 * issues under fixed (old status, action name) pairs, which the first list box shows. Next
 * resolves the transition from the first issue of the chosen group, loads the resolution, fix
 * version and assignee choices, and switches to the confirmation panels. Confirm applies the
 * transition and any comment to every issue in the group, then refreshes the Excel sheet and
 * closes. Back returns to the first step and clears the field choices.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Excel2JIRA.JiraSoapService;

namespace Excel2JIRA
{
    public partial class BulkStatusChangeForm : Form
    {
        /// <summary>
        /// Keys are two-element arrays {old status, action name}, compared by reference, so lookups
        /// must reuse the exact array instances created in populateAvailableActions. A list box
        /// index maps to the entry at the same position via ElementAt, so the dictionary must not
        /// change between filling the list and reading the selection.
        /// </summary>
        private Dictionary<string[], List<RemoteIssue>> availableActions;
        /// <summary>
        /// The workflow action, with its id, matched by name for the chosen group, paired with
        /// every issue that group will transition.
        /// </summary>
        private KeyValuePair<RemoteNamedObject, List<RemoteIssue>> selectedTransition;

        /// <summary>
        /// Builds the controls only and leaves availableActions unset, so Next cannot be used on a
        /// form made this way.
        /// </summary>
        private BulkStatusChangeForm()
        {
            InitializeComponent();
           
        }

        public BulkStatusChangeForm(List<RemoteIssue> issues)
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it fills lbAvailableActions.
            populateAvailableActions(issues);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // With nothing selected, the wizard stays on the first step.
            if (lbAvailableActions.SelectedIndex < 0)
            {
                return;
            }
            // Only the first issue in the group is asked for its actions, and the id found there
            // is later sent for every issue in the group.
            RemoteNamedObject[] actions = InstanceManager.Instance.JiraConnector.GetAvailableActions(availableActions.ElementAt(lbAvailableActions.SelectedIndex).Value[0].key);
            string oldStatus;
            {
                var info = availableActions.ElementAt(lbAvailableActions.SelectedIndex);
                oldStatus = info.Key[0];
                // Key[1] is the action name. The label holds it both for display and for the name
                // matching in Confirm_Click and preparePanel.
                lblTransition.Text = availableActions.ElementAt(lbAvailableActions.SelectedIndex).Key[1];
                foreach (var action in actions)
                {
                    // Matches by display name. For example, the group "Resolved -> Close Issue"
                    // picks the first action named "Close Issue" that the first issue reports.
                    if (lblTransition.Text == action.name)
                    {
                        selectedTransition = new KeyValuePair<RemoteNamedObject, List<RemoteIssue>>(action, availableActions.ElementAt(lbAvailableActions.SelectedIndex).Value);
                        break;
                    }
                }
            }
            populateAffectedIssuesList(selectedTransition.Value);
            // Resolutions, fix versions and assignees are all taken from the first issue of the
            // group, so they reflect only that issue's project and users.
            populateResolutions(availableActions.ElementAt(lbAvailableActions.SelectedIndex).Value[0]);
            populateFixVersions(getProjectKey(availableActions.ElementAt(lbAvailableActions.SelectedIndex).Value[0]));
            populateAssignee(availableActions.ElementAt(lbAvailableActions.SelectedIndex).Value[0]);
            preparePanel(oldStatus, lblTransition.Text);
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            List<RemoteFieldValue> additionalParameters = null;
            // Transitions run only for the action names listed here. Comments and the sheet
            // refresh below run for every action.
            switch (lblTransition.Text)
            {
                case "Start Progress":
                    // Start and Stop Progress send no field values, so any choices on the field
                    // panel are not used for them.
                    foreach (RemoteIssue issue in selectedTransition.Value)
                    {
                        InstanceManager.Instance.JiraConnector.ProgressWorkflowAction(issue.key, selectedTransition.Key.id, null);
                    }
                    break;
                case "Stop Progress":
                    foreach (RemoteIssue issue in selectedTransition.Value)
                    {
                        InstanceManager.Instance.JiraConnector.ProgressWorkflowAction(issue.key, selectedTransition.Key.id, null);
                    }
                    break;
                case "Reopen Issue":
                case "Resolve Issue":
                case "Close Issue":
                    foreach (RemoteIssue issue in selectedTransition.Value)
                    {
                        // Each issue gets its own list, so no field is sent twice.
                        additionalParameters = new List<RemoteFieldValue>();
                        if (cbResolutionL.Checked && cbResolution.SelectedItem != null)
                        {
                            RemoteFieldValue resolutionField = new RemoteFieldValue();
                            resolutionField.id = "resolution";
                            resolutionField.values = new string[] { cbResolution.SelectedItem.ToString() };
                            additionalParameters.Add(resolutionField);
                        }
                        // The assignee field is sent only if it differs from the issue's current
                        // assignee. Issues already assigned to the chosen user get only the
                        // resolution field.
                        if (cbAssignee.Checked && cbAssigneeList.SelectedItem != null && !cbAssigneeList.SelectedItem.Equals(issue.assignee))
                        {
                            RemoteFieldValue assigneeField = new RemoteFieldValue();
                            assigneeField.id = "assignee";
                            assigneeField.values = new string[] { cbAssigneeList.SelectedItem.ToString() };
                            additionalParameters.Add(assigneeField);
                        }
                        // An empty array is sent when no field was chosen, not null as in the
                        // progress cases.
                        InstanceManager.Instance.JiraConnector.ProgressWorkflowAction(issue.key, selectedTransition.Key.id, additionalParameters.ToArray());
                    }
                    break;

            }
            // An empty or whitespace-free blank comment box adds no comment even if the box is
            // ticked. Comments are added after every transition above has run.
            if (cbComment.Checked && tbComment.Text != "")
            {
                foreach (RemoteIssue issue in selectedTransition.Value)
                {
                    RemoteComment comment = new RemoteComment();
                    comment.author = InstanceManager.Instance.JiraConnector.Username;
                    comment.body = tbComment.Text;
                    InstanceManager.Instance.JiraConnector.AddComment(issue.key, comment);
                }
            }
            // Refreshes the sheet once, after all issues are changed, so it shows the new
            // statuses.
            InstanceManager.Instance.ExcelPopulator.RefreshSheet();
            Close();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            pnlOpDetails.Enabled = true;
            pnlConfirm.Visible = false;
            pnlConfirm2.Visible = false;
            btnBack.Visible = false;
            btnNext.Visible = true;
            btnConfirm.Visible = false;
            // Clearing the check boxes fires their CheckedChanged handlers, which disable the
            // matching lists again.
            cbAssignee.Checked = cbResolutionL.Checked = cbComment.Checked = cbFix.Checked = false;
            tbComment.Text = "";
        }

        private void cbResolutionL_CheckedChanged(object sender, EventArgs e)
        {
            if (cbResolutionL.Checked)
            {
                cbResolution.Enabled = true;
            }
            else
            {
                cbResolution.Enabled = false;
            }
        }

        private void cbFix_CheckedChanged(object sender, EventArgs e)
        {
            // The version list stays disabled when the project has no versions, even if the box is
            // ticked.
            if (cbFix.Checked && cbFixList.Items.Count > 0)
            {
                cbFixList.Enabled = true;
            }
            else
            {
                cbFixList.Enabled = false;
            }
        }

        private void cbAssignee_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAssignee.Checked)
            {
                cbAssigneeList.Enabled = true;
            }
            else
            {
                cbAssigneeList.Enabled = false;
            }
        }

        private void cbComment_CheckedChanged(object sender, EventArgs e)
        {
            if (cbComment.Checked)
            {
                tbComment.Enabled = true;
            }
            else
            {
                tbComment.Enabled = false;
            }
        }

        private void populateAffectedIssuesList(List<RemoteIssue> affectedIssues)
        {
            lbAffectedIssues.Items.Clear();
            foreach (var issue in affectedIssues)
            {
                lbAffectedIssues.Items.Add(issue.key);                
            }
        }

        /// <summary>
        /// Assigns each issue to a group by the actions JIRA offers for it. An issue with several
        /// actions joins several groups, and actions other than the five named below are ignored.
        /// </summary>
        private void populateAvailableActions(List<RemoteIssue> issues)
        {
            // Two pairs share the action "Close Issue" and differ only by old status. The "Close
            // Issue" case below chooses between them.
            string[] oldNewInp = new string[] {"In Progress", "Close Issue"};
            string[] oldNewRis = new string[] {"Closed", "Reopen Issue"};
            string[] oldNewSp = new string[] {"In Progress", "Stop Progress"};
            string[] oldNewOp = new string[] {"Open", "Start Progress"};
            string[] oldNewRes = new string[] {"In Progress", "Resolve Issue"};
            string[] oldNewClo = new string[] {"Resolved", "Close Issue"};

            availableActions = new Dictionary<string[], List<RemoteIssue>>();
            availableActions.Add(oldNewInp, new List<RemoteIssue>());
            availableActions.Add(oldNewRis, new List<RemoteIssue>());
            availableActions.Add(oldNewSp, new List<RemoteIssue>());
            availableActions.Add(oldNewOp, new List<RemoteIssue>());
            availableActions.Add(oldNewRes, new List<RemoteIssue>());
            availableActions.Add(oldNewClo, new List<RemoteIssue>());

            RemoteNamedObject[] actions = null;
            foreach (RemoteIssue issue in issues)
            {
                actions = InstanceManager.Instance.JiraConnector.GetAvailableActions(issue.key);
                foreach (RemoteNamedObject action in actions)
                {
                    switch(action.name) {
                        case "Reopen Issue":
                            availableActions[oldNewRis].Add(issue);
                            break;
                        case "Stop Progress":
                            availableActions[oldNewSp].Add(issue);
                            break;
                        case "Start Progress":
                            availableActions[oldNewOp].Add(issue);
                            break;
                        case "Resolve Issue":
                            availableActions[oldNewRes].Add(issue);
                            break;
                        case "Close Issue":
                            // Translates the issue's status id to a name. An issue whose status
                            // reads "Resolved" goes to "Resolved -> Close Issue". Any other
                            // status, not only In Progress, goes to "In Progress -> Close Issue".
                            string status = InstanceManager.Instance.CachedDataProcessor.TranslateStatusID(getProjectKey(issue), issue.status);
                            if (status == "Resolved")
                            {
                                availableActions[oldNewClo].Add(issue);
                            }
                            else
                            {
                                availableActions[oldNewInp].Add(issue);
                            }
                            break;
                    }
                }
            }

            // Drops groups with no issues. The i-- makes the loop read the same position again,
            // since the entry that followed shifted into it after the removal.
            for (int i = 0; i < availableActions.Count; i++)
            {
                var info = availableActions.ElementAt(i);
                if (info.Value.Count == 0)
                {
                    availableActions.Remove(availableActions.ElementAt(i).Key);
                    i--;
                }
            }

            foreach (var pair in availableActions)
            {
                StringBuilder statusOfIssues = new StringBuilder();
                // One line per group, for example "Open -> Start Progress: ABC-1 ABC-7".
                statusOfIssues.Append(pair.Key[0] + " -> " + pair.Key[1] + ":");
                foreach (RemoteIssue issue in pair.Value)
                {
                    statusOfIssues.Append(" " + issue.key);
                }
                lbAvailableActions.Items.Add(statusOfIssues.ToString());
            }

            if (lbAvailableActions.Items.Count > 0)
            {
                // Preselects the first group so that Next works without a click. If no issue
                // allows any of the known actions, the list stays empty.
                lbAvailableActions.SelectedIndex = 0;
            }
        }

        private void populateResolutions(RemoteIssue issue)
        {
            cbResolution.Items.Clear();
            // Resolutions come from the project of the given issue, and the first one is
            // preselected.
            Dictionary<string, RemoteResolution> resolutions = InstanceManager.Instance.JiraConnector.GetResolutions(getProjectKey(issue));
            foreach (var resolution in resolutions)
            {
                cbResolution.Items.Add(resolution.Value.name);
            }
            if (cbResolution.Items.Count > 0)
            {
                cbResolution.SelectedIndex = 0;
            }
        }

        private void populateFixVersions(String projectKey)
        {
            cbFixList.Items.Clear();
            // Reads versions from the cached project data, not from the connector, by the project
            // key taken from the issue key.
            Dictionary<string, RemoteVersion>.ValueCollection versions = InstanceManager.Instance.CachedDataProcessor.cachedProjects[projectKey].versions.Values;
            if (versions != null)
            {
                foreach (var version in versions)
                {
                    cbFixList.Items.Add(version.name);
                }
                if (cbFixList.Items.Count == 0)
                {
                    cbFixList.Enabled = false;
                }
            }
        }

        private void populateAssignee(RemoteIssue issue)
        {
            cbAssigneeList.Items.Clear();
            List<string> users = InstanceManager.Instance.JiraConnector.GetAllIssueUsers(issue.key);
            foreach (var user in users)
            {
                cbAssigneeList.Items.Add(user);
            }
            // IndexOf returns -1 when the current assignee is not among the users, which leaves
            // the list with no selection. Confirm then sends no assignee.
            cbAssigneeList.SelectedIndex = cbAssigneeList.Items.IndexOf(issue.assignee);
        }

        private void preparePanel(string oldStatus, string actionName)
        {
            switch (actionName)
            {
                case "Start Progress":
                    break;
                case "Stop Progress":
                    break;
                case "Reopen Issue":
                    // Reopen cannot change resolution or fix version. Ticking assignee and comment
                    // here fires their handlers, which enable the list and text box.
                    cbResolution.Enabled = cbResolutionL.Enabled = cbFix.Enabled = cbFixList.Enabled = false;
                    cbAssignee.Enabled = cbAssigneeList.Enabled = cbComment.Enabled = tbComment.Enabled = cbComment.Checked = cbAssignee.Checked = true;
                    break;
            }

            // Start and Stop Progress show only the confirmation summary. Every other action also
            // shows the field panel.
            if (actionName != "Start Progress" && actionName != "Stop Progress")
            {
                pnlConfirm2.Visible = true;
            }
            // Disabling the action list stops the selection from changing while the confirm step
            // is shown.
            pnlOpDetails.Enabled = false;
            pnlConfirm.Visible = true;
            btnBack.Visible = true;
            btnNext.Visible = false;
            btnConfirm.Visible = true;
        }

        private string getProjectKey(RemoteIssue issue)
        {
            string projectKey = null;
            // Uses the text before the first hyphen, so "ABC-123" gives "ABC". A key with no
            // hyphen is returned whole.
            if (issue.key.Contains("-"))
            {
                projectKey = issue.key.Substring(0, issue.key.IndexOf('-'));
            }
            else
            {
                projectKey = issue.key;
            }
            return projectKey;
        }
    }
}
