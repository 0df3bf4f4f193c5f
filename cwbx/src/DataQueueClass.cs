/*
 * Drives a native data queue object through COM, with QueueName as the default member. Create
 * takes optional attributes that default to null. Peek and Read take a wait time that defaults to
 * 0, return the entry as a VARIANT and give sender details through an optional out argument. Write
 * sends a VARIANT entry and by default passes true for commitBeforeReturn.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Runtime = System.Runtime.InteropServices;

namespace cwbx {
    [Guid("86F9DB16-15D5-11D2-849C-0004AC94E175")]
    [DefaultMember("QueueName")]
    [ClassInterface(Runtime.ClassInterfaceType.None)]
    [TypeLibType(Runtime.TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public partial class DataQueueClass : IcwbxDataQueue, DataQueue {
        // Methods:
        [DispId(4)]
        public virtual extern void Create([In, MarshalAs(Runtime.UnmanagedType.Interface)] DataQueueAttributes dqAttributes = null);
        [DispId(5)]
        public virtual extern void Delete();
        /// <summary>
        /// Peek and Read have identical signatures and differ only in dispatch ID, 6 versus 7, so
        /// swapping the attributes would silently call the other operation.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(Runtime.UnmanagedType.Struct)]
        public virtual extern object Peek([In, Optional, DefaultParameterValue(0)] int waitTime, [Optional, MarshalAs(Runtime.UnmanagedType.Struct)] out object senderInfo);
        [DispId(7)]
        [return: MarshalAs(Runtime.UnmanagedType.Struct)]
        public virtual extern object Read([In, Optional, DefaultParameterValue(0)] int waitTime, [Optional, MarshalAs(Runtime.UnmanagedType.Struct)] out object senderInfo);
        [DispId(8)]
        public virtual extern void Write([In, MarshalAs(Runtime.UnmanagedType.Struct)] object dqData, [In, Optional, DefaultParameterValue(true)] bool commitBeforeReturn);
        [DispId(9)]
        public virtual extern void Clear();
        [DispId(10)]
        [return: MarshalAs(Runtime.UnmanagedType.Interface)]
        public virtual extern DataQueueAttributes QueryAttributes();
    }
}
