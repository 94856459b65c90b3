/*
 * Declares turning a list of values into one content string.
 */
using System.Collections.Generic;

namespace ExcelConnector.Services.Interfaces
{
    public interface IDropdownMetaData
    {
        string CreateContent(List<string> values);
    }
}
