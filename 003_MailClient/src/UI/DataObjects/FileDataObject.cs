/*
 * Wraps a Windows Forms data object from a shell drag or paste and decodes virtual files from it.
 * Asking GetData for either file group descriptor format parses the raw descriptor block into an
 * array of file names. Asking for "FileContents" first fetches those names, then pulls one stream
 * per index through the COM interface, copying HGLOBAL, IStream or IStorage media into memory
 * streams. Every other format and every other member goes straight to the wrapped object. The
 * static helpers test for these formats, write dropped files to temporary paths and hand promised
 * files to a callback.
 */
using System.Buffers.Binary;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Streams;
using IComDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;
using IDataObject = System.Windows.Forms.IDataObject;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace MailClient.UI.DataObjects;

public class FileDataObject : IDataObject
{
	/// <summary>
	/// Wrapped object; every call that is not intercepted is forwarded here.
	/// </summary>
	protected IDataObject underlyingDataObject;
	/// <summary>
	/// Same object seen through the COM interface, set only when the wrapped object implements it;
	/// GetData(string, int) needs it to request contents by index.
	/// </summary>
	protected IComDataObject comUnderlyingDataObject;
	/// <summary>
	/// Inner object read by reflection from the non-public "innerData" field; stays null when that
	/// field is absent.
	/// </summary>
	private IDataObject oleUnderlyingDataObject;
	/// <summary>
	/// Non-public method found by reflection on the inner object; null when the inner object or the
	/// method is missing.
	/// </summary>
	private MethodInfo getDataFromHGLOBALMethod;

	/// <summary>
	/// True only when both reflective lookups in the constructor succeeded.
	/// </summary>
	public bool IsValidMsgData => oleUnderlyingDataObject != null && getDataFromHGLOBALMethod != null;

	public FileDataObject(IDataObject underlyingDataObject)
	{
		this.underlyingDataObject = underlyingDataObject;
		if (this.underlyingDataObject is IComDataObject comDataObject)
		{
			comUnderlyingDataObject = comDataObject;
			FieldInfo field = underlyingDataObject.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
			{
				oleUnderlyingDataObject = (IDataObject)field.GetValue(underlyingDataObject);
			}
			if (oleUnderlyingDataObject != null)
			{
				getDataFromHGLOBALMethod = oleUnderlyingDataObject.GetType().GetMethod("GetDataFromHGLOBAL", BindingFlags.Instance | BindingFlags.NonPublic);
			}
		}
	}

	public object GetData(Type format)
	{
		return GetData(format.FullName);
	}

	public object GetData(string format)
	{
		return GetData(format, autoConvert: true);
	}

	/// <summary>
	/// Only the two descriptor formats and "FileContents" are decoded here; any other format is
	/// passed through with the same autoConvert flag.
	/// </summary>
	public object GetData(string format, bool autoConvert)
	{
		switch (format)
		{
			case "FileGroupDescriptor":
			case "FileGroupDescriptorW":
				{
					bool useUnicode = format == "FileGroupDescriptorW";
					var rawDataStream = (MemoryStream)underlyingDataObject.GetData(format, autoConvert).EnsureNotNull();
					if (rawDataStream == null)
						return null;

					// The block starts with a 4-byte item count, so anything shorter holds no
					// descriptors.
					if (rawDataStream.Length < 4)
						return null;

					var rawData = new byte[rawDataStream.Length];
					rawDataStream.Read(rawData, 0, rawData.Length);

					// NOTE: I assume it's little-endian byte order...
					rawDataStream.Close();
					int count = BinaryPrimitives.ReadInt32LittleEndian(rawData);
					// A zero or negative count yields null rather than an empty array.
					if (count <= 0)
						return null;

					int size = useUnicode ? Marshal.SizeOf<WinApi.FILEDESCRIPTORW>() : Marshal.SizeOf<WinApi.FILEDESCRIPTORA>();
					// Descriptors follow the count as fixed-size records, so the block must hold
					// all of them: with a count of 3 and a record size S, at least 3*S+4 bytes are
					// needed, otherwise null is returned.
					if (rawData.Length < size * count + 4)
						return null;


					string[] fileNames = new string[count];
					unsafe
					{
						// The array is pinned so the pointer handed to PtrToStructure stays valid
						// while the records are read.
						fixed (byte* fdPtr = rawData)
						{
							// Skips the 4-byte count; each loop step then advances by one record
							// size.
							nint current = (nint)fdPtr + 4;
							for (var i = 0; i < count; i++)
							{
								if (useUnicode)
								{
									object? structure = Marshal.PtrToStructure(current, typeof(WinApi.FILEDESCRIPTORW));
									if (structure is WinApi.FILEDESCRIPTORW filedescriptorw)
									{
										// If marshaling does not produce the expected struct, that
										// slot of the result stays null.
										fileNames[i] = filedescriptorw.cFileName;
									}
								}
								else
								{
									object? structure = Marshal.PtrToStructure(current, typeof(WinApi.FILEDESCRIPTORA));
									if (structure is WinApi.FILEDESCRIPTORA filedescriptora)
									{
										fileNames[i] = filedescriptora.cFileName;
									}
								}

								current += size;
							}
						}
					}

					return fileNames;
				}
			case "FileContents":
				{
					// Names come from the ANSI descriptor first, then the wide one; their count
					// sets how many content streams are requested, so contents without any
					// descriptor yield null.
					string[]? fileNames = (string[]?)(GetData("FileGroupDescriptor") ?? GetData("FileGroupDescriptorW"));
					if (fileNames == null)
					{
						return null;
					}

					var contentsStreams = new Stream[fileNames.Length];
					for (var i = 0; i < fileNames.Length; i++)
					{
						// Each index is fetched separately; an entry is null when the medium type
						// is none of the three handled.
						contentsStreams[i] = GetData(format, i);
					}

					return contentsStreams;
				}

			default:
				{
					return underlyingDataObject.GetData(format, autoConvert);
				}
		}
	}

	public unsafe Stream GetData(string format, int index)
	{
		// Requests the format by its registered clipboard id with lindex set to the file index,
		// accepting an HGLOBAL, a stream or a storage.
		var formatetc = new FORMATETC
		{
			cfFormat = (short)DataFormats.GetFormat(format).Id,
			dwAspect = DVASPECT.DVASPECT_CONTENT,
			lindex = index,
			ptd = IntPtr.Zero,
			tymed = TYMED.TYMED_HGLOBAL | TYMED.TYMED_ISTREAM | TYMED.TYMED_ISTORAGE
		};

		var medium = new STGMEDIUM();

		comUnderlyingDataObject.GetData(ref formatetc, out medium);

		switch (medium.tymed)
		{
			case TYMED.TYMED_ISTREAM:
				IStream? iStream = null;
				try
				{
					iStream = medium.pUnkForRelease as IStream;
					ArgumentNullException.ThrowIfNull(iStream, nameof(iStream));

					// Stat gives the stream size, so the whole stream is read in one call into an
					// array of that size.
					var stat = new STATSTG();
					iStream.Stat(out stat, (int)STATFLAG.STATFLAG_DEFAULT);

					var data = new byte[stat.cbSize];
					iStream.Read(data, data.Length, IntPtr.Zero);
					return new ScatteredMemoryStream(data);
				}
				finally
				{
					// Releases the runtime wrapper whether or not the read succeeded.
					if (Marshal.IsComObject(iStream))
						Marshal.ReleaseComObject(iStream);
				}

			case TYMED.TYMED_HGLOBAL:
				// The block stays locked only while it is copied and is unlocked in the finally
				// block once its bytes are in the managed stream.
				nint hGlobal = WinApi.Win32.GlobalLock(medium.unionmember);
				if (hGlobal == IntPtr.Zero)
					throw new Exception($"Unable to lock hglobal {hGlobal}");

				var stream = new ScatteredMemoryStream();
				try
				{
					// Copies GlobalSize bytes, then rewinds so the caller reads from the start.
					var length = (int)WinApi.Win32.GlobalSize(medium.unionmember);
					Span<byte> data = new(hGlobal.ToPointer(), length);
					stream.Write(data);
					stream.Position = 0;
					return stream;
				}
				finally
				{
					WinApi.Win32.GlobalUnlock(medium.unionmember);
				}

			case TYMED.TYMED_ISTORAGE:
				WinApi.Win32.IStorage? istorage = null, tempStorage = null;
				WinApi.Win32.ILockBytes? LockBytes = null;
				try
				{
					// The raw interface pointer is wrapped and its own reference released, leaving
					// the wrapper to hold the object.
					istorage = (WinApi.Win32.IStorage)Marshal.GetObjectForIUnknown(medium.unionmember);
					Marshal.Release(medium.unionmember);
					// An in-memory compound file is built on an HGLOBAL byte array, the source
					// storage is copied into it, and flushing and committing complete the bytes
					// before they are read.
					LockBytes = WinApi.Win32.CreateILockBytesOnHGlobal(IntPtr.Zero, fDeleteOnRelease: true);
					tempStorage = WinApi.Win32.StgCreateDocfileOnILockBytes(LockBytes, WinApi.StgCreateDocfileOnILockBytesFlags.STGM_DIRECT | WinApi.StgCreateDocfileOnILockBytesFlags.STGM_SHARE_EXCLUSIVE | WinApi.StgCreateDocfileOnILockBytesFlags.STGM_READWRITE | WinApi.StgCreateDocfileOnILockBytesFlags.STGM_CREATE, 0);
					istorage.CopyTo(0, null, IntPtr.Zero, tempStorage);
					LockBytes.Flush();
					tempStorage.Commit(0);

					var stat = new STATSTG();
					// The size is read without the name and every byte is read from offset 0,
					// giving the storage as one serialized compound file in memory.
					LockBytes.Stat(out stat, (int)STATFLAG.STATFLAG_NONAME);
					var data = new byte[stat.cbSize];
					LockBytes.ReadAt(0, data, data.Length, null);
					return new ScatteredMemoryStream(data);
				}
				finally
				{
					// All three wrappers are released on every exit path.
					Marshal.ReleaseComObject(tempStorage);
					Marshal.ReleaseComObject(LockBytes);
					Marshal.ReleaseComObject(istorage);
				}

			default:
				// Any other medium type yields null.
				return null;
		}
	}

	/// <summary>
	/// The remaining members forward unchanged to the wrapped object.
	/// </summary>
	public bool GetDataPresent(Type format)
	{
		return underlyingDataObject.GetDataPresent(format);
	}

	public bool GetDataPresent(string format)
	{
		return underlyingDataObject.GetDataPresent(format);
	}

	public bool GetDataPresent(string format, bool autoConvert)
	{
		return underlyingDataObject.GetDataPresent(format, autoConvert);
	}

	public string[] GetFormats()
	{
		return underlyingDataObject.GetFormats();
	}

	public string[] GetFormats(bool autoConvert)
	{
		return underlyingDataObject.GetFormats(autoConvert);
	}

	public void SetData(object data)
	{
		underlyingDataObject.SetData(data);
	}

	public void SetData(Type format, object data)
	{
		underlyingDataObject.SetData(format, data);
	}

	public void SetData(string format, object data)
	{
		underlyingDataObject.SetData(format, data);
	}

	public void SetData(string format, bool autoConvert, object data)
	{
		underlyingDataObject.SetData(format, autoConvert, data);
	}

	/// <summary>
	/// True when either descriptor format is offered, whether or not contents are.
	/// </summary>
	public static bool IsFileDataObject(IDataObject dataObject)
	{
		return dataObject.GetDataPresent("FileGroupDescriptor") || dataObject.GetDataPresent("FileGroupDescriptorW");
	}

	public static bool IsFilePromise(IDataObject dataObject)
	{
		return dataObject.GetDataPresent("FilePromise");
	}

	/// <summary>
	/// Names are taken wide-first here, while contents are indexed from the ANSI-first lookup;
	/// files are saved only when both arrays exist and have equal length, otherwise an empty array
	/// is returned.
	/// </summary>
	public static string[] SaveFilesToTemp(Control owner, IDataObject dataObject)
	{
		var obj = new FileDataObject(dataObject);
		var fileContents = (obj.GetData("FileContents") as Stream[])!;
		var fileNames = (obj.GetData("FileGroupDescriptorW") as string[] ?? obj.GetData("FileGroupDescriptor") as string[])!;
		var attachments = new List<string>();

		if (fileContents != null && fileNames != null && fileContents.Length == fileNames.Length)
		{
			attachments = new List<string>();
			// The writes run through the long-operation service under the saving-attachment label;
			// the returned array holds the paths added by that work.
			Program.LongOperationService.InitOperation(Resources.UI.Mail.SavingAttachment, () =>
			{
				for (var i = 0; i < fileNames.Length; i++)
				{
					try
					{
						Stream fileContent = fileContents[i];
						// A null stream is skipped without an error, so its name gets no path in
						// the result.
						if (fileContent != null)
						{
							string path = MailClient.Utils.TemporaryFilesManager.GetTemporaryFileName(fileNames[i], true);
							using var fileStream = File.OpenWrite(path);
							fileContent.CopyStream(fileStream);
							fileStream.Flush();
							attachments.Add(path);
						}
					}
					catch (Exception e)
					{
						// A failure is reported on the owner control's thread and the loop
						// continues with the next file.
						owner.SafeInvoke(() =>
						{
							MailClient.Common.UI.MessageBox.Show($"{Resources.UI.Forms.ErrorAddingAttachmentTitle}\r\n{e.Message}"
								, Resources.UI.Forms.ErrorAddingAttachmentTitle
								, MessageBoxButtons.OK
								, MessageBoxIcon.Exclamation
							);


						});
					}
				}
			});
			return attachments.ToArray();
		}

		return Array.Empty<string>();
	}

	/// <summary>
	/// Finds a public method named Serialize on the promise object by reflection and invokes it
	/// with an action that forwards each path to the callback; the result is true whether or not
	/// such a method exists.
	/// </summary>
	public static bool ReceivePromisedFiles(IDataObject dataObject, Action<string> callback)
	{
		var promise = dataObject.GetData("FilePromise");
		MethodInfo? serializeMethod = promise?.GetType().GetMethod("Serialize");

		if (serializeMethod != null)
		{
			serializeMethod.Invoke(promise, [
				new Action<string>(path =>
				{
					callback(path);
				})
			]);
			return true;
		}
		return true;
	}
}
