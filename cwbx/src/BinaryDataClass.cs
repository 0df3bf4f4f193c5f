/*
 * Wraps a native binary buffer reached through COM, addressed by int index and length. All four
 * methods are marked restricted in the type library, which keeps them out of late-bound views.
 * Read and Write pass one byte by reference, so the native side receives the address of the
 * caller's storage.
 */
using System;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("1D60C9E2-3644-11D4-92E2-002035AE9B5D")]
    [TypeLibType(Runtime.TypeLibTypeFlags.FHidden)]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [ComImport]
    public class BinaryDataClass : IcwbxBinaryData, BinaryData {
        // Methods:
        [DispId(2)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern void Read([In] int index, [In] int Length, out byte Bytes);
        [DispId(3)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern void Write([In] int index, [In] int Length, [In] ref byte Bytes);
        [DispId(5)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern void IncrementLength([In] int increment);
        [DispId(6)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern void ClearLength();
    }
}
