/*
 * Converts data between code pages through a COM-imported object. Convert takes the source and
 * returns the target as VARIANTs, so their types are settled at run time. The optional out
 * arguments report the converted length, the error count and the index of the first error.
 */
using System;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("3DEF9945-1673-11D2-849C-0004AC94E175")]
    [TypeLibType(Runtime.TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [ComImport]
    public class CodePageConverterClass : IcwbxCodePageConverter, CodePageConverter {
        // Methods:
        [DispId(8)]
        public virtual extern void Convert([In, MarshalAs(Runtime.UnmanagedType.Struct)] object source, [MarshalAs(Runtime.UnmanagedType.Struct)] out object target, [Optional, MarshalAs(Runtime.UnmanagedType.Struct)] out object convertedLength, [Optional, MarshalAs(Runtime.UnmanagedType.Struct)] out object numberOfErrors, [Optional, MarshalAs(Runtime.UnmanagedType.Struct)] out object firstErrorIndex);
    }
}
