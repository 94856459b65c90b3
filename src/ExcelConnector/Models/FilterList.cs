/*
 * Wraps a list of filters.
 */
using System.Collections.Generic;

namespace ExcelConnector.Models
{
    public class FilterList
    {
        private List<Filter> filters;

        public List<Filter> Filters { get => filters; set => filters = value; }

        /// <summary>
        /// Leaves filters null until it is assigned.
        /// </summary>
        public FilterList() { }

        public FilterList(List<Filter> filters)
        {
            this.filters = filters;
        }
    }
}
