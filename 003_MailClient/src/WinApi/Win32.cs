// Windows API calls that the macOS edition's files still make, each given its plainest managed
// equivalent on Mono's Windows Forms: window messages go to the control's window procedure, window
// state goes through the Form and Control objects, memory blocks through Marshal, keys through the
// Windows Forms key state, paths and user names through the host (Linux) system. What this host
// does not have (GDI device contexts, shell icons, OLE storage and clipboard, UI Automation,
// gestures, shutdown blocking) gets a plain stand-in that reports the call as not done.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;
using System.Text;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace WinApi;

public static class Win32
{
	public const int ERROR_MORE_DATA = 234;
	public const int DV_E_FORMATETC = unchecked((int)0x80040064);
	public const int DV_E_TYMED = unchecked((int)0x80040069);
	public const int DV_E_DVASPECT = unchecked((int)0x8004006B);
	private const int S_OK = 0;
	private const int E_FAIL = unchecked((int)0x80004005);
	private const int STG_E_INVALIDFUNCTION = unchecked((int)0x80030001);

	public const int WM_MOUSEMOVE = 0x0200;
	public const int WM_LBUTTONDOWN = 0x0201;
	public const int WM_NCLBUTTONDOWN = 0x00A1;
	public const int WM_PARENTNOTIFY = 0x0210;
	public const int WM_KEYDOWN = 0x0100;
	public const int WM_KEYUP = 0x0101;
	public const int WM_IME_SETCONTEXT = 0x0281;
	public const int WM_CUT = 0x0300;
	public const int WM_COPY = 0x0301;
	public const int WM_PASTE = 0x0302;

	// SHGetFileInfo flags and the file attributes it takes, the system image lists and the
	// image list drawing flags (IconReader).
	public const uint SHGFI_LARGEICON = 0x0;
	public const uint SHGFI_SMALLICON = 0x1;
	public const uint SHGFI_OPENICON = 0x2;
	public const uint SHGFI_USEFILEATTRIBUTES = 0x10;
	public const uint SHGFI_ICON = 0x100;
	public const uint SHGFI_LINKOVERLAY = 0x8000;
	public const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
	public const uint FILE_ATTRIBUTE_NORMAL = 0x80;
	public const int SHIL_EXTRALARGE = 0x2;
	public const int SHIL_JUMBO = 0x4;
	public const int ILD_TRANSPARENT = 0x1;
	public const int ILD_IMAGE = 0x20;

	public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

	private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null)!;
	private static readonly Dictionary<IntPtr, int> globalSizes = new Dictionary<IntPtr, int>();
	private static readonly Dictionary<IntPtr, DeviceContext> deviceContexts = new Dictionary<IntPtr, DeviceContext>();
	private static readonly Dictionary<IntPtr, GESTURECONFIG[]> gestureConfigs = new Dictionary<IntPtr, GESTURECONFIG[]>();
	private static long lastDeviceContext = 0x7DC00000;

	public enum Sw
	{
		SW_HIDE = 0,
		SW_SHOWNORMAL = 1,
		SW_SHOWMINIMIZED = 2,
		SW_SHOWMAXIMIZED = 3,
		SW_SHOWNOACTIVATE = 4,
		SW_SHOW = 5,
		SW_MINIMIZE = 6,
		SW_SHOWMINNOACTIVE = 7,
		SW_SHOWNA = 8,
		SW_RESTORE = 9,
	}

	public enum ShowWindowCommands
	{
		SW_HIDE = 0,
		SW_SHOWNORMAL = 1,
		SW_SHOW = 5,
		SW_RESTORE = 9,
	}

	[Flags]
	public enum Swp : uint
	{
		SWP_NOSIZE = 0x0001,
		SWP_NOMOVE = 0x0002,
		SWP_NOZORDER = 0x0004,
		SWP_NOACTIVATE = 0x0010,
		SWP_SHOWWINDOW = 0x0040,
		SWP_HIDEWINDOW = 0x0080,
	}

	public enum NetJoinStatus
	{
		UnknownStatus = 0,
		Unjoined = 1,
		WorkgroupName = 2,
		DomainName = 3,
	}

	#region Window messages

	/// <summary>
	/// Runs the control's window procedure with the message, on the control's thread, and returns
	/// its result; zero when no control has the handle.
	/// </summary>
	public static nint SendMessage(nint hWnd, int msg, nint wParam, nint lParam)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null || control.IsDisposed)
		{
			return 0;
		}
		Func<nint> send = () =>
		{
			var args = new object[] { Message.Create(hWnd, msg, wParam, lParam) };
			WndProc.Invoke(control, args);
			return ((Message)args[0]).Result;
		};
		return control.InvokeRequired ? (nint)control.Invoke(send) : send();
	}

	/// <summary>
	/// Queues the message for the control's thread; false when no control has the handle.
	/// </summary>
	public static bool PostMessage(nint hWnd, int msg, nint wParam, nint lParam)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null || control.IsDisposed || !control.IsHandleCreated)
		{
			return false;
		}
		control.BeginInvoke(new Action(() => SendMessage(hWnd, msg, wParam, lParam)));
		return true;
	}

	/// <summary>
	/// Sends the keyboard inputs as key messages to the focused control; returns the number of
	/// inputs taken (inputs without a key send nothing).
	/// </summary>
	public static uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize)
	{
		uint taken = 0;
		for (int i = 0; i < nInputs && i < pInputs.Length; i++)
		{
			var input = pInputs[i];
			if (input.Type != InputType.INPUT_KEYBOARD)
			{
				continue;
			}
			taken++;
			var focused = FocusedControl();
			if (input.Data.Keyboard.Vk != 0 && focused != null)
			{
				var up = (input.Data.Keyboard.Flags & KEYEVENTF.KEYEVENTF_KEYUP) != 0;
				SendMessage(focused.Handle, up ? WM_KEYUP : WM_KEYDOWN, input.Data.Keyboard.Vk, 0);
			}
		}
		return taken;
	}

	#endregion

	#region Windows

	/// <summary>
	/// The handle of the deepest visible control under the screen point, or zero.
	/// </summary>
	public static IntPtr WindowFromPoint(POINT point)
	{
		var screen = new Point(point.X, point.Y);
		var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed && f.IsHandleCreated && f.Bounds.Contains(screen)).ToList();
		var form = forms.FirstOrDefault(f => f == Form.ActiveForm) ?? forms.LastOrDefault(f => f.TopMost) ?? forms.LastOrDefault();
		if (form == null)
		{
			return IntPtr.Zero;
		}
		Control control = form;
		while (true)
		{
			var child = control.GetChildAtPoint(control.PointToClient(screen), GetChildAtPointSkip.Invisible);
			if (child == null || !child.IsHandleCreated)
			{
				return control.Handle;
			}
			control = child;
		}
	}

	/// <summary>
	/// A window related to the given one: 2 the next below it, 3 the next above it, 4 its owner,
	/// 5 its topmost child.
	/// </summary>
	public static IntPtr GetWindow(IntPtr hWnd, uint uCmd)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null)
		{
			return IntPtr.Zero;
		}
		switch (uCmd)
		{
			case 2:
			case 3:
				IList<Control> siblings = control.Parent != null
					? control.Parent.Controls.Cast<Control>().ToList()
					: Application.OpenForms.Cast<Form>().Reverse().Cast<Control>().ToList();
				var index = siblings.IndexOf(control) + (uCmd == 2 ? 1 : -1);
				return index >= 0 && index < siblings.Count && siblings[index].IsHandleCreated ? siblings[index].Handle : IntPtr.Zero;
			case 4:
				var owner = (control as Form)?.Owner;
				return owner != null && owner.IsHandleCreated ? owner.Handle : IntPtr.Zero;
			case 5:
				var first = control.Controls.Cast<Control>().FirstOrDefault(c => c.IsHandleCreated);
				return first?.Handle ?? IntPtr.Zero;
			default:
				return IntPtr.Zero;
		}
	}

	public static bool ShowWindow(IntPtr hWnd, int nCmdShow) => ShowWindow(hWnd, (uint)nCmdShow);

	/// <summary>
	/// Shows, hides, minimizes, maximizes or restores the window; returns whether it was visible.
	/// </summary>
	public static bool ShowWindow(IntPtr hWnd, uint nCmdShow)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null)
		{
			return false;
		}
		var wasVisible = control.Visible;
		var form = control as Form;
		switch ((Sw)nCmdShow)
		{
			case Sw.SW_HIDE:
				control.Visible = false;
				break;
			case Sw.SW_SHOWNORMAL:
			case Sw.SW_RESTORE:
				if (form != null) form.WindowState = FormWindowState.Normal;
				control.Visible = true;
				form?.Activate();
				break;
			case Sw.SW_SHOWMINIMIZED:
			case Sw.SW_MINIMIZE:
			case Sw.SW_SHOWMINNOACTIVE:
				if (form != null) form.WindowState = FormWindowState.Minimized;
				control.Visible = true;
				break;
			case Sw.SW_SHOWMAXIMIZED:
				if (form != null) form.WindowState = FormWindowState.Maximized;
				control.Visible = true;
				form?.Activate();
				break;
			case Sw.SW_SHOWNOACTIVATE:
			case Sw.SW_SHOWNA:
				control.Visible = true;
				break;
			default:
				control.Visible = true;
				form?.Activate();
				break;
		}
		return wasVisible;
	}

	/// <summary>
	/// Moves, sizes, shows or hides the window and puts it above others (at the top, topmost, or
	/// above the given window).
	/// </summary>
	public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null)
		{
			return false;
		}
		var flags = (Swp)uFlags;
		var specified = BoundsSpecified.None;
		if ((flags & Swp.SWP_NOMOVE) == 0) specified |= BoundsSpecified.Location;
		if ((flags & Swp.SWP_NOSIZE) == 0) specified |= BoundsSpecified.Size;
		if (specified != BoundsSpecified.None)
		{
			control.SetBounds(X, Y, cx, cy, specified);
		}
		if ((flags & Swp.SWP_NOZORDER) == 0)
		{
			if (hWndInsertAfter == HWND_TOPMOST && control is Form topmost)
			{
				topmost.TopMost = true;
			}
			else
			{
				control.BringToFront();
			}
		}
		if ((flags & Swp.SWP_SHOWWINDOW) != 0) control.Visible = true;
		if ((flags & Swp.SWP_HIDEWINDOW) != 0) control.Visible = false;
		if ((flags & Swp.SWP_NOACTIVATE) == 0 && control is Form form && form.Visible) form.Activate();
		return true;
	}

	public static bool SetForegroundWindow(IntPtr hWnd)
	{
		if (Control.FromHandle(hWnd)?.FindForm() is Form form)
		{
			form.Activate();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Activates the window and returns the one that was active.
	/// </summary>
	public static IntPtr SetActiveWindow(IntPtr hWnd)
	{
		var previous = Form.ActiveForm;
		if (Control.FromHandle(hWnd)?.FindForm() is Form form)
		{
			form.Activate();
		}
		return previous != null && previous.IsHandleCreated ? previous.Handle : IntPtr.Zero;
	}

	public static IntPtr GetForegroundWindow()
	{
		var form = Form.ActiveForm;
		return form != null && form.IsHandleCreated ? form.Handle : IntPtr.Zero;
	}

	/// <summary>
	/// On this host any process may bring its windows to the front, so nothing needs allowing.
	/// </summary>
	public static bool AllowSetForegroundWindow(int dwProcessId) => true;

	/// <summary>
	/// Enables or disables the window; returns whether it was disabled.
	/// </summary>
	public static bool EnableWindow(IntPtr hWnd, bool bEnable)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null)
		{
			return false;
		}
		var wasDisabled = !control.Enabled;
		control.Enabled = bEnable;
		return wasDisabled;
	}

	/// <summary>
	/// Whether the window's thread has not handled a message within five seconds.
	/// </summary>
	public static bool IsHungAppWindow(IntPtr hWnd)
	{
		var control = Control.FromHandle(hWnd);
		if (control == null || !control.IsHandleCreated || !control.InvokeRequired)
		{
			return false;
		}
		var result = control.BeginInvoke(new Action(() => { }));
		return !result.AsyncWaitHandle.WaitOne(5000);
	}

	/// <summary>
	/// The window class: the control's type name.
	/// </summary>
	public static int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount)
	{
		var control = Control.FromHandle(hWnd);
		return control == null ? 0 : Copy(control.GetType().FullName ?? string.Empty, lpClassName, nMaxCount);
	}

	public static int GetWindowTextLength(IntPtr hWnd) => Control.FromHandle(hWnd)?.Text?.Length ?? 0;

	public static int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount)
	{
		var control = Control.FromHandle(hWnd);
		return control == null ? 0 : Copy(control.Text ?? string.Empty, lpString, nMaxCount);
	}

	public static bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl)
	{
		if (Control.FromHandle(hWnd) is not Form form)
		{
			return false;
		}
		lpwndpl.showCmd = form.WindowState switch
		{
			FormWindowState.Minimized => (int)Sw.SW_SHOWMINIMIZED,
			FormWindowState.Maximized => (int)Sw.SW_SHOWMAXIMIZED,
			_ => (int)Sw.SW_SHOWNORMAL,
		};
		var normal = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
		lpwndpl.rcNormalPosition = new RECT(normal);
		lpwndpl.ptMaxPosition = form.WindowState == FormWindowState.Maximized ? new POINT(form.Left, form.Top) : new POINT(-1, -1);
		lpwndpl.ptMinPosition = new POINT(-1, -1);
		return true;
	}

	/// <summary>
	/// Gives the form its normal bounds, then the state of the show command.
	/// </summary>
	public static bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl)
	{
		if (Control.FromHandle(hWnd) is not Form form)
		{
			return false;
		}
		if (form.WindowState != FormWindowState.Normal)
		{
			form.WindowState = FormWindowState.Normal;
		}
		form.Bounds = lpwndpl.rcNormalPosition.ToRectangle();
		switch ((Sw)lpwndpl.showCmd)
		{
			case Sw.SW_SHOWMINIMIZED:
			case Sw.SW_MINIMIZE:
			case Sw.SW_SHOWMINNOACTIVE:
				form.WindowState = FormWindowState.Minimized;
				break;
			case Sw.SW_SHOWMAXIMIZED:
				form.WindowState = FormWindowState.Maximized;
				break;
			case Sw.SW_HIDE:
				form.Visible = false;
				break;
		}
		return true;
	}

	/// <summary>
	/// How the process was asked to show its window: a process started on this host is not
	/// asked for a show mode (STARTF_USESHOWWINDOW is not set).
	/// </summary>
	public static void GetStartupInfo(STARTUPINFO lpStartupInfo)
	{
		lpStartupInfo.dwFlags = 0;
		lpStartupInfo.wShowWindow = (short)Sw.SW_SHOWNORMAL;
	}

	/// <summary>
	/// Number of GDI objects (flags 0 and 2: none here, drawing goes through libgdiplus) or of
	/// window objects (flags 1 and 4: the created control handles of the open forms) of the process.
	/// </summary>
	public static uint GetGuiResources(IntPtr hProcess, uint uiFlags)
	{
		if (uiFlags != 1 && uiFlags != 4)
		{
			return 0;
		}
		uint count = 0;
		void Count(Control control)
		{
			if (control.IsHandleCreated)
			{
				count++;
			}
			foreach (Control child in control.Controls)
			{
				Count(child);
			}
		}
		foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
		{
			Count(form);
		}
		return count;
	}

	/// <summary>
	/// The system keeps the shutdown going on this host; the reason cannot be registered.
	/// </summary>
	public static bool ShutdownBlockReasonCreate(IntPtr hWnd, string pwszReason) => false;

	public static bool ShutdownBlockReasonDestroy(IntPtr hWnd) => false;

	/// <summary>
	/// Keeps the gesture configuration of the window; Windows Forms on this host sends no gesture
	/// messages.
	/// </summary>
	public static bool SetGestureConfig(IntPtr hWnd, int dwReserved, int cIDs, GESTURECONFIG[] pGestureConfig, int cbSize)
	{
		lock (gestureConfigs)
		{
			gestureConfigs[hWnd] = pGestureConfig.Take(cIDs).ToArray();
		}
		return true;
	}

	/// <summary>
	/// No gesture message comes on this host, so there is no gesture information to read.
	/// </summary>
	public static bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo) => false;

	#endregion

	#region Keyboard

	public static bool GetKeyboardState(byte[] lpKeyState)
	{
		Array.Clear(lpKeyState, 0, lpKeyState.Length);
		foreach (var vk in PressedKeys())
		{
			if (vk < lpKeyState.Length)
			{
				lpKeyState[vk] = 0x80;
			}
		}
		return true;
	}

	/// <summary>
	/// The high bit set while the key is down (left and right modifier keys are not told apart).
	/// </summary>
	public static short GetKeyState(int nVirtKey) => PressedKeys().Contains(nVirtKey) ? unchecked((short)0x8000) : (short)0;

	/// <summary>
	/// Maps a virtual key to its character (map type 2, MAPVK_VK_TO_CHAR) on the US layout; 0
	/// when it has none.
	/// </summary>
	public static uint MapVirtualKey(uint uCode, uint uMapType)
	{
		if (uMapType != 2)
		{
			return 0;
		}
		return KeyChar(uCode, false) is char c ? char.ToUpperInvariant(c) : 0u;
	}

	/// <summary>
	/// The character the key gives with the shift state of the key state (US layout): 1 and the
	/// character, or 0 when the key gives none.
	/// </summary>
	public static int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState, StringBuilder pwszBuff, int cchBuff, uint wFlags)
	{
		var shift = lpKeyState != null && lpKeyState.Length > 0x10 && (lpKeyState[0x10] & 0x80) != 0;
		if (KeyChar(wVirtKey, shift) is not char c || cchBuff < 1)
		{
			return 0;
		}
		pwszBuff.Clear().Append(c);
		return 1;
	}

	/// <summary>
	/// There is no input method manager on this host.
	/// </summary>
	public static IntPtr ImmGetContext(IntPtr hWnd) => IntPtr.Zero;

	public static IntPtr ImmAssociateContext(IntPtr hWnd, IntPtr hIMC) => IntPtr.Zero;

	#endregion

	#region Memory

	/// <summary>
	/// Allocates a (zeroed) memory block; its handle is its address.
	/// </summary>
	public static IntPtr GlobalAlloc(uint uFlags, UIntPtr dwBytes)
	{
		var size = (int)dwBytes.ToUInt32();
		var block = Marshal.AllocHGlobal(Math.Max(1, size));
		for (int i = 0; i < size; i++)
		{
			Marshal.WriteByte(block, i, 0);
		}
		lock (globalSizes)
		{
			globalSizes[block] = size;
		}
		return block;
	}

	public static IntPtr GlobalReAlloc(IntPtr hMem, IntPtr dwBytes, uint uFlags)
	{
		var size = dwBytes.ToInt32();
		var block = Marshal.ReAllocHGlobal(hMem, new IntPtr(Math.Max(1, size)));
		lock (globalSizes)
		{
			globalSizes.Remove(hMem);
			globalSizes[block] = size;
		}
		return block;
	}

	public static IntPtr GlobalLock(IntPtr hMem) => hMem;

	public static bool GlobalUnlock(IntPtr hMem) => false;

	public static UIntPtr GlobalSize(IntPtr hMem)
	{
		lock (globalSizes)
		{
			return new UIntPtr((uint)(globalSizes.TryGetValue(hMem, out var size) ? size : 0));
		}
	}

	/// <summary>
	/// Frees a block of GlobalAlloc; zero on success.
	/// </summary>
	public static IntPtr GlobalFree(IntPtr hMem)
	{
		lock (globalSizes)
		{
			if (!globalSizes.Remove(hMem))
			{
				return hMem;
			}
		}
		Marshal.FreeHGlobal(hMem);
		return IntPtr.Zero;
	}

	#endregion

	#region COM data transfer

	public static bool SUCCEEDED(int hr) => hr >= 0;

	/// <summary>
	/// An enumerator of the formats.
	/// </summary>
	public static int SHCreateStdEnumFmtEtc(uint cfmt, FORMATETC[] afmt, out IEnumFORMATETC ppenumFormatEtc)
	{
		ppenumFormatEtc = new FormatEnumerator(afmt.Take((int)cfmt).ToArray());
		return S_OK;
	}

	/// <summary>
	/// There is no OLE clipboard on this host (the Windows Forms clipboard is used instead).
	/// </summary>
	public static int OleGetClipboard(out System.Runtime.InteropServices.ComTypes.IDataObject? ppDataObj)
	{
		ppDataObj = null;
		return E_FAIL;
	}

	/// <summary>
	/// A byte array in memory, growing as it is written.
	/// </summary>
	public static ILockBytes CreateILockBytesOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease) => new MemoryLockBytes();

	/// <summary>
	/// There is no structured storage (compound file) implementation on this host.
	/// </summary>
	public static IStorage StgCreateDocfileOnILockBytes(ILockBytes plkbyt, StgCreateDocfileOnILockBytesFlags grfMode, uint reserved) =>
		throw new COMException("Structured storage is not available on this system.", STG_E_INVALIDFUNCTION);

	[ComImport]
	[Guid("0000000B-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStorage
	{
		void CreateStream(string pwcsName, uint grfMode, uint reserved1, uint reserved2, out IStream ppstm);
		void OpenStream(string pwcsName, IntPtr reserved1, uint grfMode, uint reserved2, out IStream ppstm);
		void CreateStorage(string pwcsName, uint grfMode, uint reserved1, uint reserved2, out IStorage ppstg);
		void OpenStorage(string pwcsName, IStorage pstgPriority, uint grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstg);
		void CopyTo(uint ciidExclude, Guid[]? rgiidExclude, IntPtr snbExclude, IStorage pstgDest);
		void MoveElementTo(string pwcsName, IStorage pstgDest, string pwcsNewName, uint grfFlags);
		void Commit(uint grfCommitFlags);
		void Revert();
		void EnumElements(uint reserved1, IntPtr reserved2, uint reserved3, out object ppenum);
		void DestroyElement(string pwcsName);
		void RenameElement(string pwcsOldName, string pwcsNewName);
		void SetElementTimes(string pwcsName, FILETIME pctime, FILETIME patime, FILETIME pmtime);
		void SetClass(Guid clsid);
		void SetStateBits(uint grfStateBits, uint grfMask);
		void Stat(out STATSTG pstatstg, uint grfStatFlag);
	}

	[ComImport]
	[Guid("0000000A-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILockBytes
	{
		void ReadAt(long ulOffset, byte[] pv, int cb, IntPtr? pcbRead);
		void WriteAt(long ulOffset, byte[] pv, int cb, IntPtr? pcbWritten);
		void Flush();
		void SetSize(long cb);
		void LockRegion(long libOffset, long cb, int dwLockType);
		void UnlockRegion(long libOffset, long cb, int dwLockType);
		void Stat(out STATSTG pstatstg, int grfStatFlag);
	}

	#endregion

	#region Shell, paths and user

	/// <summary>
	/// The shell of this host gives no file icons, so no information is returned (zero).
	/// </summary>
	public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags) => IntPtr.Zero;

	/// <summary>
	/// There are no shell image lists on this host.
	/// </summary>
	public static int SHGetImageList(int iImageList, ref Guid riid, ref IImageList? ppv)
	{
		ppv = null;
		return E_FAIL;
	}

	/// <summary>
	/// Frees an icon handle; icons here are .NET objects the collector frees.
	/// </summary>
	public static bool DestroyIcon(IntPtr hIcon) => hIcon != IntPtr.Zero;

	/// <summary>
	/// The full path (file names have no short forms here); 0 when the path does not exist, or
	/// the needed size when the buffer is too small.
	/// </summary>
	public static int GetLongPathName(string lpszShortPath, StringBuilder lpszLongPath, int cchBuffer)
	{
		if (!File.Exists(lpszShortPath) && !Directory.Exists(lpszShortPath))
		{
			return 0;
		}
		var full = Path.GetFullPath(lpszShortPath);
		if (lpszShortPath.EndsWith("/", StringComparison.Ordinal) && !full.EndsWith("/", StringComparison.Ordinal))
		{
			full += "/";
		}
		if (full.Length >= cchBuffer)
		{
			return full.Length + 1;
		}
		lpszLongPath.Clear().Append(full);
		return full.Length;
	}

	/// <summary>
	/// Whether the path is on a network file system (an SMB or NFS mount, or a UNC path).
	/// </summary>
	public static bool PathIsNetworkPath(string pszPath)
	{
		if (pszPath.StartsWith(@"\\", StringComparison.Ordinal) || pszPath.StartsWith("//", StringComparison.Ordinal))
		{
			return true;
		}
		var full = Path.GetFullPath(pszPath);
		var mount = Mounts().Where(m => full == m.MountPoint || full.StartsWith(m.MountPoint.TrimEnd('/') + "/", StringComparison.Ordinal))
			.OrderByDescending(m => m.MountPoint.Length)
			.FirstOrDefault();
		return mount.MountPoint != null && IsNetworkFileSystem(mount.Type);
	}

	/// <summary>
	/// The user's display name (from the password database) for NameDisplay; false, with the
	/// needed size, when the buffer is too small or the name is not known.
	/// </summary>
	public static bool GetUserNameEx(ExtendedNameFormat nameFormat, StringBuilder lpNameBuffer, ref uint lpnSize)
	{
		var name = nameFormat == ExtendedNameFormat.NameDisplay ? DisplayName() : null;
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}
		if (name!.Length + 1 > lpnSize)
		{
			lpnSize = (uint)name.Length + 1;
			return false;
		}
		lpNameBuffer.Clear().Append(name);
		lpnSize = (uint)name.Length;
		return true;
	}

	/// <summary>
	/// Total memory of the machine, in kilobytes, from /proc/meminfo.
	/// </summary>
	public static bool GetPhysicallyInstalledSystemMemory(out long TotalMemoryInKilobytes)
	{
		TotalMemoryInKilobytes = 0;
		try
		{
			var line = File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:", StringComparison.Ordinal));
			return line != null && long.TryParse(line.Substring(9).Trim().Split(' ')[0], out TotalMemoryInKilobytes);
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			return false;
		}
	}

	/// <summary>
	/// Only SM_MAXIMUMTOUCHES (touch points) is asked: Windows Forms on this host takes no touch
	/// input, so there are none.
	/// </summary>
	public static int GetSystemMetrics(SystemMetric smIndex) => 0;

	/// <summary>
	/// This host is not joined to a Windows domain.
	/// </summary>
	public static int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status)
	{
		domain = IntPtr.Zero;
		status = NetJoinStatus.Unjoined;
		return 0;
	}

	public static int NetApiBufferFree(IntPtr buffer)
	{
		if (buffer != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(buffer);
		}
		return 0;
	}

	#endregion

	#region Automation

	/// <summary>
	/// There are no UI Automation clients on this host, so the window has no provider to return.
	/// </summary>
	public static IntPtr UiaReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple? el) => IntPtr.Zero;

	/// <summary>
	/// With no UI Automation clients listening, raising the event succeeds at once.
	/// </summary>
	public static int UiaRaiseAutomationEvent(IRawElementProviderSimple provider, int id) => S_OK;

	#endregion

	#region Drawing (device contexts)

	/// <summary>
	/// A device context for drawing on the window.
	/// </summary>
	public static IntPtr GetWindowDC(IntPtr hWnd)
	{
		var control = Control.FromHandle(hWnd);
		return control == null ? IntPtr.Zero : NewDeviceContext(new DeviceContext());
	}

	public static int ReleaseDC(IntPtr hWnd, IntPtr hDC) => DeleteDC(hDC) ? 1 : 0;

	/// <summary>
	/// A memory device context, which draws into the bitmap selected into it.
	/// </summary>
	public static IntPtr CreateCompatibleDC(IntPtr hdc) => NewDeviceContext(new DeviceContext());

	public static bool DeleteDC(IntPtr hdc)
	{
		lock (deviceContexts)
		{
			return deviceContexts.Remove(hdc);
		}
	}

	/// <summary>
	/// Selects a bitmap (from Bitmap.GetHbitmap) into a memory device context and returns the
	/// one selected before.
	/// </summary>
	public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
	{
		var context = Context(hdc);
		if (context == null)
		{
			return IntPtr.Zero;
		}
		var previous = context.Bitmap;
		context.Bitmap = hgdiobj;
		return previous;
	}

	/// <summary>
	/// Bitmap handles of System.Drawing are freed with their images; nothing else is kept here.
	/// </summary>
	public static bool DeleteObject(IntPtr hObject) => hObject != IntPtr.Zero;

	/// <summary>
	/// Shows the bitmap of the source device context as the window's picture, at the position and
	/// size given (per-pixel transparency is not available for Windows Forms windows here).
	/// </summary>
	public static bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst, ref Size psize, IntPtr hdcSrc, ref Point pptSrc, int crKey, ref BLENDFUNCTION pblend, BlendFlags dwFlags)
	{
		var control = Control.FromHandle(hwnd);
		var source = Context(hdcSrc);
		if (control == null || source == null || source.Bitmap == IntPtr.Zero)
		{
			return false;
		}
		using var image = Image.FromHbitmap(source.Bitmap);
		var picture = new Bitmap(psize.Width, psize.Height);
		using (var graphics = Graphics.FromImage(picture))
		{
			graphics.DrawImage(image, new Rectangle(0, 0, psize.Width, psize.Height), new Rectangle(pptSrc, psize), GraphicsUnit.Pixel);
		}
		var old = control.BackgroundImage;
		control.BackgroundImage = picture;
		old?.Dispose();
		control.SetBounds(pptDst.X, pptDst.Y, psize.Width, psize.Height);
		if (control is Form form)
		{
			form.Opacity = pblend.SourceConstantAlpha / 255.0;
		}
		return true;
	}

	/// <summary>
	/// The pixels of a device context cannot be read back on this host, so nothing is copied.
	/// </summary>
	public static bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, TernaryRasterOperations dwRop) => false;

	/// <summary>
	/// Narrows the clip of the device context (of Graphics.GetHdc); returns 2 (a simple region).
	/// </summary>
	public static int IntersectClipRect(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect)
	{
		var context = GraphicsContext(hdc);
		var rect = Rectangle.FromLTRB(nLeftRect, nTopRect, nRightRect, nBottomRect);
		context.Clip = context.Clip.HasValue ? Rectangle.Intersect(context.Clip.Value, rect) : rect;
		return 2;
	}

	/// <summary>
	/// With no region, removes the clip; returns 1 (no region).
	/// </summary>
	public static int SelectClipRgn(IntPtr hdc, IntPtr hrgn)
	{
		GraphicsContext(hdc).Clip = null;
		return 1;
	}

	public static bool OffsetViewportOrgEx(IntPtr hdc, int nXOffset, int nYOffset, out POINT lpPoint)
	{
		var context = GraphicsContext(hdc);
		lpPoint = new POINT(context.Origin.X, context.Origin.Y);
		context.Origin = new Point(context.Origin.X + nXOffset, context.Origin.Y + nYOffset);
		return true;
	}

	/// <summary>
	/// Fills the rectangles of the vertex pairs with a linear gradient (mode 0 horizontal, 1
	/// vertical), with the clip and origin set on the device context.
	/// </summary>
	public static bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode)
	{
		var context = GraphicsContext(hdc);
		using var graphics = Graphics.FromHdc(hdc);
		if (context.Clip.HasValue)
		{
			graphics.SetClip(context.Clip.Value);
		}
		graphics.TranslateTransform(context.Origin.X, context.Origin.Y);
		for (int i = 0; i < dwNumMesh && i < pMesh.Length; i++)
		{
			var v1 = pVertex[pMesh[i].UpperLeft];
			var v2 = pVertex[pMesh[i].LowerRight];
			var rect = Rectangle.FromLTRB(Math.Min(v1.x, v2.x), Math.Min(v1.y, v2.y), Math.Max(v1.x, v2.x), Math.Max(v1.y, v2.y));
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				continue;
			}
			using var brush = new LinearGradientBrush(rect, v1.ToColor(), v2.ToColor(), dwMode == 1 ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal);
			graphics.FillRectangle(brush, rect);
		}
		return true;
	}

	#endregion

	#region Cursor

	/// <summary>
	/// The handle of a standard cursor (only the arrow here).
	/// </summary>
	public static IntPtr LoadCursor(IntPtr hInstance, SystemCursor lpCursorName) => Cursors.Arrow.Handle;

	/// <summary>
	/// Shows the cursor over the active window and returns the one shown before.
	/// </summary>
	public static IntPtr SetCursor(IntPtr hCursor)
	{
		var previous = Cursor.Current?.Handle ?? IntPtr.Zero;
		if (hCursor != IntPtr.Zero)
		{
			Cursor.Current = new Cursor(hCursor);
		}
		return previous;
	}

	#endregion

	#region Helpers

	private static int Copy(string text, StringBuilder buffer, int max)
	{
		if (max <= 0)
		{
			return 0;
		}
		var copied = text.Length >= max ? text.Substring(0, max - 1) : text;
		buffer.Clear().Append(copied);
		return copied.Length;
	}

	private static Control? FocusedControl()
	{
		Control? control = Form.ActiveForm;
		while (control is ContainerControl container && container.ActiveControl != null)
		{
			control = container.ActiveControl;
		}
		return control != null && control.IsHandleCreated ? control : null;
	}

	private static IEnumerable<int> PressedKeys()
	{
		var modifiers = Control.ModifierKeys;
		var buttons = Control.MouseButtons;
		if ((buttons & MouseButtons.Left) != 0) yield return 0x01;
		if ((buttons & MouseButtons.Right) != 0) yield return 0x02;
		if ((buttons & MouseButtons.Middle) != 0) yield return 0x04;
		if ((modifiers & Keys.Shift) != 0) { yield return 0x10; yield return 0xA0; yield return 0xA1; }
		if ((modifiers & Keys.Control) != 0) { yield return 0x11; yield return 0xA2; yield return 0xA3; }
		if ((modifiers & Keys.Alt) != 0) { yield return 0x12; yield return 0xA4; yield return 0xA5; }
	}

	private static char? KeyChar(uint vk, bool shift)
	{
		const string digits = "0123456789";
		const string shiftedDigits = ")!@#$%^&*(";
		if (vk >= 'A' && vk <= 'Z')
		{
			return shift ? (char)vk : char.ToLowerInvariant((char)vk);
		}
		if (vk >= '0' && vk <= '9')
		{
			return shift ? shiftedDigits[(int)vk - '0'] : digits[(int)vk - '0'];
		}
		if (vk >= 0x60 && vk <= 0x69)
		{
			return digits[(int)vk - 0x60];
		}
		return vk switch
		{
			0x20 => ' ',
			0x6A => '*',
			0x6B => '+',
			0x6D => '-',
			0x6E => '.',
			0x6F => '/',
			0xBA => shift ? ':' : ';',
			0xBB => shift ? '+' : '=',
			0xBC => shift ? '<' : ',',
			0xBD => shift ? '_' : '-',
			0xBE => shift ? '>' : '.',
			0xBF => shift ? '?' : '/',
			0xC0 => shift ? '~' : '`',
			0xDB => shift ? '{' : '[',
			0xDC => shift ? '|' : '\\',
			0xDD => shift ? '}' : ']',
			0xDE => shift ? '"' : '\'',
			_ => null,
		};
	}

	private static string? DisplayName()
	{
		try
		{
			var user = Environment.UserName;
			var entry = File.ReadLines("/etc/passwd").Select(l => l.Split(':')).FirstOrDefault(f => f.Length > 4 && f[0] == user);
			var gecos = entry?[4].Split(',')[0];
			return string.IsNullOrWhiteSpace(gecos) ? null : gecos;
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			return null;
		}
	}

	internal static IEnumerable<(string Device, string MountPoint, string Type)> Mounts()
	{
		string[] lines;
		try
		{
			lines = File.ReadAllLines("/proc/mounts");
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			yield break;
		}
		foreach (var line in lines)
		{
			var fields = line.Split(' ');
			if (fields.Length >= 3)
			{
				yield return (fields[0].Replace("\\040", " "), fields[1].Replace("\\040", " "), fields[2]);
			}
		}
	}

	internal static bool IsNetworkFileSystem(string type) =>
		type is "cifs" or "smbfs" or "smb3" or "nfs" or "nfs4" or "afpfs" or "fuse.sshfs" or "9p";

	private static IntPtr NewDeviceContext(DeviceContext context)
	{
		lock (deviceContexts)
		{
			var handle = new IntPtr(Interlocked.Add(ref lastDeviceContext, 0x10));
			deviceContexts[handle] = context;
			return handle;
		}
	}

	private static DeviceContext? Context(IntPtr hdc)
	{
		lock (deviceContexts)
		{
			return deviceContexts.TryGetValue(hdc, out var context) ? context : null;
		}
	}

	/// <summary>
	/// The state kept for a device context of Graphics.GetHdc, made on first use.
	/// </summary>
	private static DeviceContext GraphicsContext(IntPtr hdc)
	{
		lock (deviceContexts)
		{
			if (!deviceContexts.TryGetValue(hdc, out var context))
			{
				context = new DeviceContext();
				deviceContexts[hdc] = context;
			}
			return context;
		}
	}

	private sealed class DeviceContext
	{
		public IntPtr Bitmap;
		public Rectangle? Clip;
		public Point Origin;
	}

	private sealed class MemoryLockBytes : ILockBytes
	{
		private readonly MemoryStream stream = new MemoryStream();

		public void ReadAt(long ulOffset, byte[] pv, int cb, IntPtr? pcbRead)
		{
			stream.Position = ulOffset;
			stream.Read(pv, 0, cb);
		}

		public void WriteAt(long ulOffset, byte[] pv, int cb, IntPtr? pcbWritten)
		{
			stream.Position = ulOffset;
			stream.Write(pv, 0, cb);
		}

		public void Flush() => stream.Flush();

		public void SetSize(long cb) => stream.SetLength(cb);

		public void LockRegion(long libOffset, long cb, int dwLockType)
		{
		}

		public void UnlockRegion(long libOffset, long cb, int dwLockType)
		{
		}

		public void Stat(out STATSTG pstatstg, int grfStatFlag)
		{
			pstatstg = new STATSTG { type = 3, cbSize = stream.Length };
		}
	}

	private sealed class FormatEnumerator : IEnumFORMATETC
	{
		private readonly FORMATETC[] formats;
		private int index;

		public FormatEnumerator(FORMATETC[] formats)
		{
			this.formats = formats;
		}

		public int Next(int celt, FORMATETC[] rgelt, int[] pceltFetched)
		{
			int fetched = 0;
			while (fetched < celt && index < formats.Length)
			{
				rgelt[fetched++] = formats[index++];
			}
			if (pceltFetched != null && pceltFetched.Length > 0)
			{
				pceltFetched[0] = fetched;
			}
			return fetched == celt ? S_OK : 1;
		}

		public int Skip(int celt)
		{
			index = Math.Min(formats.Length, index + celt);
			return index < formats.Length ? S_OK : 1;
		}

		public int Reset()
		{
			index = 0;
			return S_OK;
		}

		public void Clone(out IEnumFORMATETC newEnum)
		{
			newEnum = new FormatEnumerator(formats) { index = index };
		}
	}

	#endregion

	// Messages, extended styles and the blend operation of the layered (shadow) windows.
	public const int WM_ACTIVATE = 0x0006;
	public const int WM_SETCURSOR = 0x0020;
	public const int WM_MOUSEACTIVATE = 0x0021;
	public const int WM_RBUTTONDOWN = 0x0204;
	public const int WM_MBUTTONDOWN = 0x0207;
	public const int WM_XBUTTONDOWN = 0x020B;
	public const int WS_EX_TOOLWINDOW = 0x00000080;
	public const int WS_EX_LAYERED = 0x00080000;
	public const byte AC_SRC_OVER = 0x00;
}
