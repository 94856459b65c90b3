/*
 * A value that may have a nested child value, as in a cascading selection. The viewable text joins
 * the two with an arrow.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class FieldWithValue
    {
        private string value;
        private FieldWithValue child = null;

        public string Value { 
            get => value;
            set {
                this.value = value;
            }
        }

        public FieldWithValue Child { get => child; set => child = value; }

        public string ResolveViewable()
        {
            if(child != null) {
                // For example, parent "Europe" with child "Poland" gives "Europe -> Poland". Only
                // one level of child is read.
                value = value + " -> " + child.Value;
            }
            return value;
        }
    }
}
