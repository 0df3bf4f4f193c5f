using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace cwbx {
    internal sealed partial class IcwbxDatabaseDownloadRequestEvents_EventProvider : IcwbxDatabaseDownloadRequestEvents_Event, IDisposable {
        /// <summary>
        /// Event source from the constructor; the connection point is only fetched once a handler
        /// is added.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Fetches the connection point for the download events interface by the GUID below and
        /// starts an empty sink list. After the last sink is removed both fields are null, so the
        /// next add calls this again.
        /// </summary>
        private void Init() {
            IConnectionPoint connectionPoint = null;
            Guid riid = new Guid(new byte[] { (byte)164, (byte)26, (byte)221, (byte)53, (byte)171, (byte)12, (byte)211, (byte)17, 
                (byte)131, (byte)146, (byte)196, (byte)204, (byte)102, (byte)120, (byte)242, (byte)52 });
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
            m_ConnectionPoint = (IConnectionPoint)connectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }
        public event IcwbxDatabaseDownloadRequestEvents_DownloadCompleteEventHandler DownloadComplete {
            add {
                // One lock on this instance guards the list and connection point shared by both
                // events.
                Monitor.Enter((object)this);
                try {
                    if (m_ConnectionPoint == null) {
                        Init();
                    }
                    IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = new IcwbxDatabaseDownloadRequestEvents_SinkHelper();
                    int cookie = 0;
                    // The sink is only added to the list once Advise has returned a cookie; a
                    // throwing Advise leaves the list unchanged.
                    m_ConnectionPoint.Advise((object)(IcwbxDatabaseDownloadRequestEvents_SinkHelper)sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_DownloadCompleteDelegate = value;
                    m_aEventSinkHelpers.Add((object)(IcwbxDatabaseDownloadRequestEvents_SinkHelper)sinkHelper);
                } finally {
                    Monitor.Exit((object)this);
                }
            }
            remove {
                Monitor.Enter((object)this);
                try {
                    // With a null list nothing is advised, so removing a handler is a no-op.
                    if (m_aEventSinkHelpers != null) {
                        // Captured before RemoveAt: 1 < count tells that sinks are still listed
                        // after this removal.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = (IcwbxDatabaseDownloadRequestEvents_SinkHelper)
                                    m_aEventSinkHelpers[index];
                                // First sink whose delegate equals the handler wins; one remove
                                // detaches one add. Sinks of StatusChanged are passed over.
                                if (sinkHelper.m_DownloadCompleteDelegate != null && ((sinkHelper.m_DownloadCompleteDelegate.Equals((object)value))? 1: 0) != 0) {
                                    m_aEventSinkHelpers.RemoveAt(index);
                                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (1 < count) {
                                        break;
                                    }
                                    // No sinks left: release the connection point and clear the
                                    // list so a later add re-initialises.
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit((object)this);
                }
            }
        }
        /// <summary>
        /// Mirrors DownloadComplete; because the list is shared, a remaining DownloadComplete sink
        /// keeps the connection point open.
        /// </summary>
        public event IcwbxDatabaseDownloadRequestEvents_StatusChangedEventHandler StatusChanged {
            add {
                Monitor.Enter((object)this);
                try {
                    if (m_ConnectionPoint == null) {
                        Init();
                    }
                    IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = new IcwbxDatabaseDownloadRequestEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise((object)(IcwbxDatabaseDownloadRequestEvents_SinkHelper)sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_StatusChangedDelegate = value;
                    m_aEventSinkHelpers.Add((object)(IcwbxDatabaseDownloadRequestEvents_SinkHelper)sinkHelper);
                } finally {
                    Monitor.Exit((object)this);
                }
            }
            remove {
                Monitor.Enter((object)this);
                try {
                    if (m_aEventSinkHelpers != null) {
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count) {
                            do {
                                IcwbxDatabaseDownloadRequestEvents_SinkHelper sinkHelper = (IcwbxDatabaseDownloadRequestEvents_SinkHelper)
                                    m_aEventSinkHelpers[index];
                                if (sinkHelper.m_StatusChangedDelegate != null && ((sinkHelper.m_StatusChangedDelegate.Equals((object)value))? 1: 0) != 0) {
                                    m_aEventSinkHelpers.RemoveAt(index);
                                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (1 < count) {
                                        break;
                                    }
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                index++;
                            } while (index < count);
                        }
                    }
                } finally {
                    Monitor.Exit((object)this);
                }
            }
        }
        /// <summary>
        /// Throws InvalidCastException unless the argument implements IConnectionPointContainer.
        /// </summary>
        public IcwbxDatabaseDownloadRequestEvents_EventProvider(object connectionPointContainer) {
            m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize((object)this);
        }
    }
}
