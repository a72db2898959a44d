/*
 * Binds the shell folder COM interface by its IID. An InterfaceIsIUnknown binding calls methods by
 * their slot position after the IUnknown methods, not by name, so reordering, removing or
 * inserting a declaration would send a call to a different native method.
 */
using System.Runtime.InteropServices;

namespace MailClient.UI;

/// <summary>
/// The shell's IShellFolder interface; only GetUIObjectOf is called, the earlier slots keep the
/// vtable order.
/// </summary>
[ComImport]
[Guid("000214E6-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IShellFolder
{
	[PreserveSig]
	int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, IntPtr pchEaten, out IntPtr ppidl, IntPtr pdwAttributes);

	[PreserveSig]
	int EnumObjects(IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);

	[PreserveSig]
	int BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);

	[PreserveSig]
	int BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);

	[PreserveSig]
	int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

	[PreserveSig]
	int CreateViewObject(IntPtr hwndOwner, ref Guid riid, out IntPtr ppv);

	[PreserveSig]
	int GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl, ref uint rgfInOut);

	/// <summary>
	/// Asks the folder for a UI object, such as a context menu, for cidl item ids relative to this
	/// folder; riid names the wanted interface and ppv receives it as a COM object.
	/// </summary>
	[PreserveSig]
	int GetUIObjectOf(IntPtr hwndOwner, uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl, ref Guid riid, IntPtr rgfReserved, [MarshalAs(UnmanagedType.Interface)] out object ppv);

	[PreserveSig]
	int GetDisplayNameOf(IntPtr pidl, uint uFlags, IntPtr pName);

	[PreserveSig]
	int SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, uint uFlags, out IntPtr ppidlOut);
}
