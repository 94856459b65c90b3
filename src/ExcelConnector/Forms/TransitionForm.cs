/*
 * Fetches a named workflow transition for an issue. If the transition has no fields, it runs at
 * once; otherwise the form builds a label and an editable combo box per field and shows itself
 * modally. On Do, each non-blank box is turned into a JIRA value by a factory chosen from the
 * field's schema type. The first refused or failing field stops the send, and the collected values
 * go out with the transition. Initialize sets issueKey, projectName and transition, which the
 * click handlers read later.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ExcelConnector.Api;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Issues.Fields;
using ExcelConnector.Models.Issues.Fields.Factory;
using ExcelConnector.Models.Issues.Fields.Factory.Factories;
using ExcelConnector.Models.Issues.Fields.Factory.Patterns;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Translations;
using log4net;
using Ninject;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Moves an issue through a workflow transition. A transition without fields runs at once;
    /// one with fields first asks for them here.
    /// </summary>
    public partial class TransitionForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IApiFacade apiFacade;
        private string issueKey;
        private string projectName;
        /// <summary>
        /// Its Fields map is keyed by field id, the same keys used in fieldBoxes, so DoButton_Click
        /// can look up each box's metadata.
        /// </summary>
        private Transition transition;
        /// <summary>
        /// One box per transition field, by field id; the allowed values are offered, and any
        /// text can be typed.
        /// </summary>
        private readonly Dictionary<string, ComboBox> fieldBoxes = new Dictionary<string, ComboBox>();

        /// <summary>
        /// Ninject supplies the API facade; nothing else happens until Initialize.
        /// </summary>
        [Inject]
        public TransitionForm(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
            InitializeComponent();
        }

        /// <summary>
        /// Returns once the transition has run, failed, or the form was closed without it.
        /// </summary>
        public void Initialize(string issueKey, string transitionName, string projectName)
        {
            this.issueKey = issueKey;
            this.projectName = projectName;
            try
            {
                transition = apiFacade.GetTransition(issueKey, transitionName);
                // A null Id is read as "no transition with this name for this issue", and the form
                // is never shown.
                if (transition.Id == null)
                {
                    MessageBox.Show(translate.TransitionNotFound, translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A null or empty field map runs the transition straight away with no field values
                // and skips the dialog.
                if (transition.Fields == null || transition.Fields.Count == 0)
                {
                    apiFacade.DoTransition(issueKey, transition.Id, null);
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failed lookup or immediate run is logged and reported, and the form is not
                // shown.
                ShowUnexpectedError(ex);
                return;
            }

            header.Text = issueKey + ": " + transitionName;
            foreach (KeyValuePair<string, MetaField> field in transition.Fields)
            {
                // The asterisk only marks required fields; DoButton_Click skips blank boxes
                // whatever Required says.
                Label label = new Label() { AutoSize = true, Text = field.Value.Name + (field.Value.Required ? " *" : "") };
                ComboBox box = new ComboBox() { Width = 250 };
                // A ComboBox keeps the default DropDown style, so the allowed values are offered
                // but free text is still accepted.
                box.Items.AddRange(field.Value.GetAllowedValues());
                fieldsPanel.Controls.Add(label);
                fieldsPanel.Controls.Add(box);
                fieldBoxes.Add(field.Key, box);
            }
            // ShowDialog blocks until the form closes, which is why Initialize returns only after
            // the dialog ends.
            ShowDialog();
        }

        /// <summary>
        /// Filled boxes are turned into the values JIRA takes by the same field factories that
        /// prepare a row for sending; a value they refuse keeps the form open.
        /// </summary>
        private void DoButton_Click(object sender, EventArgs e)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            foreach (KeyValuePair<string, ComboBox> fieldBox in fieldBoxes)
            {
                string value = fieldBox.Value.Text.Trim();
                // Blank or whitespace-only boxes send nothing for their field.
                if (value.Length == 0)
                {
                    continue;
                }
                MetaField meta = transition.Fields[fieldBox.Key];
                PreparedField prepared;
                try
                {
                    // The factory receives the field id with the trimmed text, plus the field
                    // metadata and project name. An exception here aborts the whole send, and
                    // values prepared so far are discarded.
                    prepared = GetFieldFactory(meta.Schema.Type).PrepareOutgoing(new KeyValuePair<string, string>(fieldBox.Key, value), meta, projectName);
                }
                catch (Exception ex)
                {
                    ShowUnexpectedError(ex);
                    return;
                }
                // A refused value shows the factory's error under the field's name and returns, so
                // nothing is sent and the form stays open for correction.
                if (!prepared.IsValid())
                {
                    MessageBox.Show(prepared.Error, meta.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Fields whose type the factory does not implement are dropped without a message.
                if (prepared.IsImplemented)
                {
                    fields.Add(prepared.Key, prepared.Value);
                }
            }

            try
            {
                // With no collected values, null is passed, matching the no-field path; for
                // example, all boxes blank gives DoTransition(issueKey, id, null).
                apiFacade.DoTransition(issueKey, transition.Id, fields.Count > 0 ? fields : null);
                // Close is reached only on success, so a failed transition leaves the entered
                // values in place for another try.
                Close();
            }
            catch (Exception ex)
            {
                ShowUnexpectedError(ex);
            }
        }

        /// <summary>
        /// The factory FieldsBuilder uses for an existing issue's field of this type.
        /// </summary>
        private IFieldFactory GetFieldFactory(string schemaType)
        {
            // Number gets a fresh instance rather than one from the container. Date and datetime
            // share one factory. Any unlisted type falls back to the string factory, and the array
            // and string factories are set for an existing issue.
            switch (schemaType)
            {
                case FieldTypes.USER:
                    return Ninjector.ninject.Get<UserFieldFactory>();
                case FieldTypes.ARRAY:
                    return Ninjector.ninject.Get<ArrayFieldFactory>().IsNewIssue(false);
                case FieldTypes.NUMBER:
                    return new NumberFieldFactory();
                case FieldTypes.DATE:
                case FieldTypes.DATETIME:
                    return Ninjector.ninject.Get<DateTimeFactory>();
                default:
                    return Ninjector.ninject.Get<SimpleStringFieldFactory>().IsNewIssue(false);
            }
        }

        private void ShowUnexpectedError(Exception ex)
        {
            // The log keeps the message and stack trace, while the user sees only the message
            // inside the translated text.
            log.Error("Transition of " + issueKey + " failed: " + ex.Message);
            log.ErrorStackTrace(ex);
            MessageBox.Show(string.Format(translate.TransitionUnexpectedError, ex.Message), translate.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void CancelTransitionButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
