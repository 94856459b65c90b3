/*
 * Holds integer limits and a numeric tag, plus the bracketed labels used as special show all,
 * previous and next entries.
 */
namespace ExcelConnector.Constants
{
    public class ProjectComboBox
    {

        public const int MAX_AMOUNT_OF_ELEMENTS = 997;

        public const int NO_PROJ_TAG = 999999;

        public const string SHOW_ALL = "<< show all >>";

        public const string PREVIOUS = "<< previous >>";

        public const string NEXT = "<< next >>";

    }
}
