using System.Linq;
using ExcelConnector.Constants;

namespace ExcelConnector.Models.Issues.Fields
{
    public class Field
    {
		private string viewableContent;

		public string ViewableContent { get => viewableContent; set => viewableContent = value; }

		/// <summary>
		/// Starts as an empty string, not null. RemoveExcelFormulaMarker reads Length, so content
		/// passed to the other constructor must not be null.
		/// </summary>
		public Field()
		{
			viewableContent = "";
		}

		public Field(string viewableContent)
        {
            this.viewableContent = viewableContent;
        }


        /***
         * Fix incorrectly clearing cells with specific formatting
         * (like Number or Date), when string starts with "="
         * 
         * This issue caused by formula evaluation: 
         * "=12345678" is Number, 
         * "=12.03" equals 3
         * "=01.12.2019" is Date
         * 
         * This method should be applied before Field value assignment
         ***/
        public Field RemoveExcelFormulaMarker()
        {
            if (viewableContent.Length > 0)
            {
                if (ExcelFormulaSings.EXCEL_FORMULA_SIGNS.Any(sign => viewableContent.StartsWith(sign)))
                {
                    // The leading space stops the sheet from evaluating the text. For example,
                    // "=12.03" becomes " =12.03" and stays text. The cell then differs from the
                    // tracker value by that space.
                    viewableContent = " " + viewableContent;
                }
            }
            return this;
        }

	    public override string ToString()
	    {
		    return viewableContent;
	    }


    }
}
