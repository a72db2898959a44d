using System.Runtime.InteropServices;

namespace MailClient.Utils.HookLib;

/// <summary>A message a window has processed, with its result, as a WH_CALLWNDPROCRET hook sees it.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct CWPRETSTRUCT
{
	public IntPtr lResult;
	public IntPtr lParam;
	public IntPtr wParam;
	public int message;
	public IntPtr hwnd;
}
