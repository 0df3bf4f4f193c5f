/*
 * Declares the cwbx COM interfaces: a system reached through AS400System leads to its messages,
 * commands, string converter and data queues, and a DataQueue names its system through AS400.
 * AS400System and DataQueue carry ComImport, a Guid and a CoClass; the other short interfaces such
 * as Command and BinaryData add nothing to the Icwbx interface they extend.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace cwbx {
    public interface IcwbxSystem {
        void Define(string SystemName);
        void DefineLike(string SystemName, AS400System system);
        /// <summary>
        /// Connecting, verifying, disconnecting and the connected check each work per service,
        /// given as a cwbcoServiceEnum value; IsConnected answers with an int, not a bool.
        /// </summary>
        void Connect(cwbcoServiceEnum service);
        bool Verify(cwbcoServiceEnum service);
        void Disconnect(cwbcoServiceEnum service);
        int IsConnected(cwbcoServiceEnum service);
        void Signon();
        /// <summary>
        /// The user and password to check are arguments here, apart from the UserID and Password
        /// properties.
        /// </summary>
        void VerifyUserIDPassword(string UserID, string Password);
        void ChangePassword(string UserID, string oldPassword, string newPassword);
        string UserID { get; set; }
        string Password { get; set; }
        IcwbxMessages Messages { get; }
        IcwbxCommands Commands { get; }
        IcwbxStringConverter ConvTable { get; }
        int NLV { get; set; }
        int DefaultQueryTimeOut { get; set; }
        IcwbxDataQueues Dtaqs { get; }
        void SignOff();
    }

    /// <summary>
    /// new AS400System() builds the class named by CoClass.
    /// </summary>
    [ComImport, Guid("b606d4a9-cd13-4490-a632-cc768d967878"), CoClass(typeof(HostSystem))]
    public interface AS400System : IcwbxSystem {
    }

    /// <summary>
    /// Items are counted from 1.
    /// </summary>
    public interface IcwbxMessages {
        int Count { get; }
        IcwbxMessage this[int index] { get; }
    }

    public interface IcwbxMessage {
        string Description { get; }
    }

    public interface IcwbxCommands {
        Command Add();
    }

    public interface IcwbxDataQueues {
        /// <summary>
        /// A data queue is looked up by calling Item with its name, not through an indexer.
        /// </summary>
        DataQueue Item(string name);
    }

    public interface IcwbxStringConverter {
        int AS400CCSID { get; }
    }

    public interface IcwbxDataQueue {
        /// <summary>
        /// The attributes argument is optional and defaults to null.
        /// </summary>
        void Create(DataQueueAttributes dqAttributes = null);
        void Delete();
        /// <summary>
        /// Peek and Read both hand back the entry as an object and the sender details through an
        /// out argument.
        /// </summary>
        object Peek(int waitTime, out object senderInfo);
        object Read(int waitTime, out object senderInfo);
        void Write(object dqData, bool commitBeforeReturn);
        void Clear();
        DataQueueAttributes QueryAttributes();
        AS400System AS400 { get; set; }
        string Path { get; set; }
        string Key { get; set; }
        bool IsReadOnly { get; set; }
        string Library { get; set; }
        /// <summary>
        /// Exists is reported as a TriState rather than a bool.
        /// </summary>
        TriState Exists { get; }
        void Send(ref object data);
        void Receive(int index, ref string key, ref object data);
        void Receive(int index, ref string key, ref object data, int keyLength, int waitTime);
    }

    /// <summary>
    /// new DataQueue() builds the class named by CoClass.
    /// </summary>
    [ComImport, Guid("e5494276-b653-4be3-9c44-2bf5d91c164c"), CoClass(typeof(HostDataQueue))]
    public interface DataQueue : IcwbxDataQueue {
    }

    public interface DataQueueAttributes {
    }

    public interface IcwbxCommand {
        void Run(string commandText);
        string Text { get; set; }
    }

    public interface Command : IcwbxCommand {
    }

    public interface IcwbxBinaryData {
        /// <summary>
        /// Bytes is a single byte, out for Read and ref for Write, with the start index and length
        /// given apart.
        /// </summary>
        void Read(int index, int Length, out byte Bytes);
        void Write(int index, int Length, ref byte Bytes);
        void IncrementLength(int increment);
        void ClearLength();
    }

    public interface BinaryData : IcwbxBinaryData {
    }

    public interface IcwbxClientInfo {
        bool get_OpNavPluginInstallStatus(string pluginName);
    }

    public interface ClientInfo : IcwbxClientInfo {
    }

    public interface IcwbxCodePageConverter {
        /// <summary>
        /// Every result, from the converted value to the error count and first error index, comes
        /// back through an out object.
        /// </summary>
        void Convert(object source, out object target, out object convertedLength, out object numberOfErrors, out object firstErrorIndex);
    }

    public interface CodePageConverter : IcwbxCodePageConverter {
    }

    public interface IcwbxDataQueueSenderInfo {
        /// <summary>
        /// The outcome comes back in ReturnCode, not as a return value.
        /// </summary>
        void Populate(int dqDataHandle, out int ReturnCode);
    }

    public interface DataQueueSenderInfo : IcwbxDataQueueSenderInfo {
    }

    public interface IcwbxDatabaseAS400File {
        void SetUploadCreationInfo(cwbdtAS400FileCreateEnum createOption, string memberText, string fileText, cwbdtObjectAuthorityEnum objectAuthority, string createBasedOnFile, int recordLength);
        /// <summary>
        /// Returns the six values that SetUploadCreationInfo takes, as untyped out objects.
        /// </summary>
        void GetUploadCreationInfo(out object createOption, out object memberText, out object fileText, out object objectAuthority, out object createBasedOnFile, out object recordLength);
    }

    public interface DatabaseAS400File : IcwbxDatabaseAS400File {
    }

    public interface IcwbxDatabaseDataErrors {
        /// <summary>
        /// GetEnumerator lets foreach walk the errors; Append adds one by type, row and column.
        /// </summary>
        IEnumerator GetEnumerator();
        void Append(cwbdtDataErrorEnum Type, int Row, int Column);
    }

    public interface DatabaseDataErrors : IcwbxDatabaseDataErrors {
    }
}
