/*
 * Handles single-value fields whose wire form is plain text or a small object holding a value, id
 * or key. Resolve checks the field key, the custom type after the colon and the schema type: plain
 * strings are shown raw, select-like options are unwrapped from JSON, other option kinds are
 * blank, and everything else is read as a FieldWithValue. PrepareOutgoing tries an ordered chain:
 * plain text, URL validation, epic lookup by name, option-with-child, allowed-value id lookup, and
 * finally a { value } object. The first case that matches wins.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Patterns
{
    using System;
    using System.Collections.Generic;
    using ExcelConnector.Api;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Services.Interfaces;
    using ExcelConnector.Translations;
    using Newtonsoft.Json;
    using Ninject;

    public class SimpleStringFieldFactory : IFieldFactory
    {
        private readonly IMetaService metaService;
        private readonly IApiFacade apiFacade;
        /// <summary>
        /// Set through IsNewIssue. It changes only two cases: an empty cell in the last fallback of
        /// PrepareOutgoing, and an empty priority in MapIdField.
        /// </summary>
        private bool isNewIssue = false;

        [Inject]
        public SimpleStringFieldFactory(IMetaService metaService, IApiFacade apiFacade)
        {
            this.metaService = metaService;
            this.apiFacade = apiFacade;
        }

        public SimpleStringFieldFactory IsNewIssue(bool isNewIssue)
        {
            this.isNewIssue = isNewIssue;
            return this;
        }

        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            string customType = "";
            if (schema.Custom != null) customType = schema.Custom.Substring(schema.Custom.IndexOf(":") + 1);
            // Simple strings are tested first, so date and datetime typed fields are shown exactly
            // as they arrive.
            if (IsSimpleString(field.Key, customType, schema.Type))
                return new Field(field.Value.ToString());
            else if (IsOption(schema.Type))
            {
                // Option fields whose custom type is not select, radiobuttons or cascadingselect
                // show as an empty Field.
                if (IsCorrectOptionType(customType))
                    return new Field(JsonConvert.DeserializeObject<FieldWithValue>(field.Value.ToString()).ResolveViewable());
                else return new Field();
            }
            else return new Field(JsonConvert.DeserializeObject<FieldWithValue>(field.Value.ToString()).ResolveViewable());
        }

        private bool IsSimpleString(string fieldKey, string customType, string type)
        {
            List<string> simpleStringsByKeys = new List<string>() { "summary", "description", "environment" };
            List<string> simpleStringsByCustomType = new List<string>() { "url", "textarea", "textfield", "hiddenjobswitch", "jobcheckbox", "gh-epic-label", "gh-epic-color" };
            List<string> simpleStringsByType = new List<string>() { "datetime", "date" };
            return simpleStringsByKeys.Contains(fieldKey) || simpleStringsByCustomType.Contains(customType) || simpleStringsByType.Contains(type);
        }

        private bool IsOption(string type)
        {
            return type.Equals("option") || type.Equals("option-with-child");
        }

        private bool IsCorrectOptionType(string customType)
        {
            return customType.Equals("select") || customType.Equals("radiobuttons") || customType.Equals("cascadingselect");
        }

        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            string customType = "";
            if (meta.Schema.Custom != null) customType = meta.Schema.Custom.Substring(meta.Schema.Custom.IndexOf(":") + 1);

            // Because this test runs first, a key or custom type listed here is always sent as
            // text even if a later branch would also match. A null cell is sent as an empty
            // string.
            if (ShouldMapAsString(field.Key, customType))
                return new PreparedField(field.Key, (field.Value ?? string.Empty));
            else if (customType.Equals("url"))
            {
                // An empty URL clears the field with an empty string. Anything else must be a
                // well-formed absolute URI, or the incorrect-value error is returned.
                if (string.IsNullOrEmpty(field.Value))
                    return new PreparedField(field.Key, string.Empty);
                else if (Uri.IsWellFormedUriString(field.Value, UriKind.Absolute))
                    return new PreparedField(field.Key, field.Value);
                else return new PreparedField(field.Key).SetError(translate.FieldFactoryIncorrectValue);
            }
            else if (customType.Equals("gh-epic-link"))
                return new PreparedField(field.Key, MapEpicKey(field.Value, projectName));
            else if (meta.Schema.Type.Equals("option-with-child"))
                return MapOptionWithChildField(field, meta);
            else if (ShouldMapFromAllowedValues(customType, meta.Schema.Type))
                return MapIdField(field, meta, projectName);
            else if (string.IsNullOrEmpty(field.Value) && isNewIssue)
                return new PreparedField(field.Key, null);
            else return new PreparedField(field.Key, new { value = field.Value });
        }

        private bool ShouldMapAsString(string fieldKey, string customType)
        {
            List<string> fieldsWithKey = new List<string>() { "summary", "description", "environment" };
            List<string> customTypeFields = new List<string>() { "textarea", "textfield", "gh-epic-label", "jpo-custom-field-parent" };
            return fieldsWithKey.Contains(fieldKey) || customTypeFields.Contains(customType);
        }

        private bool ShouldMapFromAllowedValues(string customType, string type)
        {
            List<string> optionsTypes = new List<string>() { "select", "radiobuttons" };
            List<string> typesWithAllowedValues = new List<string>() { "priority", "resolution", "version", "issuetype", "project", "securitylevel" };
            return optionsTypes.Contains(customType) || typesWithAllowedValues.Contains(type);
        }

        /// <summary>
        /// An empty cell sends null. Otherwise the levels are split on " -&gt; " and must pass
        /// IsSendDataCorrectForCascade before they are nested.
        /// </summary>
        private PreparedField MapOptionWithChildField(KeyValuePair<string, string> field, MetaField meta)
        {
            if (string.IsNullOrEmpty(field.Value))
                return new PreparedField(field.Key, null);
            else
            {
                List<string> choices = new List<string>(System.Text.RegularExpressions.Regex.Split(field.Value, " -> "));
                if (meta.IsSendDataCorrectForCascade(choices))
                    return new PreparedField(field.Key, CreateCascadeObject(choices));
                else
                {
                    return new PreparedField(field.Key).SetError(translate.FieldFactoryIncorrectValue);
                }
            }
        }

        /// <summary>
        /// Recursively consumes the list from the front and changes the caller's list, leaving one
        /// item at the end. ["A","B","C"] becomes {value:"A", cascade:{value:"B",
        /// cascade:{value:"C"}}}. Regex.Split never returns an empty array, so choices[0] always
        /// exists here.
        /// </summary>
        private object CreateCascadeObject(List<string> choices)
        {
            if (choices.Count > 1)
            {
                string value = choices[0];
                choices.RemoveAt(0);
                return new { value = value, cascade = CreateCascadeObject(choices) };
            }
            else
            {
                return new { value = choices[0] };
            }
        }

        /// <summary>
        /// Finds the epic key by its name within the project, using the epic name field key from
        /// the meta service. It returns null when the cell is empty or nothing is found, and that
        /// null becomes the sent value.
        /// </summary>
        private object MapEpicKey(string fieldValue, string projectName)
        {
            if (string.IsNullOrEmpty(fieldValue))
                return null;
            else
            {
                string epicNameFieldKey = metaService.GetEpicNameFieldKey();
                string epicKey = apiFacade.GetEpicKey(fieldValue, epicNameFieldKey, projectName);
                if (string.IsNullOrEmpty(epicKey))
                    return null;
                else return epicKey;
            }
        }

        /// <summary>
        /// An empty priority on a new issue is marked NotImplemented; any other empty cell gives a
        /// PreparedField carrying only the key. A non-empty value is matched against the allowed
        /// values first. Only issuetype then falls back to a lookup by name within the project
        /// through the meta service. Any other miss gives the incorrect-value error.
        /// </summary>
        private PreparedField MapIdField(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            if (string.IsNullOrEmpty(field.Value))
            {
                if (field.Key == "priority" && isNewIssue)
                    return new PreparedField(field.Key).NotImplemented();
                else
                    return new PreparedField(field.Key);
            }
            else
            {
                string id = meta.GetAllowedValueId(field.Value);
                if (string.IsNullOrEmpty(id))
                {
                    if (field.Key == "issuetype")
                    {
                        IssueType issueType = metaService.GetIssueTypeByName(metaService.GetProjectKeyByName(projectName), field.Value);
                        if (issueType != null)
                        {
                            return new PreparedField(field.Key, new { id = issueType.Id });
                        }
                    }
                    return new PreparedField(field.Key).SetError(translate.FieldFactoryIncorrectValue);
                }
                else return new PreparedField(field.Key, new { id = id });
            }
        }
    }
}
