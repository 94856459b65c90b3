namespace ExcelConnector.Constants
{
    public class SectionIndexes
    {
        /// <summary>
        /// The row holding the field keys of the columns.
        /// </summary>
        public const int Attribute = SheetConstants.SHEET_HEADER_KEYS_ROW;
    }
}
