/*
 * Records how an uploaded file is to be created, through a COM-imported object.
 * SetUploadCreationInfo needs only the create option. When omitted, the member text, file text and
 * base file default to empty strings, authority defaults to cwbdtObjAuthReadWrite and record
 * length to 0. GetUploadCreationInfo reads the same six settings back in the same order.
 */
using System;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("35DD1AAD-0CAB-11D3-8392-C4CC6678F234")]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [ComImport]
    public class DatabaseAS400FileClass : IcwbxDatabaseAS400File, DatabaseAS400File {
        // Methods:
        [DispId(1)]
        public virtual extern void SetUploadCreationInfo([In] cwbdtAS400FileCreateEnum createOption, [In, Optional, DefaultParameterValue(""), MarshalAs(Runtime.UnmanagedType.BStr)] string memberText, [In, Optional, DefaultParameterValue(""), MarshalAs(Runtime.UnmanagedType.BStr)] string fileText, [In, Optional, DefaultParameterValue(cwbdtObjectAuthorityEnum.cwbdtObjAuthReadWrite)] cwbdtObjectAuthorityEnum objectAuthority, [In, Optional, DefaultParameterValue(""), MarshalAs(Runtime.UnmanagedType.BStr)] string createBasedOnFile, [In, Optional, DefaultParameterValue(0)] int recordLength);
        /// <summary>
        /// Every value comes back as a VARIANT boxed in object, so callers must cast each one,
        /// recordLength included, before use.
        /// </summary>
        [DispId(4)]
        public virtual extern void GetUploadCreationInfo([MarshalAs(Runtime.UnmanagedType.Struct)] out object createOption, [MarshalAs(Runtime.UnmanagedType.Struct)] out object memberText, [MarshalAs(Runtime.UnmanagedType.Struct)] out object fileText, [MarshalAs(Runtime.UnmanagedType.Struct)] out object objectAuthority, [MarshalAs(Runtime.UnmanagedType.Struct)] out object createBasedOnFile, [MarshalAs(Runtime.UnmanagedType.Struct)] out object recordLength);
    }
}
