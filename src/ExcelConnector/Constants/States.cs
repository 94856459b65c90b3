/*
 * Defines NOT_FOUND as -1, a value outside any zero-based or one-based index.
 */
namespace ExcelConnector.Constants
{
	public class States
    {
		public const int NOT_FOUND = -1;
	}
}
