/*
 * Receives download request callbacks from the COM connection point and forwards each one to its
 * stored delegate. The event provider creates one instance per subscription and sets a single
 * delegate on it. It records the Advise cookie in m_dwCookie.
 */
using System.Runtime.InteropServices;

namespace cwbx {
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IcwbxDatabaseDownloadRequestEvents_SinkHelper : IcwbxDatabaseDownloadRequestEvents {
        public IcwbxDatabaseDownloadRequestEvents_DownloadCompleteEventHandler m_DownloadCompleteDelegate;
        public IcwbxDatabaseDownloadRequestEvents_StatusChangedEventHandler m_StatusChangedDelegate;
        /// <summary>
        /// The cookie returned by Advise, which the provider hands back to Unadvise when this sink
        /// is removed.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// A callback whose delegate is null is ignored. This is the usual case, because each sink
        /// carries only one of the two delegates.
        /// </summary>
        public void DownloadComplete(cwbdtTransferStatusEnum status) {
            if (m_DownloadCompleteDelegate != null) {
                m_DownloadCompleteDelegate.Invoke(status);
                return;
            }
        }
        public void StatusChanged(cwbdtTransferStatusEnum status, object data) {
            if (m_StatusChangedDelegate != null) {
                m_StatusChangedDelegate.Invoke(status, data);
                return;
            }
        }
        /// <summary>
        /// All three fields start empty; the provider fills the cookie through Advise and then sets
        /// one delegate.
        /// </summary>
        internal IcwbxDatabaseDownloadRequestEvents_SinkHelper() {
            m_dwCookie = 0;
            m_DownloadCompleteDelegate = null;
            m_StatusChangedDelegate = null;
        }
    }
}
