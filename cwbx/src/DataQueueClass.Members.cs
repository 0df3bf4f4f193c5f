/*
 * Gives the class the host, path, key, library and entry members of IcwbxDataQueue with matching
 * types; each is extern, so its body lies outside managed code, and virtual.
 */
namespace cwbx {
    /// <summary>
    /// The members that callers use beyond those declared in DataQueueClass.cs.
    /// </summary>
    public partial class DataQueueClass {
        public virtual extern AS400System AS400 { get; set; }
        public virtual extern string Path { get; set; }
        public virtual extern string Key { get; set; }
        public virtual extern bool IsReadOnly { get; set; }
        public virtual extern string Library { get; set; }
        public virtual extern TriState Exists { get; }
        public virtual extern void Send(ref object data);
        /// <summary>
        /// Key and data travel by ref, in and out of one call; this overload omits keyLength and
        /// waitTime.
        /// </summary>
        public virtual extern void Receive(int index, ref string key, ref object data);
        public virtual extern void Receive(int index, ref string key, ref object data, int keyLength, int waitTime);
    }
}
