/*
 * Declares a COM-imported class whose extern methods run in the native object registered under the
 * class Guid. Each call is dispatched by the ID beside it, and strings travel as BSTRs. Define
 * names a system, and DefineLike names one after another AS400System. Connect, Verify, Disconnect
 * and IsConnected each take a cwbcoServiceEnum to pick the service. Signon, VerifyUserIDPassword
 * and ChangePassword handle credentials, and DefaultMember makes SystemName the default member for
 * late-bound callers.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("86F9DB12-15D5-11D2-849C-0004AC94E175")]
    [DefaultMember("SystemName")]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [TypeLibType(Runtime.TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public partial class AS400SystemClass : IcwbxSystem, AS400System {
        // Methods:
        [DispId(0x17)]
        public virtual extern void Define([In, MarshalAs(Runtime.UnmanagedType.BStr)] string SystemName);
        /// <summary>
        /// The second argument is marshalled as a COM interface pointer, so any AS400System
        /// implementation can be passed, not only this class.
        /// </summary>
        [DispId(0x18)]
        public virtual extern void DefineLike([In, MarshalAs(Runtime.UnmanagedType.BStr)] string SystemName, [In, MarshalAs(Runtime.UnmanagedType.Interface)] AS400System system);
        [DispId(0x19)]
        public virtual extern void Connect([In] cwbcoServiceEnum service);
        [DispId(0x1a)]
        public virtual extern bool Verify([In] cwbcoServiceEnum service);
        [DispId(27)]
        public virtual extern void Disconnect([In] cwbcoServiceEnum service);
        /// <summary>
        /// Unlike Verify, which returns bool, this returns the native int unchanged.
        /// </summary>
        [DispId(0x1c)]
        public virtual extern int IsConnected([In] cwbcoServiceEnum service);
        [DispId(0x1d)]
        public virtual extern void Signon();
        [DispId(30)]
        public virtual extern void VerifyUserIDPassword([In, MarshalAs(Runtime.UnmanagedType.BStr)] string UserID, [In, MarshalAs(Runtime.UnmanagedType.BStr)] string Password);
        [DispId(0x1f)]
        public virtual extern void ChangePassword([In, MarshalAs(Runtime.UnmanagedType.BStr)] string UserID, [In, MarshalAs(Runtime.UnmanagedType.BStr)] string oldPassword, [In, MarshalAs(Runtime.UnmanagedType.BStr)] string newPassword);
    }
}
