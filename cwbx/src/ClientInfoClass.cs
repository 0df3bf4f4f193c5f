/*
 * Exposes a COM-imported client-information object. The SpecialName getter acts as the
 * parameterized property OpNavPluginInstallStatus, which takes a plugin name as a BSTR and returns
 * bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("86F9DB14-15D5-11D2-849C-0004AC94E175")]
    [TypeLibType(Runtime.TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [ComImport]
    public class ClientInfoClass : IcwbxClientInfo, ClientInfo {
        // Properties:
        [SpecialName]
        [DispId(6)]
        public virtual extern bool get_OpNavPluginInstallStatus([In, MarshalAs(Runtime.UnmanagedType.BStr)] string pluginName);
    }
}
