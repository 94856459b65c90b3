using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Models.Metas
{
    public class AllowedValue
    {
        private string id;
        private string name;
        private string value;
        private List<AllowedValueChild> children;


        public string Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }

        public string Value { get { return value; } set { this.value = value; } }

        public List<AllowedValueChild> Children { get { return children; } set { children = value; } }

        
        /// <summary>
        /// A null or empty id marks the placeholder that MetaField.GetAllowedValue returns when
        /// nothing matches.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(id);
        }

        //Returns array address for value so all children values are in form x -> y -> child x -> child y ...
        internal string[] GetAllowedValue()
        {
            List<string> dropdownValues = new List<string>();
            // Name is used only when Value is null. Children are still prefixed with Value. For
            // example, Value "A" with child "B" gives ["A", "A -> B"].
            if (Value == null)
            {
                dropdownValues.Add(Name);
            }
            else
            {
                dropdownValues.Add(Value);
            }

            if (children != null) children.ForEach(child => dropdownValues.AddRange(child.GetAllowedValues(Value)));

            return dropdownValues.ToArray();
        }

        //data should contain all dropdowns in line from parent to child e.g. x -> y -> child x -> child y
        internal bool IsChildValid(List<string> data)
        {

            //find index of child we are looking for
            if (children == null) return false;
            int index = children.FindIndex(obj => obj.Value.Equals(data[0]));
            // Matching is exact and case-sensitive. Each level removes the first entry of data, so
            // the caller's list shrinks.
            if (index < 0) return false;
            if (data.Count > 1)
            {
                data.RemoveAt(0);
                return children[index].IsChildValid(data);
            }
            return true;
        }

        /// <summary>
        /// Case-insensitive. Name is checked in preference to Value, and an entry with neither
        /// never matches.
        /// </summary>
        public bool IsCorrect(string choice)
        {

            if (name != null)
            {
                return name.ToLower().Equals(choice.ToLower());
            }
            else if (value != null)
            {
                bool correct = value.ToLower().Equals(choice.ToLower());
                return correct;
            }
            else
                return false;
        }
    }
}
