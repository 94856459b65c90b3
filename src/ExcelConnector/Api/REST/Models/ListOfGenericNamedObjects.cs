/*
 * Wraps a list of key-name objects under Projects; EMPTY carries an empty list rather than null.
 */
using System.Collections.Generic;

namespace ExcelConnector.Api.REST.Models
{
    class ListOfGenericNamedObjects
    {
        public static ListOfGenericNamedObjects EMPTY = new ListOfGenericNamedObjects { projects = new List<GenericNamedObject>()};

        private List<GenericNamedObject> projects;

        public List<GenericNamedObject> Projects { get => projects; set => projects = value; }
    }
}
