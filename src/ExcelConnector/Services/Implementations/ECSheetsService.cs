/*
 * Makes sure the open workbook has one worksheet for each SheetType member, named after that
 * member, and finds those sheets by name. AddECSheetsWhenNotExists first maps the matching sheets
 * already present, then adds a very hidden sheet for each missing name and maps it too. GetECSheet
 * does not use that map; it scans the workbook's sheets on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector.Constants;
using ExcelConnector.Services.Interfaces;
using Ninject;
using Microsoft.Office.Interop.Excel;

namespace ExcelConnector.Services.Implementations
{
    class ECSheetsService : IECSheetsService
    {
        private readonly IWorkbookService workbookService;
        /// <summary>
        /// Very hidden sheets cannot be unhidden from Excel's own sheet menu, only through code.
        /// </summary>
        private readonly XlSheetVisibility sheetsVisibility = XlSheetVisibility.xlSheetVeryHidden;
        /// <summary>
        /// Rebuilt on each AddECSheetsWhenNotExists call and filled by sheet name.
        /// </summary>
        private readonly Dictionary<SheetType, Worksheet> ECMappedSheets = new Dictionary<SheetType, Worksheet>();

        [Inject]
        public ECSheetsService(IWorkbookService workbookService)
        {
            this.workbookService = workbookService;
        }

        public void AddECSheetsWhenNotExists()
        {
            SetExistingECSheetsToDictionary();
            List<string> ECSheetsNotExisting = GetECSheetsNotExistingInActualWorokbook();
            ECSheetsNotExisting.ForEach(nameOfSheet =>
            {
                Worksheet newECSheet = workbookService.Workbook.Worksheets.Add();
                newECSheet.Name = nameOfSheet;
                newECSheet.Visible = sheetsVisibility;
                // The name came from the enum's own ToString, so parsing it back always yields a
                // member.
                SheetType proper = (SheetType)Enum.Parse(typeof(SheetType), nameOfSheet);
                ECMappedSheets[proper] = newECSheet;
            });
        }

        public Worksheet GetECSheet(SheetType sheetType)
        {
            List<Worksheet> listWorkbookSheets = workbookService.Workbook.Worksheets.Cast<Worksheet>().ToList();
            // The name match is exact and case-sensitive, and Find returns null when no sheet has
            // that name.
            return listWorkbookSheets.Find(item => item.Name == sheetType.ToString());
        }

        private List<string> GetECSheetsNotExistingInActualWorokbook()
        {
            List<Worksheet> listWorkbookSheets = workbookService.Workbook.Worksheets.Cast<Worksheet>().ToList();
            // One name per enum member that matches no sheet name; in a workbook that has none of
            // these sheets, every member's name is returned.
            return Enum.GetValues(typeof(SheetType)).Cast<SheetType>().Where(sheetType => !listWorkbookSheets.Select(x => x.Name).Contains(sheetType.ToString())).Select(sheetType => sheetType.ToString()).ToList();
        }

        private void SetExistingECSheetsToDictionary()
        {
            List<Worksheet> listWorkbookSheets = workbookService.Workbook.Worksheets.Cast<Worksheet>().ToList();
            List<string> allECsheetsEnum = Enum.GetNames(typeof(SheetType)).ToList();
            // Cleared first so that sheets removed since the last call leave no entry behind.
            ECMappedSheets.Clear();
            listWorkbookSheets.FindAll(sheet => allECsheetsEnum.Contains(sheet.Name)).ForEach(sheet =>
            {
                SheetType sheetType = (SheetType)Enum.Parse(typeof(SheetType), sheet.Name);
                ECMappedSheets.Add(sheetType, sheet);
            });
        }
        
    }
}
