/*
 * Mirrors the Windows STGM storage-mode flags as a long-based enum. Access, sharing and creation
 * flags are combined with bitwise OR, for example STGM_READWRITE with STGM_SHARE_EXCLUSIVE gives
 * 0x12.
 */
namespace MailClient.UI.Notifications.WinToastNotifications
{
    internal enum STGM : long
    {
        /// <summary>
        /// STGM_READ, STGM_FAILIFTHERE and STGM_DIRECT are all zero, so they are the defaults and a
        /// bitwise test can never detect them.
        /// </summary>
        STGM_READ = 0x00000000L,
        STGM_WRITE = 0x00000001L,
        STGM_READWRITE = 0x00000002L,
        STGM_SHARE_DENY_NONE = 0x00000040L,
        STGM_SHARE_DENY_READ = 0x00000030L,
        STGM_SHARE_DENY_WRITE = 0x00000020L,
        STGM_SHARE_EXCLUSIVE = 0x00000010L,
        STGM_PRIORITY = 0x00040000L,
        STGM_CREATE = 0x00001000L,
        STGM_CONVERT = 0x00020000L,
        STGM_FAILIFTHERE = 0x00000000L,
        STGM_DIRECT = 0x00000000L,
        STGM_TRANSACTED = 0x00010000L,
        STGM_NOSCRATCH = 0x00100000L,
        STGM_NOSNAPSHOT = 0x00200000L,
        STGM_SIMPLE = 0x08000000L,
        STGM_DIRECT_SWMR = 0x00400000L,
        STGM_DELETEONRELEASE = 0x04000000L,
    }
}
