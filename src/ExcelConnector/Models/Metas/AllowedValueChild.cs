using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Models.Metas
{
    public class AllowedValueChild
    {
        private string id;
        private string value;
        private List<AllowedValueChild> children;


        public string Id { get { return id; } set { id = value; } }


        public string Value { get { return value; } set { this.value = value; } }
        public List<AllowedValueChild> Children { get { return children; } set { children = value; } }

        //Returns array address for value so all children values are in form x -> y -> child x -> child y ...
        internal string[] GetAllowedValues(string parentName)
        {
            List<string> dropdownValues = new List<string>();
            // Each level appends its own value to the parent's path. For example, parent "A -> B"
            // and value "C" give "A -> B -> C".
            string newValue = string.Join(" -> ", parentName, Value);
            dropdownValues.Add(newValue);

            // Depth-first: a child's path is followed by all of its descendants' paths before the
            // next sibling.
            if (children != null) children.ForEach(child => dropdownValues.AddRange(child.GetAllowedValues(newValue)));

            return dropdownValues.ToArray();
        }

        //data should contain all dropdowns in line from parent to child e.g. x -> y -> child x -> child y
        internal bool IsChildValid(List<string> data)
        {

            //find index of child we are looking for
            if (children == null) return false;
            int index = children.FindIndex(obj => obj.Value.Equals(data[0]));
            // Exact, case-sensitive match. The first entry of data is removed at each level, so
            // the caller's list is changed.
            if (index < 0) return false;
            if (data.Count > 1)
            {
                data.RemoveAt(0);
                return children[index].IsChildValid(data);
            }
            return true;
        }
    }
}
