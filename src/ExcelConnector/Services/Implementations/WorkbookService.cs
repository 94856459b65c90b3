/*
 * Caches a SheetState for each worksheet of each open workbook and keeps the ribbon in step with
 * the active sheet's state. EnsureSheetCacheEntry adds any missing workbook/sheet pair before it
 * is read or written, so lookups by the current pair do not hit a missing key. Workbook activation
 * and RefreshCurrentWorkbooks prune closed workbooks or deleted sheets, but only when Excel's
 * count differs from the cached count.
 */
using Microsoft.Office.Interop.Excel;
using ExcelConnector.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Log = log4net.ILog;
using MethodBase = System.Reflection.MethodBase;
using LogManager = log4net.LogManager;
using ExcelConnector.Constants;
using ExcelConnector.Properties;
using Ninject;

namespace ExcelConnector.Services.Implementations
{
   public class WorkbookService : IWorkbookService
   {
      private static readonly Log log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      protected Workbook workbook;

      public Workbook Workbook
      {
         get
         {
            // The active workbook is read only while the field is null; after that the same
            // workbook is returned until the setter replaces it.
            if (workbook == null)
            {
               workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            }

            return workbook;
         }
         set
         {
            workbook = value;
         }
      }

      /// <summary>
      /// The outer key is the workbook and the inner key the worksheet; a missing pair is created
      /// as SheetState.Off unless the caller passes another initial state.
      /// </summary>
      protected Dictionary<Workbook, Dictionary<Worksheet, SheetState>> workbookList;
      private readonly IActiveSheetService activeSheetService;
      private readonly ISheetService _sheetService;

      public Dictionary<Workbook, Dictionary<Worksheet, SheetState>> WorkbookList
      {
         get
         {
            if (workbookList == null)
               workbookList = new Dictionary<Workbook, Dictionary<Worksheet, SheetState>>();
            return workbookList;

         }
         set
         {
            workbookList = value;
         }
      }

      [Inject]
      public WorkbookService(IActiveSheetService activeSheetService, ISheetService sheetService)
      {
         this.activeSheetService = activeSheetService;
         _sheetService = sheetService;
      }
			/// <summary>
			/// Looks across every cached workbook, not just the current one, so true means some
			/// sheet anywhere has the state.
			/// </summary>
			public bool IsSheetInStateInCache(SheetState state)
			{
				foreach (Dictionary<Worksheet, SheetState> sheetCache in WorkbookList.Values)
				{
					if (sheetCache.ContainsValue(state))
               {
						return true;
					}
				}

				return false;
			}


			public bool IsCurrentWorksheetInState(SheetState state)
      {
         Workbook currentWorkbook = Workbook;
         Worksheet currentSheet = activeSheetService.Sheet;

         if (currentWorkbook == null)
         {
            throw new ApplicationException("Current Workbook in ExcelHelper is null");
         }

         if (currentSheet == null)
         {
            throw new ApplicationException("Current Sheet in ExcelHelper is null");
         }

         // An uncached sheet gets an Off entry here, so it is reported as Off instead of throwing
         // KeyNotFoundException.
         EnsureSheetCacheEntry(currentWorkbook, currentSheet);

         return WorkbookList[currentWorkbook][currentSheet].Equals(state);
      }

      public void SetCurrentSheetState(SheetState state)
      {
         Workbook currentWorkbook = this.Workbook;
         Worksheet currentSheet = activeSheetService.Sheet;

         // Unlike IsCurrentWorksheetInState, a missing workbook or sheet only logs and skips the
         // update instead of throwing.
         if (currentWorkbook == null)
         {
            log.Warn("Current Workbook in ExcelHelper is null - cannot update WorkbookList cache!");
            return;
         }

         if (currentSheet == null)
         {
            log.Warn("Current Sheet in ExcelHelper is null - cannot update WorkbookList cache!");
            return;
         }

         EnsureSheetCacheEntry(currentWorkbook, currentSheet);

         WorkbookList[currentWorkbook][currentSheet] = state;
         // Runs after the store so the ribbon's LoggedOn flag reflects the new state.
         RefreshJiraRibbonLoginState(currentSheet);

      }

      public void WorkbookActivated(Workbook workbook)
      {
         //Set default value to newly created sheet
         EnsureSheetCacheEntry(workbook, workbook.ActiveSheet);

         // Update the Jira ribbon visibility
         Globals.Ribbons.ExcelConnectorRibbon.SetRibbonItemsVisiblity(WorkbookList[workbook][workbook.ActiveSheet]);

         //Remove unexisted workbooks from workbook service
         var list = new List<Workbook>();
         // Example: with three workbooks open and four cached, the cached workbook not found among
         // Excel's workbooks is removed. Equal counts skip the scan entirely.
         if (!Globals.ThisAddIn.Application.Workbooks.Count.Equals(WorkbookList.Keys.Count))
         {
            foreach (Workbook wb in Globals.ThisAddIn.Application.Workbooks)
            {
               list.Add(wb);
            }

            foreach (Workbook alreadyInCacheWB in WorkbookList.Keys.ToList())
            {
               if (!list.Contains(alreadyInCacheWB))
               {
                  WorkbookList.Remove(alreadyInCacheWB);
               }
            }
         }
      }

      public void RefreshJiraRibbonLoginState(Worksheet activeWorksheet)
      {
         // Indexes the cache directly, so the current workbook and this sheet must already be
         // cached or KeyNotFoundException is thrown.
         Globals.Ribbons.ExcelConnectorRibbon.LoggedOn = WorkbookList[Workbook][activeWorksheet].Equals(SheetState.Online);
      }

      public bool IsAnySheetOnline()
      {
         return WorkbookList.Any(workbook => workbook.Value.Any(worksheet => worksheet.Value.Equals(SheetState.Online)));
      }

      public Worksheet GetAnyOnlineSheet()
      {
         // First throws InvalidOperationException when no sheet is online, so call this only after
         // IsAnySheetOnline returns true, as RefreshCurrentWorkbooks does.
         return WorkbookList.Values.SelectMany(ws => ws).ToList().First(pair => pair.Value.Equals(SheetState.Online)).Key;
      }

      private void GenerateSheetWhenNotCached()
      {
         // A sheet is generated only when it is not yet cached, using the URL of some online
         // sheet.
         if (!WorkbookList.ContainsKey(Workbook) || !WorkbookList[Workbook].ContainsKey(activeSheetService.Sheet))
         {
            _sheetService.GenerateSheet(_sheetService.GetURLFromSheet(GetAnyOnlineSheet()));
         }
      }

      private void EnsureSheetCacheEntry(Workbook wb, Worksheet ws, SheetState initialState = SheetState.Off)
      {
         if (!WorkbookList.ContainsKey(wb))
         {
            WorkbookList.Add(wb, new Dictionary<Worksheet, SheetState>());
         }

         // An existing entry keeps its state; initialState applies only when the pair is added.
         if (!WorkbookList[wb].ContainsKey(ws))
         {
            WorkbookList[wb].Add(ws, initialState);
         }
      }

      public void DeleteWorkSheetFromCache(Worksheet worksheet)
      {
         WorkbookList[Workbook].Remove(worksheet);
      }

      public void RefreshCurrentWorkbooks()
      {
         // Bind the current sheet
         activeSheetService.BindActiveSheet();

         if (Settings.Default.AutoLoginNewSheet && IsAnySheetOnline())
         {
            // If the auto login setting is enabled and any sheet in the book is online, the add-in will 
            // generate the worksheet and use the last server used by other worksheets.
            GenerateSheetWhenNotCached();
            // Must follow GenerateSheetWhenNotCached, because once the entry exists the sheet
            // counts as cached and no sheet would be generated. A sheet already cached as Off
            // stays Off, since only new entries take the Online state.
            EnsureSheetCacheEntry(Workbook, activeSheetService.Sheet, SheetState.Online);
         }
         else
         {
            //otherwise make sure the workbook is in the list and set the state to off
            EnsureSheetCacheEntry(Workbook, activeSheetService.Sheet, SheetState.Off);
         }

         // Update the Jira ribbon visibility
         Globals.Ribbons.ExcelConnectorRibbon.SetRibbonItemsVisiblity(WorkbookList[Workbook][activeSheetService.Sheet]);

         //Remove unexisted sheets from that doc
         var list = new List<Worksheet>();
         // Same pruning as for workbooks, limited to the current workbook's sheets and skipped
         // when the counts match.
         if (!Workbook.Sheets.Count.Equals(WorkbookList[Workbook].Keys.Count))
         {
            foreach (Worksheet ws in Workbook.Sheets)
            {
               list.Add(ws);
            }

            foreach (Worksheet alreadyInCacheWs in WorkbookList[Workbook].Keys.ToList())
            {
               if (!list.Contains(alreadyInCacheWs))
               {
                  WorkbookList[Workbook].Remove(alreadyInCacheWs);
               }
            }
         }
      }
   }
}
