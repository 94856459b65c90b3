/*
 * Parses a version split into at least three string parts into Major, Minor and Patch. A trailing
 * "-AC" marker on the patch part is removed before parsing. A FormatException is logged and not
 * rethrown, so the parts already parsed keep their values and the rest stay 0.
 */
using System;
using System.Reflection;
using log4net;

namespace ExcelConnector.Models.Compatibility
{
    public class EcVersion
    {
        private const string cloudSuffix = "-AC";
        private const int majorIdx = 0;
        private const int minorIdx = 1;
        private const int patchIdx = 2;

        public int Major { get; }
        public int Minor { get; }
        public int Patch { get; }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EcVersion(string[] version)
        {
            try
            {
                Major = int.Parse(version[majorIdx]);
                Minor = int.Parse(version[minorIdx]);
                if (version[patchIdx].Contains(cloudSuffix))
                {
                    // Cuts the suffix length off the end, so "7-AC" becomes "7" and Patch is 7.
                    Patch = int.Parse(version[patchIdx].Substring(0, version[patchIdx].Length - cloudSuffix.Length));
                }
                else
                {
                    Patch = int.Parse(version[patchIdx]);
                }
            } catch (FormatException e)
            {
                // After a parse failure, for example {"3","x","1"}, Major is 3 while Minor and
                // Patch stay 0.
                log.Error("EcVersion parsing error:  Major: " + version[majorIdx] + " Minor: " + version[minorIdx] + " Patch: " + version[patchIdx], e);
            }

        }

    }
}
