/*
 * Declares one way of obtaining a list of filters.
 */
using ExcelConnector.Models;
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IIssueFiltersStrategy
    {
        List<Filter> GetFilters();
    }
}
