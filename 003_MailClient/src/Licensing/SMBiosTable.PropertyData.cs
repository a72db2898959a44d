/*
 * Reads a raw data property of a macOS I/O Kit registry entry into a managed byte array through
 * IOKit and CoreFoundation calls. LoadPropertyData makes a CFString key, asks the entry for the
 * property, copies its bytes, and releases both CoreFoundation objects in finally blocks, so
 * neither leaks when a later step throws.
 */
using System.Runtime.InteropServices;

namespace MailClient.Licensing;

internal partial class SMBiosTable
{
	private const string IOKit = "/System/Library/Frameworks/IOKit.framework/IOKit";
	private const string CoreFoundationLibrary = "/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation";
	private const uint kCFStringEncodingUTF8 = 0x08000100;

	[DllImport(IOKit, EntryPoint = "IORegistryEntryCreateCFProperty")]
	private static extern nint CreateCFProperty(uint entry, nint key, nint allocator, uint options);

	[DllImport(CoreFoundationLibrary, EntryPoint = "CFStringCreateWithCString")]
	private static extern nint CreateCFString(nint allocator, string text, uint encoding);

	[DllImport(CoreFoundationLibrary, EntryPoint = "CFDataGetLength")]
	private static extern nint GetDataLength(nint data);

	[DllImport(CoreFoundationLibrary, EntryPoint = "CFDataGetBytePtr")]
	private static extern nint GetDataBytes(nint data);

	[DllImport(CoreFoundationLibrary, EntryPoint = "CFRelease")]
	private static extern void Release(nint cf);

	/// <summary>The bytes of the data property <paramref name="key"/> of an I/O Kit registry entry; empty when it has none.</summary>
	private static byte[] LoadPropertyData(uint service, string key)
	{
		nint cfKey = CreateCFString(0, key, kCFStringEncodingUTF8);
		try
		{
			// Passes the default allocator and no options; a zero result means the entry has no
			// such property and gives an empty array.
			nint data = CreateCFProperty(service, cfKey, 0, 0);
			if (data == 0)
				return Array.Empty<byte>();
			try
			{
				// The CFIndex length is cast to int to size the array, and the copy is skipped for
				// zero bytes.
				byte[] bytes = new byte[(int)GetDataLength(data)];
				if (bytes.Length > 0)
					Marshal.Copy(GetDataBytes(data), bytes, 0, bytes.Length);
				return bytes;
			}
			finally
			{
				Release(data);
			}
		}
		finally
		{
			if (cfKey != 0)
				Release(cfKey);
		}
	}
}
