/*
 * When finalized, each of the two event providers takes its own lock, unadvises every sink helper
 * it still lists by that helper's cookie, releases its COM connection point and clears both
 * fields, so a later call finds a null connection point and does nothing.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace cwbx {
    internal sealed partial class IcwbxDatabaseDownloadRequestEvents_EventProvider {
        /// <summary>
        /// Unadvises every sink still listed and releases the connection point.
        /// </summary>
        private void Finalize() {
            // Other code that locks the same provider waits until this cleanup ends.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper in m_aEventSinkHelpers) {
                        // The cookie is the one the connection point handed out when the sink was
                        // advised; Unadvise with it stops events to that sink.
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            } finally {
                // Releasing in finally frees the lock even if Unadvise or ReleaseComObject throws.
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class IcwbxDatabaseUploadRequestEvents_EventProvider {
        /// <summary>
        /// Unadvises every sink still listed and releases the connection point.
        /// </summary>
        private void Finalize() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (IcwbxDatabaseUploadRequestEvents_SinkHelper sinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            } finally {
                Monitor.Exit(this);
            }
        }
    }
}
