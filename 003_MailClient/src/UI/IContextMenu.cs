/*
 * Binds the shell's context-menu COM interface by its IID; with PreserveSig each method hands back
 * the native HRESULT as an int instead of throwing.
 */
using System.Runtime.InteropServices;

namespace MailClient.UI;

/// <summary>
/// The shell's IContextMenu interface.
/// </summary>
[ComImport]
[Guid("000214e4-0000-0000-c000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IContextMenu
{
	[PreserveSig]
	int QueryContextMenu(IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);

	[PreserveSig]
	int InvokeCommand(ref CMINVOKECOMMANDINFO pici);

	/// <summary>
	/// Writes the command's text into a caller-owned buffer of cch characters.
	/// </summary>
	[PreserveSig]
	int GetCommandString(UIntPtr idcmd, uint uflags, IntPtr reserved, IntPtr commandstring, int cch);
}
