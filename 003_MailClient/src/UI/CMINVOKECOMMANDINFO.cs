using System.Runtime.InteropServices;

namespace MailClient.UI;

/// <summary>
/// The shell's CMINVOKECOMMANDINFO: which context-menu command to run and where.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct CMINVOKECOMMANDINFO
{
	public int cbSize;
	public int fMask;
	public IntPtr hwnd;
	public IntPtr lpVerb;
	[MarshalAs(UnmanagedType.LPStr)]
	public string lpParameters;
	[MarshalAs(UnmanagedType.LPStr)]
	public string lpDirectory;
	public int nShow;
	public int dwHotKey;
	public IntPtr hIcon;
}
