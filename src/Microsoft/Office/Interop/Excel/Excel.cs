/*
 * Declares a minimal COM surface for driving Excel. Application hands out Workbooks, whose Open
 * returns a Workbook that inherits Close, Saved and ExportAsFixedFormat from _Workbook, and the
 * two enums supply argument values for those calls. Each interface is a ComImport type keyed by
 * its Guid and marked TypeIdentifier. Optional parameters are object values marshalled as
 * VARIANTs, so callers pass System.Reflection.Missing.Value for arguments Excel should treat as
 * omitted.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
    [DefaultMember("_Default"), ComImport, Guid("000208DB-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(15) adds the locale id as the sixteenth unmanaged argument, after the
        /// fifteen managed parameters Filename through CorruptLoad.
        /// </summary>
        [LCIDConversion(15), DispId(0x783)][return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Excel.Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Origin, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Delimiter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Editable, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Notify, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Converter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFixedFormatType")]
    public enum XlFixedFormatType : int
    {
        /// <summary>
        /// These numbers are what cross the COM boundary, so they must match Excel's own constants
        /// exactly.
        /// </summary>
        xlTypePDF = 0,
        xlTypeXPS = 1
    }
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAction")]
    public enum XlSaveAction : int
    {
        /// <summary>
        /// Only xlDoNotSaveChanges is used, as the SaveChanges argument of Close.
        /// </summary>
        xlDoNotSaveChanges = 2,
        xlSaveChanges = 1
    }
    [TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046"), ComImport]
    public interface _Workbook
    {
        /// <summary>
        /// LCIDConversion(3) places the locale id after SaveChanges, Filename and RouteWorkbook, as
        /// the fourth unmanaged argument.
        /// </summary>
        [LCIDConversion(3), DispId(0x115)]
        void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);
        bool Saved
        {
            // LCIDConversion(0) puts the locale id first, so on the setter the new value becomes
            // the second unmanaged argument.
            [LCIDConversion(0), DispId(0x12a)]
            get;
            [LCIDConversion(0), DispId(0x12a)]
            [param: In]
            set;
        }
        /// <summary>
        /// This method has no LCIDConversion, so its nine managed parameters map straight through;
        /// Type is a plain int enum while the rest are VARIANTs.
        /// </summary>
        [DispId(0x9bd)]
        void ExportAsFixedFormat([In] Microsoft.Office.Interop.Excel.XlFixedFormatType Type, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Quality, [Optional, In, MarshalAs(UnmanagedType.Struct)] object IncludeDocProperties, [Optional, In, MarshalAs(UnmanagedType.Struct)] object IgnorePrintAreas, [Optional, In, MarshalAs(UnmanagedType.Struct)] object From, [Optional, In, MarshalAs(UnmanagedType.Struct)] object To, [Optional, In, MarshalAs(UnmanagedType.Struct)] object OpenAfterPublish, [Optional, In, MarshalAs(UnmanagedType.Struct)] object FixedFormatExtClassPtr);
    }
    /// <summary>
    /// The Excel application object, carrying only the members this tool calls; the bool
    /// properties take a locale id like Saved.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Application
    {
        Microsoft.Office.Interop.Excel.Workbooks Workbooks
        {
            [DispId(0x23c)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Setting this to false suppresses Excel's prompts, which would otherwise block an
        /// unattended caller.
        /// </summary>
        bool DisplayAlerts
        {
            [LCIDConversion(0), DispId(0x157)]
            get;
            [LCIDConversion(0), DispId(0x157)]
            [param: In]
            set;
        }
        [DispId(0x12e)]
        void Quit();
        bool ScreenUpdating
        {
            [LCIDConversion(0), DispId(0x17e)]
            get;
            [LCIDConversion(0), DispId(0x17e)]
            [param: In]
            set;
        }
        bool Visible
        {
            [LCIDConversion(0), DispId(0x22e)]
            get;
            [LCIDConversion(0), DispId(0x22e)]
            [param: In]
            set;
        }
    }
    /// <summary>
    /// What Workbooks.Open returns; it shares the IID of _Workbook and carries its members.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Workbook : _Workbook
    {
    }
}
