/*
 * Builds an issue from a temporary deserialized issue. The key is copied, edit metadata and
 * transitions are parsed from their JSON text only when present, and raw field values are turned
 * into display Fields through FieldsBuilder. Editmeta and Transitions stay null when the source
 * lacks them.
 */
using System.Collections.Generic;
using System.Reflection;
using ExcelConnector.Models.Issues.Fields;
using ExcelConnector.Models.Issues.Fields.Patterns;
using ExcelConnector.Models.Metas;
using ExcelConnector.Models.TemporaryClasses;

namespace ExcelConnector.Models.Issues
{
    public class Issue
    {
	    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public string Key { get => key; set => key = value; }
		public Dictionary<string, Field> Fields { get => fields; set => fields = value; }
		public EditMeta Editmeta { get => editmeta; set => editmeta = value; }
		public List<Transition> Transitions { get => transitions; set => transitions = value; }

		private string key;
		private Dictionary<string, Field> fields;
		private EditMeta editmeta;
		private List<Transition> transitions;

		public Issue(TemporaryIssue tmpIssue, FieldsBuilder fieldsBuilder)
		{
			key = tmpIssue.Key;

			if (tmpIssue.Editmeta != null)
			{
				editmeta = Newtonsoft.Json.JsonConvert.DeserializeObject<EditMeta>(tmpIssue.Editmeta.ToString());
			}

			if(tmpIssue.Transitions != null)
			{
				transitions = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Transition>>(tmpIssue.Transitions.ToString());
			}

			// Fields are built last; exceptions raised while handling a single field are caught
			// inside GetFields, so one bad field does not stop construction.
			fields = fieldsBuilder.GetFields(tmpIssue.Fields);
		}
	}
}
