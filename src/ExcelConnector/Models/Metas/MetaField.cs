/*
 * Describes one field's metadata and checks user input against its allowed values. The checks are
 * case-insensitive for plain values and exact for cascading parent and child chains, and the field
 * can turn a value back into its allowed entry or id.
 */
using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Models.Metas
{
    public class MetaField
    {
        private string id;
        private string name;
        private bool required;
        private Schema schema;
        private List<AllowedValue> allowedValues;

        public string Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public bool Required { get { return required; } set { required = value; } }
        public Schema Schema { get { return schema; } set { schema = value; } }
        public List<AllowedValue> AllowedValues { get { return allowedValues; } set { allowedValues = value; } }


        //Returns array address for value so all children values are in form x -> y -> child x -> child y ...
        public string[] GetAllowedValues()
        {
            // For example, an allowed value "A" with a child "B" yields "A" then "A -> B"; the
            // values keep list order.
            List<string> dropdownValues = new List<string>();
            // A null allowedValues list gives an empty array.
            if(allowedValues!=null)allowedValues.ForEach(allowedValue => dropdownValues.AddRange(allowedValue.GetAllowedValue()));

            return dropdownValues.ToArray();
        }

        public bool IsSendDataCorrectForArray(List<string> data)
        {
            bool isCorrect = true;
            // Each entry must match some allowed value, by Name or by Value when Name is null,
            // ignoring case. After the first failure later entries are skipped, and an empty list
            // returns true.
            data.ForEach((string newValue) =>
            {
                if (isCorrect)
                {
                    isCorrect = allowedValues.FindIndex(allowedValue => allowedValue.IsCorrect(newValue)) >= 0;
                }
            });
            return isCorrect;
        }

        public bool IsSendDataCorrectForCascade(List<string> data)
        {
            // The chain is copied so that removing matched levels does not shorten the caller's
            // list.
            List<string> tmpData = new List<string>(data.ToArray());
            if (tmpData.Any())
            {
                //Find index of parent
                int index = allowedValues.FindIndex(obj => obj.Value.Equals(tmpData[0]));
                // The parent match is exact and case-sensitive on Value; for example, ["A","B"]
                // needs a parent "A" that has a child "B".
                if (index < 0) return false;
                if (tmpData.Count > 1)
                {
                    tmpData.RemoveAt(0);
                    return allowedValues[index].IsChildValid(tmpData);
                }
                return true;
            }
            // An empty chain is never valid.
            return false;
        }


        /// <summary>
        /// The match is case-insensitive on Value, falling back to Name when Value is null.
        /// </summary>
        public AllowedValue GetAllowedValue(string fieldContent)
        {
            foreach (AllowedValue allowedValue in allowedValues)
            {
                if (allowedValue.Value != null)
                {
                    if (fieldContent.ToLower() == allowedValue.Value.ToLower())
                    {
                        return allowedValue;
                    }
                }
                else
                {
                    if (fieldContent.ToLower() == allowedValue.Name.ToLower())
                    {
                        return allowedValue;
                    }
                }
            }
            // Returns a new AllowedValue instead of null, and its IsEmpty is true because its id
            // is unset.
            return new AllowedValue();
        }

        public string GetAllowedValueId(string name)
        {
            int index = allowedValues.FindIndex(allowedValue => allowedValue.IsCorrect(name));
            // Returns an empty string when no allowed value matches, using the same
            // name-then-value comparison as IsCorrect.
            return index >= 0 ? allowedValues[index].Id : "";
        }
    }
}
