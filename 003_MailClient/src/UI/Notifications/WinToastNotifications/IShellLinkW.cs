/*
 * Imports the shell link COM interface for reading and writing a shortcut's path, arguments,
 * working directory, description, hot key, show command and icon. It derives from IUnknown, as
 * InterfaceIsIUnknown states. The runtime calls its methods by slot position, so their order must
 * match the native interface exactly. Adding, removing or reordering a method shifts every later
 * call onto the wrong native function.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MailClient.UI.Notifications.WinToastNotifications
{
    [ComImport]
    [Guid("000214F9-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IShellLinkW
    {
        /// <summary>
        /// Each Get method that takes a string fills a StringBuilder made by the caller. The int
        /// after it gives the buffer size in characters, so the builder needs at least that
        /// capacity, for example 260 for a 260-character path.
        /// </summary>
        uint GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, uint fFlags);
        uint GetIDList(out IntPtr ppidl);
        uint SetIDList(IntPtr pidl);
        uint GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder pszFile, int cchMaxName);
        uint SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
        uint GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
        uint SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
        uint GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
        uint SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
        uint GetHotKey(out short wHotKey);
        uint SetHotKey(short wHotKey);
        uint GetShowCmd(out uint iShowCmd);
        uint SetShowCmd(uint iShowCmd);
        uint GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] out StringBuilder pszIconPath, int cchIconPath, out int iIcon);
        uint SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
        uint SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, uint dwReserved);
        uint Resolve(IntPtr hwnd, uint fFlags);
        /// <summary>
        /// SetPath must stay in the last position because it occupies the last slot declared here;
        /// moving it up would misroute every later call.
        /// </summary>
        uint SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
    }
}
