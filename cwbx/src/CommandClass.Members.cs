namespace cwbx {
    /// <summary>
    /// The member that callers use beyond Run, declared in CommandClass.cs.
    /// </summary>
    public partial class CommandClass {
        public virtual extern string Text { get; set; }
    }
}
