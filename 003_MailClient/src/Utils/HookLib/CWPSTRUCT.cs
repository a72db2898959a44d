using System.Runtime.InteropServices;

namespace MailClient.Utils.HookLib;

/// <summary>A message sent to a window, as a WH_CALLWNDPROC hook sees it.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct CWPSTRUCT
{
	public IntPtr lParam;
	public IntPtr wParam;
	public int message;
	public IntPtr hwnd;
}
