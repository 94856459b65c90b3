/*
 * Holds an issue's key, self string and fields keyed by name, with edit metadata and transitions
 * kept as untyped objects.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models.TemporaryClasses
{
    public class TemporaryIssue
    {
        /// <summary>
        /// In this shared empty instance the key and self are empty strings, the fields dictionary
        /// is empty and the other two properties are null.
        /// </summary>
        public static TemporaryIssue EMPTY = new TemporaryIssue() { key = "", self = "", fields = new Dictionary<string, object>()};

        private string key;

        private Dictionary<string, object> fields;

        private object editmeta;

        private object transitions;

        private string self;

        public string Key { get { return key; } set { key = value; } }

        public Dictionary<string, object> Fields { get { return fields; } set { fields = value; } }

        public object Editmeta { get { return editmeta; } set { editmeta = value; } }

        public object Transitions { get { return transitions; } set { transitions = value; } }

        public string Self { get { return self; } set { self = value; } }
    }
}
