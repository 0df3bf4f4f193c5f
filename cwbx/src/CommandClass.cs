using System;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("86F9DB27-15D5-11D2-849C-0004AC94E175")]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [TypeLibType(Runtime.TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public partial class CommandClass : IcwbxCommand, Command {
        // Methods:
        [DispId(3)]
        public virtual extern void Run([In, MarshalAs(Runtime.UnmanagedType.BStr)] string commandText);
    }
}
