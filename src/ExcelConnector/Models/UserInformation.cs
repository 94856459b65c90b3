namespace ExcelConnector.Models
{
    /// <summary>
    /// Class to deserialize the user information sent by Jira
    /// </summary>
    public class UserInformation
    {
        /// <summary>
        /// A shared instance with every property null. Changing it changes it for every holder.
        /// </summary>
        public static UserInformation DEFAULT = new UserInformation();

        public string TimeZone { get; set; }

        public string DisplayName { get; set; }

        public string Name { get; set; }

        public string EmailAddress { get; set; }
    }
}
