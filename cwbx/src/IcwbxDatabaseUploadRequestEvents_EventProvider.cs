/*
 * Connects .NET subscribers for upload request events to the matching COM connection point, using
 * the same scheme as IcwbxDatabaseDownloadRequestEvents_EventProvider. Every subscription gets its
 * own advised sink, which is listed along with its cookie. Unsubscribing unadvises the first sink
 * whose delegate is equal. The connection point is found lazily and released once no sinks remain,
 * and the provider instance serves as the lock for every accessor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace cwbx {
    internal sealed partial class IcwbxDatabaseUploadRequestEvents_EventProvider : IcwbxDatabaseUploadRequestEvents_Event, IDisposable {
        /// <summary>
        /// Kept after construction because the connection point may be looked up more than once,
        /// each time the sink list goes from empty to non-empty.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// This list is null until the first subscription and again after the last unsubscription,
        /// so remove on a fresh provider does nothing.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Add uses a null value here as the signal to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Each call replaces the list with a new empty one, which is safe only because add calls
        /// it when no sinks are held.
        /// </summary>
        private void Init() {
            Guid riid = typeof(IcwbxDatabaseUploadRequestEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        /// StatusChanged and UploadComplete sinks live in one list, so removing the last
        /// StatusChanged handler keeps the connection point while an UploadComplete sink remains.
        /// </summary>
        public event IcwbxDatabaseUploadRequestEvents_StatusChangedEventHandler StatusChanged {
            add {
                Monitor.Enter(this);
                try {
                    if (m_ConnectionPoint == null) {
                        Init();
                    }
                    IcwbxDatabaseUploadRequestEvents_SinkHelper sinkHelper = new IcwbxDatabaseUploadRequestEvents_SinkHelper();
                    // If Advise fails, the sink is never listed, and the finally block still exits
                    // the monitor.
                    m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                    sinkHelper.m_StatusChangedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        // This is the size before removal. A value of 1 means the matched sink is
                        // the only one, and the connection point must be released.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IcwbxDatabaseUploadRequestEvents_SinkHelper sinkHelper = (IcwbxDatabaseUploadRequestEvents_SinkHelper)
                                    m_aEventSinkHelpers[index];
                                // Sinks of the other event have a null delegate here and are
                                // skipped, so a handler is matched only against subscriptions of
                                // the same event.
                                if (sinkHelper.m_StatusChangedDelegate != null && sinkHelper.m_StatusChangedDelegate.Equals(value)) {
                                    m_aEventSinkHelpers.RemoveAt(index);
                                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // More sinks remain. For example, with three listed, two stay
                                    // advised and the connection point is kept.
                                    if (1 < count) {
                                        break;
                                    }
                                    // This was the last sink. The connection point is released and
                                    // both fields are nulled, so a later add starts over with
                                    // Init.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Mirrors StatusChanged, but the sink's UploadComplete delegate is the one set and
        /// compared.
        /// </summary>
        public event IcwbxDatabaseUploadRequestEvents_UploadCompleteEventHandler UploadComplete {
            add {
                Monitor.Enter(this);
                try {
                    if (m_ConnectionPoint == null) {
                        Init();
                    }
                    IcwbxDatabaseUploadRequestEvents_SinkHelper sinkHelper = new IcwbxDatabaseUploadRequestEvents_SinkHelper();
                    m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                    sinkHelper.m_UploadCompleteDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IcwbxDatabaseUploadRequestEvents_SinkHelper sinkHelper = (IcwbxDatabaseUploadRequestEvents_SinkHelper)
                                    m_aEventSinkHelpers[index];
                                // Equal delegates match, so a handler added twice needs two remove
                                // calls, each dropping one sink.
                                if (sinkHelper.m_UploadCompleteDelegate != null && sinkHelper.m_UploadCompleteDelegate.Equals(value)) {
                                    m_aEventSinkHelpers.RemoveAt(index);
                                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (1 < count) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// The object must implement IConnectionPointContainer, or the cast throws. The connection
        /// point is not looked up here.
        /// </summary>
        public IcwbxDatabaseUploadRequestEvents_EventProvider(object connectionPointContainer) {
            m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }
        /// <summary>
        /// Runs Finalize itself and then tells the garbage collector not to finalize this instance
        /// again.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
