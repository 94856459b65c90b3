/*
 * Parses a sprint id from text as the characters between the first "id=" and the first comma; for
 * example, "Sprint[id=42,name=S1]" gives start 10, comma at 12, id "42". The first comma must come
 * after "id=", or Substring gets a negative length and throws.
 */
namespace ExcelConnector.Models
{
    public class Sprint
    {
        public string id;

        public Sprint(string sprintString)
        {
            int substrSprintValue = 3;
            int startIndex = sprintString.IndexOf("id=") + substrSprintValue;
            id = sprintString.Substring(startIndex, sprintString.IndexOf(",") - startIndex);
        }
    }
}
