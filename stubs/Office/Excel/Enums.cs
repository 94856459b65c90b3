// Stand-in for the enums of the Excel object model (Microsoft.Office.Interop.Excel) that the add-ins use;
// the members and values are those of the Excel type library.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSortOrder { xlAscending = 1, xlDescending = 2 }

    public enum XlYesNoGuess { xlGuess = 0, xlYes = 1, xlNo = 2 }

    public enum XlSortOrientation { xlSortColumns = 1, xlSortRows = 2 }

    public enum XlSortMethod { xlPinYin = 1, xlStroke = 2 }

    public enum XlSortDataOption { xlSortNormal = 0, xlSortTextAsNumbers = 1 }

    public enum XlDVType { xlValidateInputOnly = 0, xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3 }

    public enum XlDVAlertStyle { xlValidAlertStop = 1, xlValidAlertWarning = 2, xlValidAlertInformation = 3 }

    public enum XlFormatConditionOperator { xlBetween = 1, xlNotBetween = 2, xlEqual = 3 }

    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }

    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }

    public enum XlFindLookIn { xlFormulas = -4123, xlComments = -4144, xlValues = -4163 }

    public enum XlLookAt { xlWhole = 1, xlPart = 2 }

    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }

    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }

    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    /// <summary>
    /// Only xlCellTypeLastCell is defined here, unlike Excel's XlCellType, which also has members
    /// such as xlCellTypeBlanks and xlCellTypeVisible.
    /// </summary>
    public enum XlCellType { xlCellTypeLastCell = 11 }

    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }

    public enum XlSummaryRow { xlSummaryAbove = 0, xlSummaryBelow = 1 }

    public enum XlHAlign { xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152, xlHAlignGeneral = 1 }

    public enum XlLineStyle { xlContinuous = 1, xlLineStyleNone = -4142 }

    public enum XlBordersIndex { xlInsideVertical = 11, xlInsideHorizontal = 12 }

    public enum XlAutoFilterOperator { xlAnd = 1, xlOr = 2, xlFilterValues = 7 }

    public enum XlSheetType { xlWorksheet = -4167 }
}
