/*
 * Converts issue field data in both directions between server values and spreadsheet cell text.
 * GetFields looks up each raw value's schema type in the field metadata, picks a factory and
 * resolves a display Field; GetOutgoingFields loads create or edit metadata for the row, has a
 * factory prepare each cell, and collects the results into a payload. On the outgoing path,
 * estimate columns are folded into one nested time tracking entry and the sprint field is dropped
 * for sub-tasks. A failure on one field is logged and the loop goes on to the next field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ExcelConnector.Constants;
using ExcelConnector.Extensions;
using ExcelConnector.Models.Issues.Fields.Factory;
using ExcelConnector.Models.Issues.Fields.Factory.Factories;
using ExcelConnector.Models.Issues.Fields.Factory.Patterns;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Services.Interfaces;
using ExcelConnector.Translations;
using ExcelConnector.Utils;
using Newtonsoft.Json;
using Ninject;

namespace ExcelConnector.Models.Issues.Fields
{
	public class FieldsBuilder
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Source of all metadata used here: all fields, create and edit meta, issue type lookup
		/// and the sprint field key.
		/// </summary>
		private readonly IMetaService metaService;
        private readonly ILoggedInUserService loggedInUserService;

        public FieldsBuilder(IMetaService metaService, ILoggedInUserService loggedInUserService)
		{
			this.metaService = metaService;
            this.loggedInUserService = loggedInUserService;
        }


		/// <summary>
		/// Returns an empty Field for null values and for empty or unhandled schema types, so the
		/// cell is cleared instead of left out; keys with no metadata, and keys whose handling
		/// throws, get no entry at all.
		/// </summary>
		public Dictionary<string, Field> GetFields(Dictionary<string, object> notMappedFields)
		{
			Dictionary<string, Field> mappedFields = new Dictionary<string, Field>();

			Dictionary<string, MetaField> metaFields = metaService.GetAllFields();

			foreach (var actualField in notMappedFields)
			{
				try
				{
					IFieldFactory fieldFactory = null;


					if (actualField.Value == null)
					{
						if (new DebugController().IsOn()) log.Warn("Can't find value for field " + actualField.Key + ", skipping");
						mappedFields.Add(actualField.Key, new Field());
						continue;
					}

					// Handled before the meta lookup so it works even without metadata; the raw
					// value is parsed as JSON holding a key.
					if (actualField.Key.Equals("parent"))
					{
						Patterns.FieldWithKey fieldWithKey = JsonConvert.DeserializeObject<FieldWithKey>(actualField.Value.ToString());
						mappedFields.Add(actualField.Key, new Field(fieldWithKey.ResolveViewable()).RemoveExcelFormulaMarker());
						continue;
					}

					if (!metaFields.ContainsKey(actualField.Key))
					{
						if (new DebugController().IsOn()) log.Debug("Can't find meta for field " + actualField.Key + ", skipping");
						continue;
					}

					Schema schema = metaFields[actualField.Key].Schema;

					if (string.IsNullOrEmpty(schema.Type))
					{
						mappedFields.Add(actualField.Key, new Field());
						continue;
					}

					// Types not listed, such as comments or attachments, hit default and become an
					// empty Field below.
					switch (schema.Type)
					{
						case FieldTypes.STRING:
						case FieldTypes.OPTION:
						case FieldTypes.OPTION_WITH_CHILD:
							fieldFactory = Ninjector.ninject.Get<SimpleStringFieldFactory>();
							break;
						case FieldTypes.ANY:
							fieldFactory = Ninjector.ninject.Get<AnyFieldFactory>();
							break;
						case FieldTypes.USER:
							fieldFactory = Ninjector.ninject.Get<UserFieldFactory>();
							break;
						case FieldTypes.RESOLUTION:
						case FieldTypes.PRIORITY:
						case FieldTypes.VERSION:
						case FieldTypes.ISSUE_TYPE:
						case FieldTypes.SECURITY_LEVEL:
						case FieldTypes.PROJECT:
						case FieldTypes.GROUP:
						case FieldTypes.STATUS:
							fieldFactory = new FieldWithNameFactory();
							break;
						case FieldTypes.NUMBER:
							fieldFactory = new NumberFieldFactory();
							break;
						case FieldTypes.ISSUE_LINK:
							fieldFactory = new FieldWithKeyFactory();
							break;
						case FieldTypes.COMMENTS_PAGE:
							fieldFactory = new CommentsFieldFactory();
							break;
                        case FieldTypes.ARRAY:
                            fieldFactory = Ninjector.ninject.Get<ArrayFieldFactory>();
                            break;
						case FieldTypes.DATETIME:
						case FieldTypes.DATE:
							// Built directly with the logged-in user service here, while the
							// outgoing path takes it from the container.
							fieldFactory = new DateTimeFactory(loggedInUserService);
							break;
						default:
							break;
					}

					// RemoveExcelFormulaMarker runs on every resolved value, so text such as
					// "=12.03" is stored as " =12.03" and stays text.
					if (fieldFactory == null) mappedFields.Add(actualField.Key, new Field());
					else mappedFields.Add(actualField.Key, fieldFactory.Resolve(actualField, schema).RemoveExcelFormulaMarker());
				}
				catch (Exception e)
				{
					// The failing field is skipped and gets no entry in the result.
					log.Error(string.Format(translate.FieldsBuilderUnexpectedError, actualField.Key, actualField.Value, e.Message));
					log.Error(e.StackTrace);
				}
			}
			return mappedFields;
		}

		public Dictionary<string, object> GetOutgoingFields(Dictionary<string, string> issueFields)
		{
			var mappedFields = new Dictionary<string, object>();
			// The three row keys read here must be present; a missing one throws before the
			// per-field try block.
			var isNewIssue = issueFields[FieldTypes.ISSUE_KEY].Equals("%");
			var metaFields = GetMeta(isNewIssue, issueFields[FieldTypes.ISSUE_KEY], issueFields[FieldTypes.PROJECT],
				issueFields[FieldTypes.ISSUE_TYPE]);

			var timeTrackingFields = new Dictionary<string, object>();

		    var isSubtask = IsSubtask(issueFields[FieldTypes.PROJECT], issueFields[FieldTypes.ISSUE_TYPE]);

            foreach (var actualField in issueFields)
			{
				try
				{
					IFieldFactory fieldFactory = null;


					// Estimates never go through a factory; without time tracking metadata they
					// are dropped. Example: timeoriginalestimate "2d" is stored under
					// originalEstimate in the nested dictionary.
					if (IsTimeEstimate(actualField.Key))
					{
						if (metaFields.ContainsKey(FieldTypes.TIME_TRACKING))
						{
							if (actualField.Key.Equals(FieldTypes.TIME_ORIGINAL_ESTIMATE))
							{
								timeTrackingFields.Add(FieldTypes.ORIGINAL_ESTIMATE, MapOriginalTimeEstimate(actualField));
							}
							else
							{
								timeTrackingFields.Add(FieldTypes.REMAINING_ESTIMATE, MapRemainingEstimate(actualField));
							}
						}

						continue;
					}

					// Columns without metadata are skipped, except parent, which gets a
					// string-typed meta added to the metadata dictionary in use.
					if (!metaFields.ContainsKey(actualField.Key))
					{
						if (actualField.Key.Equals(FieldTypes.PARENT))
						{
							var meta = new MetaField();
							Schema schema = new Schema()
							{
								Type = FieldTypes.STRING
							};
							meta.Schema = schema;
							metaFields.Add(FieldTypes.PARENT, meta);
						}
						else
						{
							continue;
						}
					}


					// A schema type not listed leaves the factory null, and that field is not
					// sent.
					switch (metaFields[actualField.Key].Schema.Type)
					{
						case FieldTypes.OPTION:
						case FieldTypes.OPTION_WITH_CHILD:
						case FieldTypes.STRING:
						case FieldTypes.PRIORITY:
						case FieldTypes.RESOLUTION:
						case FieldTypes.VERSION:
						case FieldTypes.SECURITY_LEVEL:
						case FieldTypes.ISSUE_TYPE:
						case FieldTypes.PROJECT:
						case FieldTypes.ANY:
							// The new-issue flag lets the string and array factories prepare
							// values differently for create and edit.
							fieldFactory = Ninjector.ninject.Get<SimpleStringFieldFactory>().IsNewIssue(isNewIssue);
							break;
						case FieldTypes.NUMBER:
							fieldFactory = new NumberFieldFactory();
							break;
						case FieldTypes.DATETIME:
						case FieldTypes.DATE:
							fieldFactory = Ninjector.ninject.Get<DateTimeFactory>();
							break;
                        case FieldTypes.ARRAY:
                            fieldFactory = Ninjector.ninject.Get<ArrayFieldFactory>().IsNewIssue(isNewIssue);
                            break;
						case FieldTypes.USER:
							fieldFactory = Ninjector.ninject.Get<UserFieldFactory>();
							break;
						case FieldTypes.ISSUE_LINK:
						case FieldTypes.TIME_TRACKING:
							fieldFactory = new FieldWithKeyFactory();
							break;
						case FieldTypes.GROUP:
							fieldFactory = new FieldWithNameFactory();
							break;
						default:
							break;
					}



					if (fieldFactory != null)
					{
						PreparedField preparedField = fieldFactory.PrepareOutgoing(actualField,
							metaFields[actualField.Key], issueFields[FieldTypes.PROJECT]);

						// The prepared key, which may differ from the column key, is used here. An
						// invalid field is stored whole under a prefixed column key so callers can
						// find the failure; a valid but unimplemented field is only logged.
						if (preparedField.IsValid() && preparedField.IsImplemented)
						{
							mappedFields.Add(preparedField.Key, preparedField.Value);
                        }
						
						if(!preparedField.IsValid())
                        {
							mappedFields.Add("_EC_FAILED_ISSUE_MAPPING_" + actualField.Key, preparedField);
                        }

						if (!preparedField.IsImplemented)
						{
							if (new DebugController().IsOn()) log.Warn(string.Format("Field {0} is not mapped. Schema Type: {1}, Custom: {2}, System: {3} Items: {4}",
				 				actualField.Key, metaFields[actualField.Key].Schema.Type, metaFields[actualField.Key].Schema.Custom,
				 				metaFields[actualField.Key].Schema.System, metaFields[actualField.Key].Schema.Items));
						}
					}
				}
				catch (Exception e)
				{
					log.Error("Unexpected error: " + e.Message);
					log.ErrorStackTrace(e);
					// A message box is shown for each failing field, and the next field is still
					// processed.
					MessageBox.Show(string.Format(translate.IssueToSendUnknownError, issueFields[FieldTypes.ISSUE_KEY], e.Message,
						"\n\n", e.StackTraceFormatted()));
				}
			}

			// The nested entry is added only if at least one estimate was collected.
			if (timeTrackingFields.Count > 0)
			{
				mappedFields.Add(FieldTypes.TIME_TRACKING, timeTrackingFields);
			}
            if(isSubtask) mappedFields = FixSubTaskIfContainsSprint(mappedFields);
			
			return mappedFields;
        }

        /// <summary>
        /// Changes the given dictionary in place and returns it; nothing happens when the meta
        /// service has no sprint key.
        /// </summary>
        private Dictionary<string, object> FixSubTaskIfContainsSprint(Dictionary<string, object> fields)
        {
			string sprintFieldKey = metaService.GetSprintFieldKey();
			if (sprintFieldKey != null && fields.ContainsKey(sprintFieldKey)) fields.Remove(sprintFieldKey);
            return fields;
        }

        /// <summary>
        /// Unknown project or issue type yields false, so the sprint field is kept.
        /// </summary>
        private bool IsSubtask(string projectName, string issueTypeName) {
            IssueType issueType = metaService.GetIssueTypeByName(metaService.GetProjectKeyByName(projectName), issueTypeName);

            if (issueType != null) return issueType.Subtask;

            return false;
        }

		private Dictionary<string, MetaField> GetMeta(bool isNewIssue, string issueKey, string projectName, string issueTypeName)
		{
			if (isNewIssue)
			{
				return metaService.GetCreateMetaFields(projectName, issueTypeName);
			}
			else
			{
				return metaService.GetEditMetaForIssue(issueKey);
			}
		}


		private bool IsTimeEstimate(string fieldKey)
		{
			return fieldKey.Equals("timeoriginalestimate") || fieldKey.Equals("timeestimate");
		}

		/// <summary>
		/// Empty input gives an empty string. Otherwise parsing is tried first; if it throws, the
		/// raw text is kept only when it is whole number-and-unit groups. Example: "1w 2d" is kept,
		/// while "abc" becomes empty.
		/// </summary>
		private Object MapRemainingEstimate(KeyValuePair<string, string> field)
		{
			Object timeSpent;

			if (!string.IsNullOrEmpty(field.Value))
			{
				try
				{
					var timeTracking = new TimeTrackingField(field.Value, true);
					timeSpent = timeTracking.TimeSpent;
				}
				catch (Exception)
				{
					var regexPattern = @"^([0-9]+[d|w|h|m]\s?)*$";
					bool MatchResult = Regex.IsMatch(field.Value, regexPattern);

					if (MatchResult)
					{
						timeSpent = field.Value;
					}
					else
					{
						timeSpent = string.Empty;
					}
				}
			}
			else
			{
				timeSpent = string.Empty;
			}

			return timeSpent;
		}

		/// <summary>
		/// Unlike the remaining estimate, a value that fails to parse is sent unchanged, with no
		/// pattern check and no special case for empty input.
		/// </summary>
		private Object MapOriginalTimeEstimate(KeyValuePair<string, string> field)
		{
			try
			{
				var timeTracking = new TimeTrackingField(field.Value, true);
				return timeTracking.TimeSpent;
			}
			catch (Exception)
			{
				return field.Value;
			}
		}
	}
}
