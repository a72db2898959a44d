using System.Runtime.InteropServices;

namespace MailClient.UI.DataObjects;

/// <summary>
/// The header of the shell's FileGroupDescriptor clipboard format: the number of file
/// descriptors that follow it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct FILEGROUPDESCRIPTOR
{
	public uint cItems;
}
