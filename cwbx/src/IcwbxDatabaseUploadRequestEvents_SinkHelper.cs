/*
 * Receives upload request callbacks from the COM connection point and passes each to its delegate.
 * The upload event provider creates one per subscription, fills in one delegate and keeps the
 * Advise cookie in m_dwCookie for Unadvise.
 */
using System.Runtime.InteropServices;

namespace cwbx {
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IcwbxDatabaseUploadRequestEvents_SinkHelper : IcwbxDatabaseUploadRequestEvents {
        public IcwbxDatabaseUploadRequestEvents_StatusChangedEventHandler m_StatusChangedDelegate;
        public IcwbxDatabaseUploadRequestEvents_UploadCompleteEventHandler m_UploadCompleteDelegate;
        /// <summary>
        /// Set by Advise through the out argument, and used by the provider to unadvise exactly
        /// this sink.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Sinks created for UploadComplete leave this delegate null, so for them the callback does
        /// nothing.
        /// </summary>
        public void StatusChanged(cwbdtTransferStatusEnum status, object data) {
            if (m_StatusChangedDelegate != null) {
                m_StatusChangedDelegate.Invoke(status, data);
                return;
            }
        }
        public void UploadComplete(cwbdtTransferStatusEnum status) {
            if (m_UploadCompleteDelegate != null) {
                m_UploadCompleteDelegate.Invoke(status);
                return;
            }
        }
        /// <summary>
        /// Starts with no delegate and a zero cookie, until the provider advises the sink and sets
        /// one delegate.
        /// </summary>
        internal IcwbxDatabaseUploadRequestEvents_SinkHelper() {
            m_dwCookie = 0;
            m_StatusChangedDelegate = null;
            m_UploadCompleteDelegate = null;
        }
    }
}
