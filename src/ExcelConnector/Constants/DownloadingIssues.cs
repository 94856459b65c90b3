/*
 * Declares a single integer threshold constant for downloaded issue counts.
 */
namespace ExcelConnector.Constants
{
    public class DownloadingIssues
    {
        public const int MAX_ISSUES_BEFORE_WARNING = 1999;
    }
}
