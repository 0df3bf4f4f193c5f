/*
 * Gives the class the sign-on, message, command, converter, timeout, data-queue and SignOff
 * members of IcwbxSystem with matching types; each is extern, so its body lies outside managed
 * code, and virtual.
 */
namespace cwbx {
    /// <summary>
    /// The members that callers use beyond those declared in AS400SystemClass.cs.
    /// </summary>
    public partial class AS400SystemClass {
        public virtual extern string UserID { get; set; }
        public virtual extern string Password { get; set; }
        public virtual extern IcwbxMessages Messages { get; }
        public virtual extern IcwbxCommands Commands { get; }
        public virtual extern IcwbxStringConverter ConvTable { get; }
        public virtual extern int NLV { get; set; }
        public virtual extern int DefaultQueryTimeOut { get; set; }
        public virtual extern IcwbxDataQueues Dtaqs { get; }
        public virtual extern void SignOff();
    }
}
