/*
 * Filters and refreshes the issue rows of the sheet, which run from row 5 down. search makes every
 * row visible, then uses Excel's Find/FindNext over the data block to collect the numbers of
 * matching rows. It then hides all data rows and unhides only those. refreshSelectedIssues reads
 * issue keys from the selected rows, fetches those issues, and updates both metadata stores. It
 * then passes each issue to insertNewIssueOrOverrideOld.
 */
using ExcelConnector.CreateMeta;
using ExcelConnector.REST;
using ExcelConnector.REST.Models;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;
using ExcelConnector;

namespace ExcelConnector.Utils
{
	public partial class ExcelHelper
	{
		public void refreshSelectedIssues()
		{
			MetaFileIO metaIO = globals.MetaFileIO;
			List<string> issueKeys = new List<string>();
			int issueKeyIndex = GetIndexOfColumnByHeader("issueKey");
			foreach (dynamic dyn in Sheet.Application.Selection)
			{
				Range range = (Range)dyn;
				// Rows whose key is empty or exactly "%" are skipped; selecting several cells in
				// one row adds that row's key once per cell.
				if ((string)Sheet.Cells[range.Row, issueKeyIndex].Value != null && !((string)Sheet.Cells[range.Row, issueKeyIndex].Value).Equals("%"))
				{
					issueKeys.Add(Sheet.Cells[range.Row, issueKeyIndex].Value);
				}
			}

			List<Issue> selectedIssues = Globals.Ribbons.ExcelConnectorRibbon.helper.JiraConnector.getIssues(issueKeys);

			// Both metadata stores are updated from the fetched issues before any row is passed on
			// for insertion.
			metaIO.updateEditMeta(selectedIssues);
			metaIO.refreshCreateMetaForIssues(selectedIssues);

			foreach (Issue issue in selectedIssues)
			{
				insertNewIssueOrOverrideOld(issue);
			}
		}

		private void hideAllRows()
		{
			// Column 4 sets the extent, from row 5 up to the row before its first empty cell.
			int lastRowWithContent = getFirstEmptyRow(4) - 1;
			for (int i = 5; i <= lastRowWithContent; i++)
			{
				Sheet.Rows[i, Missing.Value].EntireRow.Hidden = true;
			}
		}

		public void search(string searchString)
		{
			if (String.IsNullOrWhiteSpace(searchString))
			{
				showAllRows();
			}
			else
			{
				showAllRows();

				Range firstMatch = null;
				Range lastMatch = null;

				Range rngSearchArea = Sheet.Range[Sheet.Cells[5, 1], 
															Sheet.Cells[getFirstEmptyRow(4) - 1, FindLastColumn(4)]];

				// Matches part of a cell's value, ignoring case, scanning row by row.
				firstMatch = rngSearchArea.Find(searchString, Type.Missing, XlFindLookIn.xlValues, XlLookAt.xlPart, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);

				// A set keeps a row once even when several of its cells match.
				HashSet<int> matchingRows = new HashSet<int>();
				// FindNext wraps around the area, so the loop stops when it returns to the first
				// hit's address; hits at A7, C9, then A7 again give rows {7, 9}.
				while (firstMatch != null)
				{
					if (lastMatch == null)
					{
						lastMatch = firstMatch;
					}
					else if (firstMatch.get_AddressLocal(XlReferenceStyle.xlA1, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value) == lastMatch.get_AddressLocal(XlReferenceStyle.xlA1, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value))
					{
						break;
					}

					matchingRows.Add(firstMatch.Row);
					firstMatch = rngSearchArea.FindNext(firstMatch);
				}

				//Hide all rows except those with a matching cell.
				hideAllRows();
				foreach (int rowNum in matchingRows)
				{
					Sheet.Rows[rowNum, Missing.Value].EntireRow.Hidden = false;
				}
			}
		}

		public bool sheetHasAnyColumns()
		{
			// Row 3, column 1 is taken as the first header cell; if it is empty or whitespace, the
			// sheet counts as having no columns.
			if (String.IsNullOrWhiteSpace(Sheet.Cells[3, 1].Value))
			{
				return false;
			}
			
			return true;
		}
	}
}
