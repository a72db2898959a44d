/*
 * Reads SMBIOS data exposed by the macOS I/O registry and extracts the BIOS vendor, system serial
 * number and system UUID. FromSystem locates the service and parses the entry point to set the
 * version. It parses the structure table only after that, because the UUID is read only when the
 * version allows it. Parse walks structures by their header length and skips each trailing string
 * set. LoadString resolves the 1-based string indexes the structures hold.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MailClient.Licensing;

internal partial class SMBiosTable
{
	/// <summary>
	/// Empty defaults let HwGuid use these values even when a structure is missing.
	/// </summary>
	public SMBiosTable()
	{
		this.BiosVendor = string.Empty;
		this.SystemSerialNumber = string.Empty;
		this.SystemUuid = Guid.Empty;
	}

	/// <summary>
	/// Both versions stay 0 until SetVersion runs.
	/// </summary>
	public byte MajorVersion { get; private set; }

	public byte MinorVersion { get; private set; }

	public string BiosVendor { get; private set; }

	public string SystemSerialNumber { get; private set; }

	public Guid SystemUuid { get; private set; }

	public void Parse(byte[] data, int position = 0, int length = -1)
	{
		// A negative length means the whole array.
		length = ((length < 0) ? data.Length : length);
		// At least two bytes must remain to read a structure's type and length.
		while (position <= length - 2)
		{
			byte type = data[position];
			byte structureLength = data[position + 1];
			// Stops at a type 127 structure of length 4 or when a structure would reach the end of
			// the data.
			if ((type == 127 && structureLength == 4) || position + (int)structureLength >= length)
			{
				break;
			}
			if (type == 0 && structureLength >= 18)
			{
				// The vendor is the string whose index is stored at offset 4 of a type 0
				// structure.
				this.BiosVendor = SMBiosTable.LoadString(data, position + (int)structureLength, length, (int)data[position + 4]);
			}
			if (type == 1 && structureLength >= 8)
			{
				this.SystemSerialNumber = SMBiosTable.LoadString(data, position + (int)structureLength, length, (int)data[position + 7]);
				// MajorVersion is read here, so Parse must follow ParseEntryPoint. Version 2.0
				// data yields no UUID.
				if (structureLength >= 25 && (this.MajorVersion > 2 || this.MinorVersion >= 1))
				{
					byte[] destinationArray = new byte[16];
					Array.Copy(data, position + 8, destinationArray, 0, 16);
					// The Guid(byte[]) constructor reads the first three fields little-endian.
					this.SystemUuid = new Guid(destinationArray);
				}
			}
			// Skips the string set after the formatted area. For "AB\0C\0\0", the loop stops at
			// the first zero, steps to C, stops at the next zero, sees the second zero and exits,
			// and the final increment passes it. An empty set "\0\0" is skipped the same way.
			position += (int)structureLength;
			do
			{
				while (position < length && data[position] != 0)
				{
					position++;
				}
				position++;
			}
			while (position < length && data[position] != 0);
			position++;
		}
	}

	private static string LoadString(byte[] data, int position, int length, int index)
	{
		// Index 0 means the string is absent.
		if (index == 0)
		{
			return string.Empty;
		}
		// For index 3, two strings are skipped and the third is read up to its zero byte.
		index--;
		while (index > 0)
		{
			while (position < length && data[position] != 0)
			{
				position++;
			}
			position++;
			index--;
		}
		int end = position;
		while (end < length && data[end] != 0)
		{
			end++;
		}
		return Encoding.ASCII.GetString(data, position, end - position);
	}

	public static SMBiosTable FromSystem()
	{
		// Returns null when no matching service is found. If the entry point fails to parse, the
		// table is still returned with its empty defaults.
		uint service = SMBiosTable.NativeMethods.IOServiceGetMatchingService(0U, SMBiosTable.NativeMethods.IOServiceMatching("AppleSMBIOS"));
		if (service != 0U)
		{
			SMBiosTable smbiosTable = new SMBiosTable();
			if (smbiosTable.ParseEntryPoint(SMBiosTable.LoadPropertyData(service, "SMBIOS-EPS")))
			{
				smbiosTable.Parse(SMBiosTable.LoadPropertyData(service, "SMBIOS"), 0, -1);
			}
			return smbiosTable;
		}
		return null;
	}

	private bool ParseEntryPoint(byte[] data)
	{
		// Data shorter than 31 bytes leaves the version at 0, so this returns false.
		if (data.Length >= 31)
		{
			this.SetVersion(data[6], data[7]);
		}
		return this.MajorVersion >= 2;
	}

	private void SetVersion(byte major, byte minor)
	{
		this.MajorVersion = major;
		// Major and minor are combined as major * 256 + minor. For example, major 2 and minor 4
		// give 516, which keeps minor 4. Three listed values substitute a different minor.
		int version = (major << 8) + minor;
		switch (version)
		{
		case 543:
		case 545:
			this.MinorVersion = 3;
			return;
		case 563:
			this.MinorVersion = 6;
			return;
		default:
			this.MinorVersion = minor;
			return;
		}
	}

	/// <summary>
	/// The imports name absolute framework paths, so they only resolve on macOS.
	/// </summary>
	public static class NativeMethods
	{
		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit")]
		public static extern uint IOServiceGetMatchingService(uint masterPort, nint matching);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit")]
		public static extern nint IOServiceMatching(string s);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit")]
		public static extern nint IORegistryEntryCreateCFProperty(uint entry, nint key, nint allocator, uint options);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit")]
		public static extern int IOObjectRelease(uint o);

		[DllImport("/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation")]
		public static extern void CFRelease(nint ptr);

		[DllImport("/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation")]
		public static extern void CFDataGetBytes(nint data, SMBiosTable.NativeMethods.CFRange range, nint buffer);

		[DllImport("/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation")]
		public static extern nint CFDataGetLength(nint data);

		/// <summary>
		/// Mirrors the CoreFoundation range of a location and a length, both native-sized.
		/// </summary>
		public struct CFRange
		{
			public CFRange(nint l, nint len)
			{
				this.Location = l;
				this.Length = len;
			}

			public nint Location;

			public nint Length;
		}
	}
}
