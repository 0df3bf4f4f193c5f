/*
 * Bridges .NET event subscriptions to the COM connection point for download request events. Each
 * add creates its own sink helper, advises it on the connection point and keeps it in a list
 * together with its cookie. Each remove finds the first sink holding an equal delegate, unadvises
 * it by that cookie and drops it. The connection point is looked up on the first add and released
 * when the last sink goes, so a later add looks it up again. Every add and remove body locks on
 * the provider itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace cwbx {
    internal sealed partial class IcwbxDatabaseDownloadRequestEvents_EventProvider : IcwbxDatabaseDownloadRequestEvents_Event, IDisposable {
        /// <summary>
        /// Supplied by the constructor and kept so that Init can run again after the last sink has
        /// been removed.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink per subscription. It is null before the first add and after the last
        /// remove, and the remove accessors check for that before scanning.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// A null value means no live subscription, and add tests it to decide whether Init must
        /// run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Finds the connection point by the GUID of the event interface and starts an empty sink
        /// list. It is called only from add, under the lock.
        /// </summary>
        private void Init() {
            Guid riid = typeof(IcwbxDatabaseDownloadRequestEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        /// DownloadComplete and StatusChanged share one connection point and one list. Each
        /// subscription gets a separate sink with one delegate set, and the sinks with a null
        /// delegate ignore the callback.
        /// </summary>
        public event IcwbxDatabaseDownloadRequestEvents_DownloadCompleteEventHandler DownloadComplete {
            add {
                Monitor.Enter(this);
                try {
                    if (m_ConnectionPoint == null) {
                        Init();
                    }
                    IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = new IcwbxDatabaseDownloadRequestEvents_SinkHelper();
                    // Advise runs before the delegate is stored and the sink is listed. If Advise
                    // throws, nothing is added and finally still releases the lock.
                    m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                    sinkHelper.m_DownloadCompleteDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                } finally {
                    Monitor.Exit(this);
                }
            }
            remove {
                Monitor.Enter(this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        // The count is taken before removal, and later it tells whether the sink
                        // being removed was the only one.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = (IcwbxDatabaseDownloadRequestEvents_SinkHelper)
                                    m_aEventSinkHelpers[index];
                                // Matching is by delegate equality, so adding the same handler
                                // twice creates two sinks, and each remove call drops only the
                                // first match.
                                if (sinkHelper.m_DownloadCompleteDelegate != null && sinkHelper.m_DownloadCompleteDelegate.Equals(value)) {
                                    m_aEventSinkHelpers.RemoveAt(index);
                                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // If other sinks remain, the connection point stays in use.
                                    // For example, with count 2 one sink is left and stays
                                    // advised.
                                    if (1 < count) {
                                        break;
                                    }
                                    // The count was 1, so the list is now empty: the connection
                                    // point is released and both fields are reset to null, letting
                                    // the next add run Init again.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // If nothing matches, the loop ends after count entries and
                                // changes nothing.
                                index++;
                            }
                            while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Follows the same scheme as DownloadComplete, but sets and compares the sink's
        /// StatusChanged delegate.
        /// </summary>
        public event IcwbxDatabaseDownloadRequestEvents_StatusChangedEventHandler StatusChanged {
            add {
                Monitor.Enter(this);
                try {
                    if (m_ConnectionPoint == null) {
                        Init();
                    }
                    IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = new IcwbxDatabaseDownloadRequestEvents_SinkHelper();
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
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = (IcwbxDatabaseDownloadRequestEvents_SinkHelper)
                                    m_aEventSinkHelpers[index];
                                if (sinkHelper.m_StatusChangedDelegate != null && sinkHelper.m_StatusChangedDelegate.Equals(value)) {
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
        /// The argument must implement IConnectionPointContainer, or the cast throws
        /// InvalidCastException. No lookup happens until the first add.
        /// </summary>
        public IcwbxDatabaseDownloadRequestEvents_EventProvider(object connectionPointContainer) {
            m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }
        /// <summary>
        /// Calls Finalize directly, then suppresses the garbage collector's own call so the cleanup
        /// does not run twice.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
