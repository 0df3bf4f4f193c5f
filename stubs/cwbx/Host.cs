// Stand-in for IBM i Access (the cwbx COM server) and the IBM i host behind it, which cannot run
// here. The host is a folder: the system defined as NAME is IBMI_ROOT/NAME (IBMI_ROOT is an
// environment variable, by default the folder "ibmi" in the temp directory); the data queue
// /qsys.lib/LIB.lib/Q.dtaq is the folder IBMI_ROOT/NAME/qsys.lib/LIB.lib/Q.dtaq; each entry is one
// file in it, taken in the order of the file names, with its key on the first line and its data
// after it; CL commands run on the host are appended to IBMI_ROOT/NAME/joblog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace cwbx {
    public class HostSystem : AS400System, IcwbxMessages, IcwbxCommands, IcwbxDataQueues, IcwbxStringConverter {
        private readonly List<HostMessage> messages = new List<HostMessage>();
        private string systemName;

        internal string Folder {
            get { return System.IO.Path.Combine(Environment.GetEnvironmentVariable("IBMI_ROOT") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ibmi"), systemName); }
        }

        public void Define(string SystemName) {
            systemName = SystemName;
        }

        public void Connect(cwbcoServiceEnum service) {
            if (!Directory.Exists(Folder)) {
                messages.Add(new HostMessage { Description = "System " + systemName + " not found: no folder " + Folder });
                throw new COMException(messages[messages.Count - 1].Description);
            }
        }

        /// <summary>
        /// Disconnect and SignOff do nothing in this stub, whereas IBM i Access ends the service
        /// connection or the sign-on.
        /// </summary>
        public void Disconnect(cwbcoServiceEnum service) {
        }

        public void SignOff() {
        }

        public string UserID { get; set; }
        public string Password { get; set; }
        public int NLV { get; set; }
        public int DefaultQueryTimeOut { get; set; }
        public IcwbxMessages Messages { get { return this; } }
        public IcwbxCommands Commands { get { return this; } }
        public IcwbxDataQueues Dtaqs { get { return this; } }
        public IcwbxStringConverter ConvTable { get { return this; } }

        int IcwbxMessages.Count { get { return messages.Count; } }
        IcwbxMessage IcwbxMessages.this[int index] { get { return messages[index - 1]; } }

        Command IcwbxCommands.Add() {
            return new HostCommand { Host = this };
        }

        DataQueue IcwbxDataQueues.Item(string name) {
            return new HostDataQueue { AS400 = this, Name = name.Trim() };
        }

        /// <summary>
        /// Always 37 in this stub, whereas IBM i Access reports the CCSID of the connected host.
        /// </summary>
        int IcwbxStringConverter.AS400CCSID { get { return 37; } }

        /// <summary>
        /// These six members throw NotSupportedException in this stub; IBM i Access carries them
        /// out.
        /// </summary>
        public void DefineLike(string SystemName, AS400System system) { throw new NotSupportedException(); }
        public bool Verify(cwbcoServiceEnum service) { throw new NotSupportedException(); }
        public int IsConnected(cwbcoServiceEnum service) { throw new NotSupportedException(); }
        public void Signon() { throw new NotSupportedException(); }
        public void VerifyUserIDPassword(string UserID, string Password) { throw new NotSupportedException(); }
        public void ChangePassword(string UserID, string oldPassword, string newPassword) { throw new NotSupportedException(); }
    }

    public class HostMessage : IcwbxMessage {
        public string Description { get; set; }
    }

    public class HostCommand : Command {
        internal HostSystem Host;

        public string Text { get; set; }

        public void Run(string commandText) {
            File.AppendAllText(System.IO.Path.Combine(Host.Folder, "joblog"), commandText + Environment.NewLine);
        }
    }

    public class HostDataQueue : DataQueue {
        private string library;
        internal string Name;

        public AS400System AS400 { get; set; }
        public string Path { get; set; }
        public string Key { get; set; }
        public bool IsReadOnly { get; set; }

        public string Library {
            get { return library; }
            set { library = value.Trim(); Path = "/qsys.lib/" + library + ".lib/" + Name + ".dtaq"; }
        }

        private string Folder {
            get { return System.IO.Path.Combine(((HostSystem)AS400).Folder, Path.TrimStart('/')); }
        }

        public TriState Exists {
            get { return Directory.Exists(Folder) ? TriState.True : TriState.False; }
        }

        public void Send(ref object data) {
            if (!Directory.Exists(Folder)) throw new COMException("Data queue " + Path + " not found");
            string entry = System.IO.Path.Combine(Folder, DateTime.UtcNow.Ticks.ToString("D19"));
            while (File.Exists(entry)) entry += "_";
            File.WriteAllText(entry, Key + "\n" + data);
        }

        public void Receive(int index, ref string key, ref object data) {
            Receive(index, ref key, ref data, 0, 0);
        }

        /// <summary>
        /// Takes the oldest entry, waiting up to waitTime seconds for one; key and data are ""
        /// where none came.
        /// </summary>
        public void Receive(int index, ref string key, ref object data, int keyLength, int waitTime) {
            string entry = Oldest(waitTime);
            key = "";
            data = "";
            if (entry == null) return;
            string[] parts = Split(entry);
            File.Delete(entry);
            key = parts[0];
            data = parts[1];
        }

        public object Peek(int waitTime, out object senderInfo) {
            senderInfo = null;
            string entry = Oldest(waitTime);
            return entry == null ? "" : Split(entry)[1];
        }

        public object Read(int waitTime, out object senderInfo) {
            string key = "";
            object data = "";
            senderInfo = null;
            Receive(0, ref key, ref data, 0, waitTime);
            return data;
        }

        private static string[] Split(string entry) {
            string[] parts = File.ReadAllText(entry).Split(new[] { '\n' }, 2);
            return new[] { parts[0].TrimEnd('\r'), parts.Length > 1 ? parts[1] : "" };
        }

        private string Oldest(int waitTime) {
            if (!Directory.Exists(Folder)) throw new COMException("Data queue " + Path + " not found");
            DateTime until = DateTime.Now.AddSeconds(waitTime);
            while (true) {
                string entry = Directory.GetFiles(Folder).OrderBy(name => name, StringComparer.Ordinal).FirstOrDefault();
                if (entry != null || DateTime.Now >= until) return entry;
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Create, Delete, Write, Clear and QueryAttributes throw NotSupportedException here,
        /// whereas IBM i Access performs them on the host's queue.
        /// </summary>
        public void Create(DataQueueAttributes dqAttributes = null) { throw new NotSupportedException(); }
        public void Delete() { throw new NotSupportedException(); }
        public void Write(object dqData, bool commitBeforeReturn) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public DataQueueAttributes QueryAttributes() { throw new NotSupportedException(); }
    }
}
