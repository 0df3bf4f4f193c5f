/*
 * Argument and result types of the cwbx interfaces; three declare no named values, and TriState
 * names only False and True.
 */
namespace cwbx {
    public enum cwbcoServiceEnum {
        cwbcoServiceDataQueue,
        cwbcoServiceRemoteCmd
    }

    public enum TriState {
        False,
        True
    }

    public enum cwbdtAS400FileCreateEnum {
    }

    public enum cwbdtObjectAuthorityEnum {
        cwbdtObjAuthReadWrite
    }

    public enum cwbdtDataErrorEnum {
    }

    public enum cwbdtTransferStatusEnum {
    }
}
