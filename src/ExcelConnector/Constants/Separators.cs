/*
 * Holds the char and strings used to split values, join them and pair cascade values.
 */
namespace ExcelConnector.Constants
{
    public class Separators
    {
        public const string CASCADE_SEPARATOR = " -> ";
        public const char DEFAULT_SEPARATOR = ',';
        public const string DEFAULT_JOIN = ", ";
    }
}
