/*
 * Converts array-valued fields in both directions. Resolve turns JSON arrays from the server into
 * comma-separated display text, and PrepareOutgoing splits comma-separated cell text back into
 * lists or objects to send. The branch is chosen first by the schema's system name (labels), then
 * by the item type, and for string and option items by the custom type after the colon. Sprint,
 * epic and project lookups go through the agile service, API facade and meta service, and user
 * items go through a UserFieldFactory taken from the Ninject kernel.
 */
namespace ExcelConnector.Models.Issues.Fields.Factory.Factories
{
    using System.Collections.Generic;
    using System.Linq;
    using ExcelConnector.Api;
    using ExcelConnector.Constants;
    using ExcelConnector.Models.Issues.Fields.Patterns;
    using ExcelConnector.Models.Metas;
    using ExcelConnector.Services.Interfaces;
    using ExcelConnector.Translations;
    using Newtonsoft.Json;
    using Ninject;

    public class ArrayFieldFactory : IFieldFactory
    {
        private readonly IApiFacade apiFacade;
        private readonly IMetaService metaService;
        private readonly IAgileService agileService;
        /// <summary>
        /// Set through IsNewIssue and kept on this instance for later calls; only MapSprintField
        /// reads it, to decide how an empty sprint cell is sent.
        /// </summary>
        private bool isNewIssue = false;

        [Inject]
        public ArrayFieldFactory(IApiFacade apiFacade, IMetaService metaService, IAgileService agileService)
        {
            this.apiFacade = apiFacade;
            this.metaService = metaService;
            this.agileService = agileService;
        }

        /// <summary>
        /// Returns this so the flag can be chained before PrepareOutgoing.
        /// </summary>
        public ArrayFieldFactory IsNewIssue(bool isNewIssue)
        {
            this.isNewIssue = isNewIssue;
            return this;
        }

        /// <summary>
        /// The labels system field is handled before the item switch, so it never reaches it. Item
        /// types not listed, and attachment arrays with no entries, fall through to an empty Field.
        /// </summary>
        public Field Resolve(KeyValuePair<string, object> field, Schema schema)
        {
            if (!string.IsNullOrEmpty(schema.System))
            {
                if (schema.System.Equals("labels"))
                {
                    // Labels arrive as a plain string array, so ["a","b"] is shown as "a, b".
                    string[] itemsString = JsonConvert.DeserializeObject<string[]>(field.Value.ToString());
                    return new Field(string.Join(", ", itemsString));
                }
            }
            switch (schema.Items)
            {
                case "string":
                case "option":
                    return DeserializeOptionItems(field, schema);
                case "version":
                case "component":
                case "group":
                    // Each element is rendered through its own ResolveViewable and the results are
                    // joined with ", ".
                    FieldWithName[] items = JsonConvert.DeserializeObject<FieldWithName[]>(field.Value.ToString());
                    return new Field(string.Join(", ", items.Select(objValue => objValue.ResolveViewable())));
                case "user":
                    return MapVisibleUserField(field.Value);
                case "issuelinks":
                    LinkedIssue[] linkedIssues = JsonConvert.DeserializeObject<LinkedIssue[]>(field.Value.ToString());
                    return new Field(LinkedIssueArrayToString(linkedIssues));
                case "attachment":
                    List<object> linkedAttachment = JsonConvert.DeserializeObject<List<object>>(field.Value.ToString());
                    // Only the number of attachments is shown, formatted into translated text;
                    // three attachments pass "3" to the format string.
                    if (linkedAttachment.Count > 0)
                    {
                        return new Field(string.Format(translate.ArrayFieldFactoryAttachments, linkedAttachment.Count.ToString()));
                    }
                    break;
            }
            return new Field();
        }

        /// <summary>
        /// Groups issue keys by their link direction text and writes each group as "direction: keys
        /// " with a trailing space. Two links in direction "blocks" to A-1 and A-2 give the group
        /// "blocks: A-1, A-2 ". Links whose direction is null or empty are skipped, and no links
        /// give an empty string.
        /// </summary>
        private string LinkedIssueArrayToString(LinkedIssue[] linkedIssues)
        {
            Dictionary<string, string> currentGroup = new Dictionary<string, string>();
            string linkedIssuesString = "";
            foreach (LinkedIssue linkedIssue in linkedIssues)
            {
                var direction = linkedIssue.GetDirection();
                if (string.IsNullOrEmpty(direction))
                    continue;
                if (currentGroup.ContainsKey(direction))
                    currentGroup[direction] += ", " + linkedIssue.GetIssueKey();
                else
                {
                    currentGroup.Add(direction, linkedIssue.GetIssueKey());
                }
            }
            foreach (var item in currentGroup)
            {
                linkedIssuesString += item.Key + ": " + item.Value + " ";
            }
            return linkedIssuesString;
        }

        /// <summary>
        /// An empty custom type yields an empty Field. A custom type without a colon is used whole,
        /// and one with a colon keeps only the text after the first colon.
        /// </summary>
        private Field DeserializeOptionItems(KeyValuePair<string, object> field, Schema schema)
        {
            if (string.IsNullOrEmpty(schema.Custom))
                return new Field();

            string nameOfField;
            if (schema.Custom.Contains(":"))
            {
                nameOfField = schema.Custom.Substring(schema.Custom.IndexOf(":") + 1);
            }
            else
            {
                nameOfField = schema.Custom;
            }
            switch (nameOfField)
            {
                case "multiselect":
                case "multicheckboxes":
                    // Multi-select values are joined with ", ", the same separator
                    // MapFieldWithAllowedValues splits on when the cell is sent back.
                    return new Field(string.Join(", ", JsonConvert.DeserializeObject<FieldWithValue[]>(field.Value.ToString()).Select(val => val.ResolveViewable())));

                case "multi-level-cascading-select":
                    // Levels are joined with " -> ", the separator MapCustomFields splits on when
                    // the cell is sent back, so "A -> B" round-trips.
                    return new Field(string.Join(" -> ", JsonConvert.DeserializeObject<FieldWithValue[]>(field.Value.ToString()).Select(val => val.ResolveViewable())));
                case "cascadingselect":
                    // A cascading select arrives as a single object, not an array.
                    string selectedValue = JsonConvert.DeserializeObject<FieldWithValue>(field.Value.ToString()).ResolveViewable();
                    return new Field(selectedValue);
                case "gh-epic-link":
                    string epicName = apiFacade.GetEpicName(field.Value.ToString(), this.metaService.GetEpicNameFieldKey());
                    return new Field(epicName);
                case "gh-sprint":
                    // The sprint value is a string array, and ResolveSprintViewable shows only its
                    // last entry.
                    return new Field(ResolveSprintViewable(JsonConvert.DeserializeObject<string[]>(field.Value.ToString())));
                case "calculated-text-field":
                    string value = field.Value.ToString();
                    return new Field(value);
                case "nfeed-standard-customfield-type":
                case "com.valiantys.jira.plugins.sqlfeed.customfield.type":
                case "nfeed-unplugged-customfield-type":
                case "labels":
                    string[] items = JsonConvert.DeserializeObject<string[]>(field.Value.ToString());
                    return new Field(string.Join(", ", items));
                default:
                    return new Field();
            }
        }

        /// <summary>
        /// Only the last entry is resolved: it is passed to the Sprint constructor, and the
        /// resulting id is looked up by name through the agile service. An empty array gives an
        /// empty string.
        /// </summary>
        private string ResolveSprintViewable(string[] sprints)
        {
            if (sprints.Any())
            {
                return agileService.GetSprintNameById(new Sprint(sprints.Last()).id);
            }
            else return string.Empty;
        }

        /// <summary>
        /// The labels system field is checked before the item type. Unlisted item types, including
        /// issuelinks and attachment, are marked NotImplemented.
        /// </summary>
        public PreparedField PrepareOutgoing(KeyValuePair<string, string> field, MetaField meta, string projectName)
        {
            if (meta.Schema.System != null && meta.Schema.System.Equals("labels"))
            {
                return MapListField(field);
            }

            switch (meta.Schema.Items)
            {
                case "option":
                case "string":
                    return MapOptions(meta, field, projectName);
                case "component":
                case "version":
                    return MapFieldWithAllowedValues(field, meta);
                case "user":
                    return MapUserField(field, projectName);
                case "group":
                    return MapGroupField(field);
            }

            return new PreparedField(field.Key).NotImplemented();

        }

        /// <summary>
        /// Each comma-separated group name is trimmed and wrapped as { name }, so "dev, ops" sends
        /// [{name:"dev"},{name:"ops"}]. An empty cell sends an empty list.
        /// </summary>
        private PreparedField MapGroupField(KeyValuePair<string, string> field)
        {
            List<object> mapped = new List<object>();

            if (!string.IsNullOrEmpty(field.Value))
            {
                foreach (string group in field.Value.Split(',').Select((group) => group.Trim()))
                {
                    mapped.Add(new { name = group.Trim() });
                }
            }
            PreparedField preparedField = new PreparedField(field.Key, mapped);
            return preparedField;
        }

        /// <summary>
        /// "a, b" becomes ["a","b"] after trimming; an empty cell sends an empty list rather than
        /// nothing.
        /// </summary>
        private PreparedField MapListField(KeyValuePair<string, string> field)
        {
            if (!string.IsNullOrEmpty(field.Value))
            {
                List<string> mapped = field.Value.Split(',').Select((val) => val.Trim()).ToList();
                return new PreparedField(field.Key, mapped);
            }
            else return new PreparedField(field.Key, new List<string>());
        }

        /// <summary>
        /// The project key is resolved once before the loop, even when the cell is empty. Each
        /// trimmed user name is turned into an object by
        /// UserFieldFactory.PrepareOutgoingObjectForArray.
        /// </summary>
        private PreparedField MapUserField(KeyValuePair<string, string> field, string projectName)
        {
            List<object> mapped = new List<object>();
            string projectKey = metaService.GetProjectKeyByName(projectName);
            if (!string.IsNullOrEmpty(field.Value))
            {
                foreach (string user in field.Value.Split(',').Select((user) => user.Trim()))
                {
                    mapped.Add(Ninjector.ninject.Get<UserFieldFactory>().PrepareOutgoingObjectForArray(field.Key, user, projectKey));
                }
            }
            PreparedField preparedField = new PreparedField(field.Key, mapped);
            return preparedField;
        }

        /// <summary>
        /// Each user object is passed through UserFieldFactory.GetViewableUserFieldBy, and the
        /// results are joined with ", ".
        /// </summary>
        private Field MapVisibleUserField(object jsonUsersField)
        {
            UserFieldFactory userFieldFactory = Ninjector.ninject.Get<UserFieldFactory>();
            List<UserField> usersField = JsonConvert.DeserializeObject<UserField[]>(jsonUsersField.ToString()).ToList();
            List<string> viewableUsersField = usersField.Select(userFieldFactory.GetViewableUserFieldBy).ToList();
            return new Field(string.Join(", ", viewableUsersField));
        }

        /// <summary>
        /// All trimmed values are checked together by IsSendDataCorrectForArray before any is
        /// mapped, so one unknown value rejects the whole cell with the incorrect-value error. Each
        /// accepted value is sent as { id } from GetAllowedValueId.
        /// </summary>
        private PreparedField MapFieldWithAllowedValues(KeyValuePair<string, string> field, MetaField meta)
        {
            if (string.IsNullOrEmpty(field.Value))
            {
                return new PreparedField(field.Key, new List<string>());
            }
            else
            {
                List<object> mapped = new List<object>();
                List<string> values = field.Value.Split(',').Select((newValue) => newValue.Trim()).ToList();
                if (meta.IsSendDataCorrectForArray(values))
                {
                    foreach (string value in values)
                    {
                        mapped.Add(new { id = meta.GetAllowedValueId(value) });
                    }
                    return new PreparedField(field.Key, mapped);
                }
                else return new PreparedField(field.Key).SetError(translate.FieldFactoryIncorrectValue);
            }
        }

        /// <summary>
        /// With a custom type the work goes to MapCustomFields. Without one, each trimmed piece is
        /// sent directly as an id, with no allowed-value lookup.
        /// </summary>
        private PreparedField MapOptions(MetaField meta, KeyValuePair<string, string> field, string projectName)
        {
            if (meta.Schema.Custom != null)
                return MapCustomFields(meta, field, projectName);
            List<object> mapped = new List<object>();
            foreach (string val in field.Value.Split(',').Select(val => val.Trim()))
            {
                mapped.Add(new { id = val });
            }
            return new PreparedField(field.Key, mapped);
        }

        private PreparedField MapCustomFields(MetaField meta, KeyValuePair<string, string> field, string projectName)
        {
            // Uses the same after-first-colon rule as DeserializeOptionItems; a custom type
            // without a colon is used whole.
            switch (meta.Schema.Custom.Substring(meta.Schema.Custom.IndexOf(":") + 1))
            {
                case "labels":
                case "com.valiantys.jira.plugins.sqlfeed.customfield.type":
                case "nfeed-standard-customfield-type":
                    return MapListField(field);
                case "gh-sprint":
                    return MapSprintField(field, projectName);
                case "multicheckboxes":
                case "multiselect":
                    return MapFieldWithAllowedValues(field, meta);
                case "multi-level-cascading-select":
                    // An empty multi-level cell gives a PreparedField carrying only the key.
                    if (string.IsNullOrEmpty(field.Value))
                    {
                        return new PreparedField(field.Key);
                    }
                    // "A -> B -> C" splits into ["A","B","C"]. After IsSendDataCorrectForCascade
                    // accepts the levels, they are sent as [{value:"A"},{value:"B"},{value:"C"}].
                    List<string> values = System.Text.RegularExpressions.Regex.Split(field.Value, " -> ").Select(val => val.Trim()).ToList();
                    if (meta.IsSendDataCorrectForCascade(values))
                    {
                        return new PreparedField(field.Key, CreateArrayOfCascadeObjectsForSourcesence(values));
                    }
                    return new PreparedField(field.Key).SetError(translate.FieldFactoryIncorrectValue);
                case "cascadingselect":
                    return MapCascadingSelect(meta, field);
                default:
                    return new PreparedField(field.Key).NotImplemented();
            }
        }

        /// <summary>
        /// Keeps the order of the levels, one { value } object per level.
        /// </summary>
        private List<object> CreateArrayOfCascadeObjectsForSourcesence(List<string> values)
        {
            List<object> objects = new List<object>();
            values.ForEach(value => objects.Add(new { value = value }));
            return objects;
        }

        /// <summary>
        /// For an empty cell, a new issue sends null, while an existing issue returns a
        /// PreparedField keyed REMOVE_SPRINT whose value is the field key. A non-empty cell is
        /// treated as a sprint name, looked up for the project, and sent as an integer id. An empty
        /// id from the lookup gives an error naming the cell text.
        /// </summary>
        private PreparedField MapSprintField(KeyValuePair<string, string> field, string projectName)
        {
            if (string.IsNullOrEmpty(field.Value))
            {
                if (isNewIssue)
                {
                    return new PreparedField(field.Key, null);
                }
                else
                    return new PreparedField("REMOVE_SPRINT", field.Key);
            }
            else
            {
                string sprintId = agileService.GetSprintIdForProject(field.Value, projectName);
                if (!sprintId.Equals(""))
                {
                    return new PreparedField(field.Key, int.Parse(sprintId));
                }
                else return new PreparedField(field.Key).SetError(string.Format(translate.FieldFactorySprintIdNotFound, field.Value));
            }
        }

        /// <summary>
        /// Handles a cascading select with a single parent and at most one child. One part is
        /// matched to a parent case-insensitively and sent as { id }. With two or more parts, the
        /// first must equal a parent value exactly, and the second, after trimming, is matched
        /// against that parent's children. Parts after the second are ignored. "Hardware -&gt;
        /// Laptop" sends { id: parentId, cascade: { id: childId } }.
        /// </summary>
        private PreparedField MapCascadingSelect(MetaField meta, KeyValuePair<string, string> field)
        {
            string[] values = System.Text.RegularExpressions.Regex.Split(field.Value, " -> ");
            if (values.Length == 1)
            {
                foreach (AllowedValue allowedValue in meta.AllowedValues)
                {
                    if (values[0].ToLower() == allowedValue.Value.ToLower())
                    {
                        return new PreparedField(field.Key, new { id = allowedValue.Id });
                    }
                }
            }
            else if (values.Length > 1)
            {
                foreach (AllowedValue allowedValue in meta.AllowedValues)
                {
                    if (values[0] == allowedValue.Value)
                    {
                        if (allowedValue.Children != null)
                        {
                            foreach (AllowedValueChild allowedValueChild in allowedValue.Children)
                            {
                                // The separator already includes its spaces; the trim removes any
                                // extra spaces left around the child text.
                                values[1] = values[1].Trim();
                                if (values[1] == allowedValueChild.Value)
                                {
                                    return new PreparedField(field.Key,
                                        new
                                        {
                                            id = allowedValue.Id,
                                            cascade = new { id = allowedValueChild.Id }
                                        });
                                }
                            }
                        }
                        else
                        {
                            // A matching parent with no children list is sent on its own, even
                            // though a child part was given.
                            return new PreparedField(field.Key,
                                        new { id = allowedValue.Id });
                        }
                    }
                }
            }
            // Reached whenever nothing matches, including when a parent with children matches but
            // no child does. An empty cell splits into [""], which also ends here unless an
            // allowed value is empty.
            return new PreparedField(field.Key).SetError(translate.FieldFactoryIncorrectValue);
        }
    }
}
