/*
 * Holds the signed-in user's details, replaced wholesale whenever RefreshLoggedInUserData fetches
 * them again.
 */
using ExcelConnector.Api;
using ExcelConnector.Models;
using ExcelConnector.Services.Interfaces;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
    public class LoggedInUserService : ILoggedInUserService
    {
        private readonly IApiFacade apiFacade;
        private UserInformation loggedInUserInformation;

        [Inject]
        public LoggedInUserService(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
            // Starting from DEFAULT lets the time zone be read before any refresh has run.
            loggedInUserInformation = UserInformation.DEFAULT;
        }

        public string GetLoggedInUserTimeZone()
        {
            return loggedInUserInformation.TimeZone;
        }

        public void RefreshLoggedInUserData()
        {
            loggedInUserInformation = apiFacade.GetLoggedInUserInformation();
        }
    }
}
