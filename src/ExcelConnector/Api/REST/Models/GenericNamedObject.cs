/*
 * Plain key-and-name pair, the element type of ListOfGenericNamedObjects.Projects.
 */
namespace ExcelConnector.Api.REST.Models
{
    class GenericNamedObject
    {
        private string key;
        private string name;

        public string Key { get => key; set => key = value; }
        public string Name { get => name; set => name = value; }
    }
}
