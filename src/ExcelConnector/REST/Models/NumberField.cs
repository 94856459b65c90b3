/*
 * Field holding a number as its viewable string, stored unchanged.
 */
using ExcelConnector.Models.Issues.Fields;

namespace ExcelConnector.REST.Models
{
    public class NumberField : Field
    {
        public NumberField(string val)
        {
            ViewableContent = val;
        }
    }
}
