/*
 * Holds the sender details of a data queue entry, with UserProfileName as default member. The
 * restricted Populate fills it from an int data handle and reports its outcome through an int out
 * parameter.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("43E0F3E3-3DFA-11D2-8392-0004ACBA1FF2")]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [DefaultMember("UserProfileName")]
    [ComImport]
    public class DataQueueSenderInfoClass : IcwbxDataQueueSenderInfo, DataQueueSenderInfo {
        // Methods:
        [DispId(5)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern void Populate([In] int dqDataHandle, out int ReturnCode);
    }
}
