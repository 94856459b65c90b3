/*
 * Turns a comment count into cell text: nothing for zero, the singular text for one, and the
 * plural text for any other count.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Constants;
using Newtonsoft.Json;
using System;

namespace ExcelConnector.Models.Issues.Fields.Patterns
{
    public class CommentField
    {
        private int total = 0;

        public int Total { get => total; set => total = value; }

        public string ResolveViewable()
        {
            // Only exactly 0 gives empty text, so a negative total falls through to the plural
            // branch.
            if(total == 0) {
                return "";
            } else if(total == 1)
            {
                return String.Format(Translations.translate.CommentFieldSingle, Total.ToString());
            } else { 
                return String.Format(Translations.translate.CommentFieldPlural, Total.ToString()); 
            }
        }
    }
}
