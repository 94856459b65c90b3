/*
 * Holds a user's display name, key, name and account id; the constructor sets only the display
 * name.
 */
namespace ExcelConnector.Models
{
    public class User
    {
        /// <summary>
        /// This shared empty user has an empty display name and null key, name and account id.
        /// </summary>
        public static User EMPTY_USER = new User(string.Empty);

        private string displayName;

        private string key;
        
        private string name;

        public string DisplayName { get { return displayName; } set { displayName = value; } }

        public string Key { get { return key; } set { key = value; } }

        public string Name { get { return name; } set { name = value; } }

        public string AccountId { get; set; }

        public User(string displayName)
        {
            this.displayName = displayName;
        }
    }
}
