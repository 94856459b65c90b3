/*
 * Shows the spreadsheet rows that have changed in a grid, lets the user tick the ones to send, and
 * pushes each ticked row to JIRA as an issue update. populateConfirmationForm rebuilds the grid
 * from the sheet data, so it has to run before Send has anything to read. sendButton_Click first
 * builds a RemoteIssue from every ticked row with prepareIssueFromRow, which calls
 * prepareCustomFieldsForRow and prepareCustomFieldValue for custom columns. It then updates each
 * issue, adds a worklog for its sheet row and refreshes the updated issues in the sheet. Every
 * method here reads the grid's column layout: the Select column first, then one column per sheet
 * header, then the hidden row-index column.
 */
using System;
using Excel2JIRA.Log;
using Excel2JIRA.Constants;
using System.Collections.Generic;
using Excel2JIRA.Properties;
using Excel2JIRA.JiraSoapService;
using System.Globalization;

namespace Excel2JIRA
{
  using System.Windows.Forms;

  /// <summary>
  /// The grid is the only state the methods share; each row carries its sheet row number in the
  /// hidden last column, and Send reads that number back.
  /// </summary>
  public class ConfirmationForm : Form
  {
    /// <summary>
    /// Creates selectColumn and rowIndexColumn but does not add them to the grid;
    /// populateConfirmationForm adds them each time it rebuilds the columns, so their settings such
    /// as TrueValue and Visible carry over between rebuilds.
    /// </summary>
    private void InitializeComponent()
    {
      this.issuesDataGrid = new System.Windows.Forms.DataGridView();
      this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
      this.cancelButton = new System.Windows.Forms.Button();
      this.sendButton = new System.Windows.Forms.Button();
      this.selectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.rowIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.issuesDataGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // issuesDataGrid
      // 
      this.issuesDataGrid.AllowUserToAddRows = false;
      this.issuesDataGrid.AllowUserToDeleteRows = false;
      this.issuesDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.issuesDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.issuesDataGrid.Location = new System.Drawing.Point(12, 36);
      this.issuesDataGrid.Name = "issuesDataGrid";
      this.issuesDataGrid.Size = new System.Drawing.Size(608, 372);
      this.issuesDataGrid.TabIndex = 0;
      // 
      // selectAllCheckBox
      // 
      this.selectAllCheckBox.AutoSize = true;
      this.selectAllCheckBox.Location = new System.Drawing.Point(13, 13);
      this.selectAllCheckBox.Name = "selectAllCheckBox";
      this.selectAllCheckBox.Size = new System.Drawing.Size(70, 17);
      this.selectAllCheckBox.TabIndex = 1;
      this.selectAllCheckBox.Text = "Select All";
      this.selectAllCheckBox.UseVisualStyleBackColor = true;
      this.selectAllCheckBox.CheckedChanged += new System.EventHandler(this.selectAllCheckBox_CheckedChanged);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.Location = new System.Drawing.Point(537, 414);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 2;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // sendButton
      // 
      this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.sendButton.Location = new System.Drawing.Point(12, 414);
      this.sendButton.Name = "sendButton";
      this.sendButton.Size = new System.Drawing.Size(75, 23);
      this.sendButton.TabIndex = 3;
      this.sendButton.Text = "Send";
      this.sendButton.UseVisualStyleBackColor = true;
      this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
      // 
      // selectColumn
      // 
      this.selectColumn.FalseValue = false;
      this.selectColumn.Frozen = true;
      this.selectColumn.HeaderText = "Select";
      this.selectColumn.Name = "selectColumn";
      this.selectColumn.TrueValue = true;
      this.selectColumn.Width = 50;
      // 
      // rowIndexColumn
      // 
      this.rowIndexColumn.Name = "rowIndexColumn";
      this.rowIndexColumn.ReadOnly = true;
      this.rowIndexColumn.Visible = false;
      this.rowIndexColumn.Width = 5;
      // 
      // ConfirmationForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(624, 442);
      this.Controls.Add(this.sendButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.selectAllCheckBox);
      this.Controls.Add(this.issuesDataGrid);
      this.MaximumSize = new System.Drawing.Size(2000, 2000);
      this.MinimumSize = new System.Drawing.Size(200, 200);
      this.Name = "ConfirmationForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Confirm Issues";
      ((System.ComponentModel.ISupportInitialize)(this.issuesDataGrid)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #region
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    private DataGridView issuesDataGrid;
    private CheckBox selectAllCheckBox;
    private Button cancelButton;
    private Button sendButton;
    /// <summary>
    /// Kept as a field so the same column object, with TrueValue set to true, can be re-added on
    /// every rebuild and compared against in sendButton_Click.
    /// </summary>
    private DataGridViewCheckBoxColumn selectColumn;
    /// <summary>
    /// Read-only and hidden; holds the sheet row number of each grid row as a boxed int, which
    /// sendButton_Click unboxes with an (int) cast.
    /// </summary>
    private DataGridViewTextBoxColumn rowIndexColumn;

    public ConfirmationForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Clears and rebuilds the grid from the changed sheet rows, then sizes the form to fit the new
    /// row count.
    /// </summary>
    public void populateConfirmationForm()
    {
      InstanceManager.Instance.ExcelPopulator.TurnOffCellEditMode();
      // Rows and columns are cleared before the two stored column objects are added again, because
      // adding a column that still belongs to the grid throws.
      issuesDataGrid.Rows.Clear();
      issuesDataGrid.Columns.Clear();

      issuesDataGrid.Columns.Add(selectColumn);
      List<string> headers = InstanceManager.Instance.ExcelPopulator.GetAllHeaders();
      foreach (string header in headers)
      {
        // The header text is also used as the column name, so later lookups by localized field
        // name such as Cells["Summary"] find the column.
        issuesDataGrid.Columns.Add(header, header);
      }
      issuesDataGrid.Columns.Add(rowIndexColumn);

      // Both lists are read by the same index i1, so entry i1 of changedSheetColumns must describe
      // the same row as entry i1 of issueFieldsToUpdate.
      List<KeyValuePair<List<string>, int>> issueFieldsToUpdate = InstanceManager.Instance.ExcelPopulator.GetChangedSheetData();
      List<KeyValuePair<List<bool>, int>> changedSheetColumns = InstanceManager.Instance.ExcelPopulator.GetChangedSheetColumns(); // invariant: changedSheetColumns.Count() == issueFieldsToUpdate.Count()

      // Field i2 goes to column i2 + 1 because column 0 is Select; for example, fields ["ABC-1",
      // "Text"] with row 7 fill cells [1,0] and [2,0] and put 7 in the hidden column.
      for (int i1 = 0; i1 < issueFieldsToUpdate.Count; i1++)
      {
        issuesDataGrid.Rows.Add();
        var pair = issueFieldsToUpdate[i1];
        List<string> fields = pair.Key;
        int rowIndex = issueFieldsToUpdate[i1].Value;

        // Needs at least as many flags as fields in the row, otherwise indexing fieldColours[i2]
        // throws.
        List<bool> fieldColours = changedSheetColumns[i1].Key;

        for (int i2 = 0; i2 < fields.Count; i2++)
        {
          issuesDataGrid[i2 + 1, i1].Value = fields[i2];
          // A cell gets COLOR_EDIT where its flag is true and white otherwise.
          issuesDataGrid[i2 + 1, i1].Style.BackColor = fieldColours[i2] ? ExcelConstants.COLOR_EDIT : System.Drawing.Color.White;
          // Making the data cells read-only leaves the Select checkbox as the only cell the user
          // can edit.
          issuesDataGrid[i2 + 1, i1].ReadOnly = true;
        }
        issuesDataGrid[rowIndexColumn.Name, i1].Value = rowIndex;
      }

      // 145 is a constant number representing form elements length on the window. Not changing on dynamic form resizing.

      int height = issuesDataGrid.RowCount * 22 + 145;
      // Each row is allowed 22 pixels on top of 145 pixels of fixed controls. For 10 rows the
      // height is 365, below the 2000 maximum, so the form becomes 365 high. For 100 rows the
      // height is 2345, so the current size is kept. The width never changes here.
      if (height < MaximumSize.Height)
      {
        Size = new System.Drawing.Size(Size.Width, height);
      }
    }

    /// <summary>
    /// Rows are cleared before selectAllCheckBox is unchecked, so the CheckedChanged handler it
    /// fires loops over no rows. Hide keeps the form instance so it can be populated and shown
    /// again.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      InstanceManager.Instance.ExcelPopulator.TurnOffCellEditMode();
      issuesDataGrid.Rows.Clear();
      issuesDataGrid.Columns.Clear();
      selectAllCheckBox.Checked = false;
      Hide();
    }

    /// <summary>
    /// Works in three phases. It collects the ticked rows, builds a RemoteIssue for each, then
    /// sends each one to JIRA. Any exception in the building phase stops everything before a single
    /// update is sent.
    /// </summary>
    private void sendButton_Click(object sender, EventArgs e)
    {
      InstanceManager.Instance.ExcelPopulator.TurnOffCellEditMode();
      List<int> rowsSelected = new List<int>();
      for (int i = 0; i < issuesDataGrid.Rows.Count; i++)
      {
        // Calling Equals on TrueValue rather than on the cell value copes with cells that were
        // never ticked and still hold null; those count as not selected.
        if (selectColumn.TrueValue.Equals(issuesDataGrid[selectColumn.Name, i].Value))
        {
          rowsSelected.Add(i);
        }
      }

      Dictionary<RemoteIssue, int> issuesPrepared = new Dictionary<RemoteIssue, int>();
      // Holds grid row indices in the order the issues were prepared; the update loop pairs them
      // with dictionary entries by position through j.
      List<int> rowsPreparedIndexList = new List<int>();

      RemoteIssue preparedIssue;

      foreach (int row in rowsSelected)
      {
        preparedIssue = null;
        try
        {
          preparedIssue = prepareIssueFromRow(row);
        }
        catch (Exception exc)
        {
          Logger.WriteLog(LogLevel.ERROR, "ERROR4: " + exc.Message);
          Logger.WriteLog(LogLevel.ERROR, "ERROR4ST: " + exc.StackTrace);
          Mainframe.summaryForm.printMessage("ERROR4: " + exc.Message);
          Mainframe.summaryForm.ShowDialog();
          // Returning here leaves the form open and sends nothing, even for rows that were built
          // before the one that failed.
          return;
        }

        // The sheet row number, not the grid row index, is stored with the issue and later passed
        // to AddWorklog.
        int issueRowNumber = (int)issuesDataGrid[rowIndexColumn.Name, row].Value;

        issuesPrepared.Add(preparedIssue, issueRowNumber);
        rowsPreparedIndexList.Add(row);
      }

      Dictionary<RemoteIssue, int> updatedIssues = new Dictionary<RemoteIssue, int>();

      int j = 0;
      foreach (var issuePreparedPair in issuesPrepared)
      {
        try
        {
          List<string> fieldsToBeUpdated = InstanceManager.Instance.JiraConnector.GetRequiredFields(
            new[] { issuePreparedPair.Key.key });

          // Receives the grid and the grid row index as well as the prepared issue, so the
          // connector can read the row's cells directly.
          RemoteIssue updatedIssue = InstanceManager.Instance.JiraConnector.UpdateIssue(
            issuePreparedPair.Key,
            issuesDataGrid,
            rowsPreparedIndexList[j], fieldsToBeUpdated);

          // The worklog is added before the result is checked, so it runs even when UpdateIssue
          // returns null.
          InstanceManager.Instance.ExcelPopulator.AddWorklog(issuePreparedPair.Value);

          j++;
          if (updatedIssue == null)
          {
            // A null result only shows a message; that key is left out of the sheet refresh and
            // the loop goes on to the next issue.
            MessageBox.Show("Issue " + issuePreparedPair.Key.key + " has not been updated.");
          }
          else
          {
            updatedIssues.Add(updatedIssue, issuePreparedPair.Value);
          }
        }
        catch (Exception ex)
        {
          Logger.WriteLog(LogLevel.ERROR, "ERROR5: " + ex.Message);
          Logger.WriteLog(LogLevel.ERROR, "ERROR5ST: " + ex.StackTrace);
          Mainframe.summaryForm.printMessage("ERROR5: " + ex.Message);
          Mainframe.summaryForm.ShowDialog();
          // Issues updated before the failure stay updated, but RefreshUpdatedIssues is skipped
          // and the form stays open.
          return;
        }
      }

      List<string> updatedIssueKeys = new List<string>();
      foreach (var pair in updatedIssues)
      {
        updatedIssueKeys.Add(pair.Key.key);
      }
      // Only keys whose update returned an issue are refreshed in the sheet.
      InstanceManager.Instance.ExcelPopulator.RefreshUpdatedIssues(updatedIssueKeys);
      // Unchecking fires the handler, which sets every Select cell back to false while the rows
      // are still in the grid.
      selectAllCheckBox.Checked = false;
      Hide();
    }

    /// <summary>
    /// Builds a RemoteIssue from one grid row, looking up each column through LocaleUserFieldsInv.
    /// Failures in key, project, summary or issue type propagate and abort the send. The other
    /// fields are each wrapped so that a missing column or an empty cell only logs and leaves that
    /// field unset. The exception is status, where a WebException still propagates.
    /// </summary>
    private RemoteIssue prepareIssueFromRow(int rowNumber)
    {
      RemoteIssue issue = new RemoteIssue();
      string projectKey = null;
      string key = null;

      // get and handle all required fields : key, summary, project, type
      try
      {
        // A missing mapping throws KeyNotFoundException, and a null cell value throws on ToString;
        // either one aborts preparation for the row.
        key = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Key"]
          ].Value.ToString();
        issue.key = key;

        // Without a Project column the project comes from the issue already in JIRA. Summary and
        // type do the same, so a sheet lacking all three headers makes three GetIssue calls.
        if (ExcelConstants.IsHeaderAvailable("Project") == true)
        {
          string project = issuesDataGrid.Rows[rowNumber].Cells[
            ExcelConstants.LocaleUserFieldsInv["Project"]
            ].Value.ToString();
          projectKey = InstanceManager.Instance.CachedDataProcessor.TranslateProjectName(project);
          issue.project = projectKey;
        }
        else
        {
          issue.project = InstanceManager.Instance.JiraConnector.GetIssue(key).project;
          projectKey = issue.project;
        }

        if (ExcelConstants.IsHeaderAvailable("Summary") == true)
        {
          issue.summary = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Summary"]
          ].Value.ToString();
        }
        else
        {
          issue.summary = InstanceManager.Instance.JiraConnector.GetIssue(key).summary;
        }

        if (ExcelConstants.IsHeaderAvailable("Issue Type") == true)
        {
          string issueTypeName = issuesDataGrid.Rows[rowNumber].Cells[
            ExcelConstants.LocaleUserFieldsInv["Issue Type"]
            ].Value.ToString();
          // Translates the type name to an id using the issue key; that id is later passed as
          // issueTypeID to prepareCustomFieldsForRow.
          issue.type = InstanceManager.Instance.JiraConnector.GetIssueTypeIdByName(issueTypeName, issue.key);
        }
        else
        {
          issue.type = InstanceManager.Instance.JiraConnector.GetIssue(key).type;
        }
      }
      catch (Exception)
      {
        // if some required field does not exists - throw exception -> row not added to issue list
        throw ;
      }
      //... ending handling

      // handle predefined fields

      // -- rest of predefined fields -->
      // get description
      try
      {
        issue.description = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Description"]
          ].Value.ToString();
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm description field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      //get priority
      try
      {
        string priority = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Priority"]
          ].Value.ToString();
        issue.priority = priority;
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm priority field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get and handle status
      try
      {
        string status = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Status"]
          ].Value.ToString();
        // Only network failures are re-thrown, so a lost connection aborts the whole send while a
        // status that cannot be translated is only logged.
        issue.status = InstanceManager.Instance.CachedDataProcessor.TranslateAvailableStatusName(key, status);
      }
      catch (System.Net.WebException)
      {
        throw ;
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm status field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get and handle resolution 
      try
      {
        string resolution = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Resolution"]
          ].Value.ToString();
        // Uses projectKey, so the resolution depends on the project found above.
        issue.resolution = InstanceManager.Instance.CachedDataProcessor.TranslateResolutionName(projectKey, resolution);
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm resolution field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get due date
      try
      {
        string dueDate = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Due Date"]
          ].Value.ToString();
        // An empty cell leaves duedate unset. Otherwise the text is parsed with the current
        // culture's date rules, and text that cannot be parsed is logged and skipped.
        if (!string.IsNullOrEmpty(dueDate))
          issue.duedate = Convert.ToDateTime(dueDate);
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm resolution field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get and handle components
      try
      {
        // The cell is split on commas without trimming, so "A, B" passes " B" with its leading
        // space to TranslateComponentName.
        string[] components = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Component/s"]
          ].Value.ToString().Split(',');

        List<RemoteComponent> componentsObjectList = new List<RemoteComponent>();
        foreach (string component in components)
        {
          string translatedComponentName;
          translatedComponentName = InstanceManager.Instance.CachedDataProcessor.TranslateComponentName(projectKey, component);
          // Names the translator returns null for are dropped. The rest are looked up in the
          // cached project's components by their translated name, and a missing cache entry
          // throws, which leaves components unset.
          if (translatedComponentName != null)
          {
            RemoteComponent remoteComponent = InstanceManager.Instance.CachedDataProcessor.cachedProjects[projectKey].components[translatedComponentName];
            componentsObjectList.Add(remoteComponent);
          }
        }
        issue.components = componentsObjectList.ToArray();
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm components field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get ane handle fix versions
      try
      {
        // Same pattern as components, checked against the cached project's versions.
        string[] fixVersions = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Fix Version/s"]
          ].Value.ToString().Split(',');

        List<RemoteVersion> fixVersionObjectList = new List<RemoteVersion>();
        foreach (string fixVersion in fixVersions)
        {
          string translatedVersionName;
          translatedVersionName = InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, fixVersion);
          if (translatedVersionName != null)
          {
            RemoteVersion remoteComponent = InstanceManager.Instance.CachedDataProcessor.cachedProjects[projectKey].versions[translatedVersionName];
            fixVersionObjectList.Add(remoteComponent);
          }
        }
        issue.fixVersions = fixVersionObjectList.ToArray();
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm fix version field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get ane handle affected versions
      try
      {
        // Same pattern as fix versions, filling affectsVersions.
        string[] affectedVersions = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Affects Version/s"]
          ].Value.ToString().Split(',');

        List<RemoteVersion> affectedVersionObjectList = new List<RemoteVersion>();
        foreach (string affectedVersion in affectedVersions)
        {
          string translatedVersionName;
          translatedVersionName = InstanceManager.Instance.CachedDataProcessor.TranslateVersionName(projectKey, affectedVersion);
          if (translatedVersionName != null)
          {
            RemoteVersion remoteComponent = InstanceManager.Instance.CachedDataProcessor.cachedProjects[projectKey].versions[translatedVersionName];
            affectedVersionObjectList.Add(remoteComponent);
          }
        }
        issue.affectsVersions = affectedVersionObjectList.ToArray();
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm affected version field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling
      // <-- end part "rest of predefined fields"

      // handle custom fields
      try
      {
        // Uses issue.type, the id set above. A failure is logged at ERROR level and leaves
        // customFieldValues unset, but the issue is still returned.
        RemoteCustomFieldValue[] customFields = prepareCustomFieldsForRow(rowNumber, projectKey, issue.type);
        issue.customFieldValues = customFields;
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.ERROR, "ERROR ConfirmationForm custom field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //... ending handling

      //get and set assignee
      try
      {
        // The cell holds a full name, which is mapped to a username before it is assigned.
        issue.assignee = InstanceManager.Instance.JiraConnector.GetUsernameByFullName(issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Assignee"]
          ].Value.ToString());
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm assignee field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      // get and handle environment
      try
      {
        issue.environment = issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Environment"]
          ].Value.ToString();
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm environment field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling

      //get and set reporter
      try
      {
        // The reporter's full name goes through the same mapping as the assignee.
        issue.reporter = InstanceManager.Instance.JiraConnector.GetUsernameByFullName(issuesDataGrid.Rows[rowNumber].Cells[
          ExcelConstants.LocaleUserFieldsInv["Reporter"]
          ].Value.ToString());
      }
      catch (Exception exc)
      {
        Logger.WriteLog(LogLevel.DEBUG, "ERROR ConfirmationForm reporter field: " + exc.Message + "; ST: "
          + exc.StackTrace);
      }
      //...ending handling
      return issue;
    }

    /// <summary>
    /// Builds an issue by walking the sheet headers. Key and Project are set first because the
    /// Issue Type and Status cases read issue.project and issue.key. Throws if key, project,
    /// summary or type is still null at the end.
    /// </summary>
    private RemoteIssue prepareIssueFromRow2(int rowNumber)
    {
      RemoteIssue issue = new RemoteIssue();

      // since user fields could be modified by user, we better walk through localized keys in the viseversa manner
      setFieldForIssue(ref issue, rowNumber, "Key");
      setFieldForIssue(ref issue, rowNumber, "Project");

      // get all available headers
      List<String> headers = InstanceManager.Instance.ExcelPopulator.GetAllHeaders();
      // leave out the key and project headers, they are already handled
      headers.Remove(ExcelConstants.LocaleUserFieldsInv["Key"]);
      // List.Remove drops only the first matching header, so the Key and Project columns are not
      // handled a second time in the loop.
      headers.Remove(ExcelConstants.LocaleUserFieldsInv["Project"]);

      // working with "rest" predefined fields
      foreach (string header in headers)
      {
        setFieldForIssue(ref issue, rowNumber, header);
      }

      if (issue.key == null || issue.project == null || issue.summary == null || issue.type == null)
        throw new System.Exception();

      return issue;
    }

    /// <summary>
    /// Maps a column name to its canonical field name through LocaleUserFields, falling back to the
    /// name itself, then writes the matching issue field from the row's cell.
    /// </summary>
    private void setFieldForIssue(ref RemoteIssue issue, int rowNumber, string columnName)
    {
      string localizedColumnName = columnName;

      if (ExcelConstants.LocaleUserFields.ContainsKey(columnName))
        localizedColumnName = ExcelConstants.LocaleUserFields[columnName];

      // find jira field name by its localized name
      switch (localizedColumnName)
      {
        case "Project":
          {
            string project = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
            string projectKey = InstanceManager.Instance.CachedDataProcessor.TranslateProjectName(project);
            issue.project = projectKey;
          }
          break;
        case "Key":
          string key = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          issue.key = key;
          break;
        case "Summary":
          issue.summary = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        case "Issue Type":
          {
            string issueTypeName = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();

            // ref object type changed from different fields
            issue.type = InstanceManager.Instance.CachedDataProcessor.TranslateIssueTypeName(issue.project, issueTypeName);
          }
          break;
        case "Description":
          issue.description = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        case "Priority":
          issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        case "Status":
          {
            // set issue to this state
            string status = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
            // Reads issue.key, which prepareIssueFromRow2 sets before the loop.
            issue.status = InstanceManager.Instance.CachedDataProcessor.TranslateAvailableStatusName(issue.key, status);
          }
          break;
        case "Resolution":
          issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        case "Due Date":
          {
            string dueDate = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
            if (!string.IsNullOrEmpty(dueDate))
              issue.duedate = Convert.ToDateTime(dueDate);
          }
          break;
        case "Component/s":
          break;
        case "Fix Version/s":
          break;
        case "Affects Version/s":
          break;
        case "Assignee":
          issue.assignee = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        case "Environment":
          issue.environment = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        case "Reporter":
          issue.reporter = issuesDataGrid.Rows[rowNumber].Cells[columnName].Value.ToString();
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// Scans every header column, skipping index 0 (Select) and the last index (the hidden row
    /// number). For example, 7 columns give i = 1 to 5. A header counts as a custom field only when
    /// TranslateCustomFieldName returns an id for this project and issue type.
    /// </summary>
    private RemoteCustomFieldValue[] prepareCustomFieldsForRow(int rowNumber, string projectKey, string issueTypeID)
    {
      List<RemoteCustomFieldValue> customFields = new List<RemoteCustomFieldValue>();

      for (int i = 1; i < issuesDataGrid.Columns.Count - 1; i++)
      {
        string customFieldName = issuesDataGrid.Columns[i].HeaderText;
        string customFieldTranslatedKey = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldName(projectKey, issueTypeID, customFieldName);
        if (customFieldTranslatedKey != null)
        {
          string customFieldType = InstanceManager.Instance.JiraConnector.GetCustomFieldType(customFieldName);
          // A null cell throws here, and the caller catches it, so every custom field for the row
          // is lost.
          string fieldValue = issuesDataGrid[i, rowNumber].Value.ToString();

          RemoteCustomFieldValue thisCustomField = new RemoteCustomFieldValue();
          // key holds the column's display name while customfieldId holds the translated id.
          thisCustomField.key = customFieldName;
          thisCustomField.customfieldId = customFieldTranslatedKey;
          thisCustomField.values = prepareCustomFieldValue(customFieldType, fieldValue);
          // A null result means the type is unsupported or the number would not parse, so that
          // field is left out.
          if (thisCustomField.values != null)
            customFields.Add(thisCustomField);
        }
      }

      return customFields.ToArray();
    }

    /// <summary>
    /// Turns the cell text into the value array for one custom field type, returning null for
    /// unsupported types or numbers that cannot be parsed.
    /// </summary>
    private string[] prepareCustomFieldValue(string customFieldType, string fieldValue)
    {
      List<string> preparedFieldValues = new List<string>();

      switch (customFieldType)
      {
        case "SelectCFType":
          preparedFieldValues.Add(fieldValue);
          break;

        // An empty cell yields a single empty string. Otherwise the text is split on commas
        // without trimming, so "a,b" gives two values.
        case "MultiSelectCFType":
          if (string.IsNullOrEmpty(fieldValue))
          {
            preparedFieldValues.Add("");
            break;
          }
          string[] fieldValues = fieldValue.Split(',');
          foreach (string val in fieldValues)
          {
            preparedFieldValues.Add(val);
          }
          break;

        // Each comma-separated full name is mapped to a username in turn.
        case "MultiUserCFType":
          if (string.IsNullOrEmpty(fieldValue))
          {
            preparedFieldValues.Add("");
            break;
          }
          string[] fieldValuesList = fieldValue.Split(',');
          foreach (string val in fieldValuesList)
          {
            preparedFieldValues.Add(InstanceManager.Instance.JiraConnector.GetUsernameByFullName(val));
          }
          break;

        case "DateCFType":
          if (!string.IsNullOrEmpty(fieldValue))
          {
            // The cell is parsed with the current culture, then written in the configured
            // DateFormat using the date names and separators of the JIRA user's locale.
            DateTimeFormatInfo dtfi = new CultureInfo(InstanceManager.Instance.JiraConnector.UserLocale, false).DateTimeFormat;
            DateTime dateField = Convert.ToDateTime(fieldValue);
            string dateFieldToAdd = dateField.ToString(Settings.Default.DateFormat.ToString(), dtfi);
            preparedFieldValues.Add(dateFieldToAdd);
          }
          else
          {
            preparedFieldValues.Add("");
          }
          break;

        case "DateTimeCFType":
          if (!string.IsNullOrEmpty(fieldValue))
          {
            DateTimeFormatInfo dtfi = new CultureInfo(InstanceManager.Instance.JiraConnector.UserLocale, false).DateTimeFormat;
            // A CultureInfo built with new can be modified. Empty designators are filled so that
            // any AM/PM specifier in DateTimeFormat produces text.
            if (string.Equals("", dtfi.AMDesignator))
              dtfi.AMDesignator = "AM";
            if (string.Equals("", dtfi.PMDesignator))
              dtfi.PMDesignator = "PM";
            DateTime dateTimeField = Convert.ToDateTime(fieldValue);
            string dateTimeFieldToAdd = dateTimeField.ToString(Settings.Default.DateTimeFormat, dtfi);
            preparedFieldValues.Add(dateTimeFieldToAdd);
          }
          else
          {
            preparedFieldValues.Add("");
          }
          break;

        // no special processing needed
        case "RenderableTextCFType":
        case "TextAreaCFType":
          preparedFieldValues.Add(fieldValue);
          break;

        case "UserCFType":
          if (!string.IsNullOrEmpty(fieldValue))
            preparedFieldValues.Add(InstanceManager.Instance.JiraConnector.GetUsernameByFullName(fieldValue));
          else
          {
            preparedFieldValues.Add("");
          }
          break;

        case "NumberCFType":
          if (!string.IsNullOrEmpty(fieldValue))
          {
            try
            {
              // Parsing and formatting both use the current culture, so "007" becomes "7", while
              // "abc" makes the method return null and the field is dropped.
              double number = double.Parse(fieldValue);
              fieldValue = number.ToString();
              preparedFieldValues.Add(fieldValue);
            }
            catch (Exception)
            {
              return null;
            }
          }
          else
          {
            preparedFieldValues.Add("");
          }
          break;

        default:
          return null;
      }

      return preparedFieldValues.ToArray();
    }

    /// <summary>
    /// For fields with options, returns null if any option has child options. Otherwise it keeps
    /// each newline-separated line for which the translator returns non-null; the cell text is
    /// stored, not the translation. For fields without options, it stores each line's translation.
    /// </summary>
    private RemoteCustomFieldValue prepareSingleCustomField(string projectKey, RemoteCustomField customField, string value)
    {
      RemoteCustomFieldValue preparedCustomField = new RemoteCustomFieldValue();

      if (customField.options.Length > 0)
      {
        foreach (RemoteOption option in customField.options)
        {
          if (option.childOptions.Length > 0)
            return null;
        }

        preparedCustomField.customfieldId = customField.id;
        List<string> optionList = new List<string>();
        foreach (string option in value.Split('\n'))
        {
          string translatedOption = InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldOptionName(customField, option);
          if (translatedOption != null)
          {
            optionList.Add(option);
          }
        }
        preparedCustomField.values = optionList.ToArray();
      }
      else if (customField.options.Length == 0)
      {
        preparedCustomField.customfieldId = customField.id;
        List<string> valuesList = new List<string>();
        foreach (string val in value.Split('\n'))
        {
          valuesList.Add(InstanceManager.Instance.CachedDataProcessor.TranslateCustomFieldVauleName(projectKey, val, customField.typeName));
        }
        preparedCustomField.values = valuesList.ToArray();
      }

      return preparedCustomField;
    }

    /// <summary>
    /// Sets every row's Select cell to match the checkbox. Because the handler also fires when code
    /// changes Checked, it runs on Cancel and after Send too.
    /// </summary>
    private void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (selectAllCheckBox.Checked)
      {
        for (int i = 0; i < issuesDataGrid.Rows.Count; i++)
        {
          issuesDataGrid[selectColumn.Name, i].Value = true;
        }
      }
      else
      {
        for (int i = 0; i < issuesDataGrid.Rows.Count; i++)
        {
          issuesDataGrid[selectColumn.Name, i].Value = false;
        }
      }
    }
  }
}
