/*
 * Exchanges entries with keyed IBM i data queues through the cwbx library. openzielDTAQconnection
 * must run first, because it creates the AS400System, connects the data queue service and sets
 * dataQueue to a path under /qsys.lib. Each later method relies on those fields. Send methods put
 * the caller's text into the key and send empty data. Receive methods read with an empty key.
 * pingDTAQ sends on the opened queue and then polls a fixed reply queue for an answer starting
 * with "*DSRETURN". Results come back as strings, with "" meaning success for the open and send
 * methods, and exception messages returned instead of thrown.
 */
using System;
using System.Data.OleDb;
using System.IO;
using cwbx;

namespace Gartania
{
    public class processDTAQ
    {
        public string openzielDTAQconnection(string zielip, string zieluser, string zielpassw, string dqname, string dqlib)
        {
            this.as400System = new cwbx.AS400System();
            this.as400System.Define(zielip);
            // For QUSER no user ID or password is set on the system object.
            if (zieluser != "QUSER")
            {
                this.as400System.UserID = zieluser;
                this.as400System.Password = zielpassw;
            }
            var result = "";
            try
            {
                this.as400System.Connect(cwbcoServiceEnum.cwbcoServiceDataQueue);
            }
            catch (Exception ex)
            {
                // There is no space after the count, so two messages give "2Messages - DTAQ
                // connection " followed by the exception text.
                result = this.as400System.Messages.Count + "Messages - DTAQ connection " + ex.Message;
                // Messages is indexed from 1 here.
                if (this.as400System.Messages.Count > 0)
                    result += Environment.NewLine + this.as400System.Messages[1].Description;
                // The data queue service is disconnected before returning, so a failed open leaves
                // no connection behind.
                this.as400System.Disconnect(cwbcoServiceEnum.cwbcoServiceDataQueue);
                return result;
            }
            try
            {
                this.dataQueue = new cwbx.DataQueue();
                this.dataQueue.AS400 = this.as400System;
                // With dqlib "MYLIB " and dqname "Q1", the trimmed path is
                // "/qsys.lib/MYLIB.lib/Q1.dtaq".
                this.dataQueue.Path = "/qsys.lib/" + dqlib.Trim() + ".lib/" + dqname.Trim() + ".dtaq";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return result;
        }

        public string pingDTAQ(string dqInhalt)
        {
            var result = "";
            // The caller's text travels as the entry key; the data sent is empty.
            this.queueKey = dqInhalt;
            this.queueData = "";
            try
            {
                this.dataQueue.Key = this.queueKey;
                this.dataQueue.Send(ref this.queueData);
                // attempts is increment-checked after each receive, so the loop runs at most six
                // receives. After that, result holds the last value read, whether or not it starts
                // with "*DSRETURN".
                int attempts = 0;
                do
                {
                    // The answer is read from a fixed queue, not the one opened; the send above
                    // used the original queue, which stays the one later calls use.
                    var replyQueue = new cwbx.DataQueue();
                    replyQueue.AS400 = this.as400System;
                    replyQueue.Path = "/qsys.lib/" + "ENERGIEDS400.lib/" + "DSENRGDTAQ.dtaq";
                    result = "";
                    this.queueKey = result;
                    this.queueData = "";
                    replyQueue.IsReadOnly = false;
                    replyQueue.Key = result;
                    // result is passed by reference, and what Receive writes into it is what the
                    // loop condition tests.
                    replyQueue.Receive(1, ref result, ref this.queueData);
                }
                while ((result == "" || !result.StartsWith("*DSRETURN")) && attempts++ < 5);
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        public string ReceiveDtaQ()
        {
            var result = "";
            this.queueKey = result;
            this.queueData = "";
            try
            {
                // These are the same key and read-only settings used when reading the reply queue
                // in pingDTAQ.
                this.dataQueue.IsReadOnly = false;
                this.dataQueue.Key = result;
                this.dataQueue.Receive(1, ref result, ref this.queueData);
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        public string ReceiveDtaQ(int _waitTime)
        {
            var result = "";
            this.queueKey = result;
            this.queueData = "";
            try
            {
                this.dataQueue.IsReadOnly = false;
                this.dataQueue.Key = result;
                // _waitTime is passed straight through to Receive after the fixed value 45.
                this.dataQueue.Receive(1, ref result, ref this.queueData, 45, _waitTime);
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        public string SendDtaQ(string DtaQInhalt)
        {
            var result = "";
            this.queueKey = DtaQInhalt;
            this.queueData = "";
            try
            {
                this.dataQueue.Key = this.queueKey;
                // As in pingDTAQ, the key carries DtaQInhalt and queueData stays empty.
                this.dataQueue.Send(ref this.queueData);
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        public string RunCommand(string Command)
        {
            var result = "";
            // The command is created on the system object set by openzielDTAQconnection, and its
            // exceptions reach the caller.
            var command = this.as400System.Commands.Add();
            command.Text = Command;
            command.Run(Command);
            return result;
        }

        public void signoffquell()
        {
            // Only the data queue service is disconnected, the one that openzielDTAQconnection
            // connected.
            this.as400System.Disconnect(cwbcoServiceEnum.cwbcoServiceDataQueue);
        }

        private cwbx.AS400System as400System;

        private cwbx.DataQueue dataQueue;

        private cwbx.IcwbxStringConverter stringConverter;

        private string queueKey;

        private object queueData;
    }
}
