/*
 * Holds one key and value pair of toast notification user input, both marshalled to native code as
 * wide-character string pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace MailClient.UI.Notifications.WinToastNotifications
{
    [Serializable]
    public struct NOTIFICATION_USER_INPUT_DATA
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Key;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Value;
    }
}
