/*
 * Declares a log contract: a settable entry count, and methods to open, append text to, close and
 * delete a log.
 */
using System.Data.Common;
using IBM.Data.DB2.iSeries;
using Gartania.Communication;

namespace Gartania.Communication
{
    public interface ILogInterface
    {
        int NumberOfEntries { get; set; }

        void Open();

        void Add(string LogText);

        void Close();

        void Delete();
    }
}
