/*
 * Collects data errors as type, row and column entries in a COM-imported collection. GetEnumerator
 * uses dispatch ID -4, the standard COM enumeration ID. The custom marshaler turns the native
 * IEnumVARIANT into an IEnumerator, so foreach can walk the errors.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("092EA4E8-1E84-11D3-9159-002035AE9B5D")]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [ComImport]
    public class DatabaseDataErrorsClass : IcwbxDatabaseDataErrors, DatabaseDataErrors, IEnumerable {
        // Methods:
        [DispId(-4)]
        [return: MarshalAs(Runtime.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern IEnumerator GetEnumerator();
        [DispId(2)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern void Append([In] cwbdtDataErrorEnum Type, [In] int Row, [In] int Column);
    }
}
