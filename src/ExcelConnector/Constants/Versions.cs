/*
 * Holds cloud and server version strings, their previous versions and a release date.
 */
using System;

namespace ExcelConnector.Constants
{
    public class Versions
    {
        public const string CLOUD_VERSION = "1.2.4-AC";
        public const string CLOUD_PREV_VERSION = "1.2.3-AC";
        public const string SERVER_VERSION = "3.6.10";
        public const string SERVER_PREV_VERSION = "3.6.9";
        /// <summary>
        /// Aliases the previous server version rather than holding its own value.
        /// </summary>
        public const string OLD_ADD_ON_VERSION = SERVER_PREV_VERSION;
        public static readonly DateTime MSI_RELEASE_DATE = new DateTime(2022, 5, 18);
    }
}
