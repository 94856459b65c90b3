/*
 * COM interop view of the Office ribbon, exposing only tab activation by control ID.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport]
    [TypeIdentifier]
    [Guid("000C03A7-0000-0000-C000-000000000046")]
    public interface IRibbonUI
    {
        [DispId(4)]
        void ActivateTab([In][MarshalAs(UnmanagedType.BStr)] string ControlID);
    }
}
