/*
 * Plain data holder for a referenced issue's id, key, numeric key and summary, set through its
 * properties.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class FieldData
    {
        private int id;
        private string key;
        private int keyNum;
        private string summary;


        public int Id { get => id; set => id = value; }
        public string Key { get => key; set => key = value; }
        public int KeyNum { get => keyNum; set => keyNum = value; }
        public string Summary { get => summary; set => summary = value; }
    }
}
