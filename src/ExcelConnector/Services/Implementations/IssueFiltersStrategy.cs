/*
 * Returns the filters to offer the user, chosen by a setting: either every filter shared with the
 * user or only the user's favourites. Shared filters that arrive without a JQL query get it filled
 * in before the list is returned.
 */
using ExcelConnector.Api;
using ExcelConnector.Models;
using ExcelConnector.Properties;
using ExcelConnector.Services.Interfaces;
using Ninject;
using System.Collections.Generic;
using System.Linq;

namespace ExcelConnector.Services.Implementations
{
    public class IssueFiltersStrategy : IIssueFiltersStrategy
    {
        private IApiFacade apiFacade;

        [Inject]
        public IssueFiltersStrategy(IApiFacade apiFacade)
        {
            this.apiFacade = apiFacade;
        }

        public List<Filter> GetFilters()
        {
            List<Filter> filters;
            if (Settings.Default.EnableAllFiltersSharedWithYou)
            {
                var filterList = apiFacade.GetAllFiltersSharedWithUser();
                // Fills the filter objects in place, so the list returned below already carries
                // the queries.
                LoadFiltersJqls(filterList.Filters);
                filters = filterList.Filters;
            }
            else
            {
                filters = apiFacade.GetUserFavouriteFilters();
            }
            return filters;
        }

        private void LoadFiltersJqls(List<Filter> filters)
        {
            // Sends one request per filter whose Jql is null or empty; filters that already have a
            // query trigger no request.
            filters.Where(f => string.IsNullOrEmpty(f.Jql)).ToList().ForEach(f => f.Jql = GetFilterJql(f.Id));
        }

        private string GetFilterJql(int filterId)
        {
            return apiFacade.RequestData("/rest/api/2/" + $"filter/{filterId}", new Filter()).Jql;
        }
    }
}
