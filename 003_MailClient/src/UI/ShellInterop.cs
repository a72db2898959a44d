using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MailClient.UI;

class ShellInterop
{
    private const uint CMF_DEFAULTONLY = 0x00000001;

    private const uint SCRATCH_QCM_FIRST = 0;
    private const uint SCRATCH_QCM_LAST = uint.MaxValue;

    private const int SW_SHOWNORMAL = 1;

    static Guid IID_IContextMenu = new Guid("000214e4-0000-0000-c000-000000000046");
    static Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");

    /// <summary>
    /// Runs the file's default context menu verb, as a double-click in the shell would.
    /// </summary>
    public static void OpenItem(string filename)
    {
        IntPtr pidl = IntPtr.Zero;
        IShellFolder folder = null!;
        IntPtr pidlChild = IntPtr.Zero;
        IContextMenu cm = null!;
        IntPtr hmnu = IntPtr.Zero;

        try
        {

            // Create a PIDL for the file

            _ = SHParseDisplayName(filename, IntPtr.Zero, out pidl, 0, out uint attributes);

            if (pidl == IntPtr.Zero)
            {
                throw new InvalidOperationException(string.Format("Failed to retrieve PIDL ({0}).", Marshal.GetLastWin32Error()));
            }

            // Get IShellFolder for the folder & PIDL for the file relative to that folder

            IntPtr hwnd = Application.OpenForms[0].EnsureNotNull().Handle;

            _ = SHBindToParent(pidl, ref IID_IShellFolder, out object o1, out pidlChild);

            if (o1 == null || pidlChild == IntPtr.Zero)
            {
                throw new InvalidOperationException(string.Format("Failed to retrieve folder or child PIDL ({0}).", Marshal.GetLastWin32Error()));
            }

            folder = (IShellFolder)o1;

            // Get the IContextMenu interface

            IntPtr[] pidlonly = [pidlChild];
            // Asks for the context menu of just the one child item, relative to its parent folder.
            folder.GetUIObjectOf(hwnd, 1, pidlonly, ref IID_IContextMenu, IntPtr.Zero, out object o2);

            cm = (IContextMenu)o2;

            // Create menu

            hmnu = CreatePopupMenu();
            if (hmnu == IntPtr.Zero)
            {
                throw new InvalidOperationException(string.Format("Failed to create menu ({0})", Marshal.GetLastWin32Error()));
            }

            // CMF_DEFAULTONLY limits the menu to the default verb; command IDs start at 0, so the
            // default item's ID is also its offset for lpVerb.
            cm.QueryContextMenu(hmnu, 0, SCRATCH_QCM_FIRST, SCRATCH_QCM_LAST, CMF_DEFAULTONLY);

            // Get default menu item
            int iCmd = GetMenuDefaultItem(hmnu, 0, 0);
            if (iCmd == -1)
            {
                throw new InvalidOperationException(string.Format("Failed to find default item ({0})", Marshal.GetLastWin32Error()));
            }

            // Invoke it

            CMINVOKECOMMANDINFO info = new CMINVOKECOMMANDINFO();

            info.cbSize = Marshal.SizeOf(info);
            // A small integer in lpVerb is read as a command offset, not as a verb string.
            info.lpVerb = (IntPtr)iCmd;
            try
            {
                // The working directory is best effort; if the path cannot be parsed, the verb
                // runs without one.
                string dirName = Path.GetDirectoryName(filename)!;
                if (dirName != null && Directory.Exists(dirName))
                {
                    info.lpDirectory = dirName;
                }
            }
            catch { }
            info.hwnd = hwnd;

            info.nShow = SW_SHOWNORMAL;

            cm.InvokeCommand(ref info);
        }
        finally
        {
            // Release IShellFolder

            if (folder != null)
            {
                _ = Marshal.ReleaseComObject(folder);
            }

            // Free pidl 

            if (pidl != IntPtr.Zero)
            {
                FreePIDL(pidl);
            }

            // Destroy menu

            if (hmnu != IntPtr.Zero)
            {
                _ = DestroyMenu(hmnu);
            }

            // Release IContextMenu

            if (cm != null)
            {
                _ = Marshal.ReleaseComObject(cm);
            }
        }
    }

    /// <summary>
    /// The PIDL from SHParseDisplayName is released through the shell allocator; pidlChild points
    /// inside it and is not freed separately.
    /// </summary>
    private static void FreePIDL(IntPtr pidl)
    {
        IMalloc malloc;
        _ = SHGetMalloc(out malloc);
        malloc.Free(pidl);
    }

    #region Shell and menu calls

    // The Windows shell calls OpenItem makes. This host has no shell namespace (item ID lists,
    // shell folders, context menu handlers), so, as in WinApi.Win32, each is a plain stand-in that
    // reports the call as not done and OpenItem stops at its first check.

    private const int E_FAIL = unchecked((int)0x80004005);

    /// <summary>
    /// No item ID list can be made for a path here: none is returned.
    /// </summary>
    private static int SHParseDisplayName(string pszName, IntPtr pbc, out IntPtr ppidl, uint sfgaoIn, out uint psfgaoOut)
    {
        ppidl = IntPtr.Zero;
        psfgaoOut = 0;
        return E_FAIL;
    }

    /// <summary>
    /// No parent shell folder exists here.
    /// </summary>
    private static int SHBindToParent(IntPtr pidl, ref Guid riid, out object ppv, out IntPtr ppidlLast)
    {
        ppv = null!;
        ppidlLast = IntPtr.Zero;
        return E_FAIL;
    }

    /// <summary>
    /// No native menu can be made here: zero.
    /// </summary>
    private static IntPtr CreatePopupMenu() => IntPtr.Zero;

    /// <summary>
    /// A menu without items has no default item: -1.
    /// </summary>
    private static int GetMenuDefaultItem(IntPtr hMenu, uint fByPos, uint gmdiFlags) => -1;

    /// <summary>
    /// Nothing to free for a menu handle that was never made.
    /// </summary>
    private static bool DestroyMenu(IntPtr hMenu) => hMenu != IntPtr.Zero;

    /// <summary>
    /// There is no shell allocator here (nor any item ID list it would free).
    /// </summary>
    private static int SHGetMalloc(out IMalloc ppMalloc)
    {
        ppMalloc = null!;
        return E_FAIL;
    }

    #endregion
}
