/*
 * Offers data to the clipboard and to drag-and-drop through three interfaces at once: the OLE
 * IDataObject, the WinForms IDataObject and IAsyncOperation. Native formats live in a list of
 * entries, each pairing a FORMATETC with delegates that build an HGLOBAL, fill a caller's medium,
 * or open a stream. Managed objects live in a separate dictionary keyed by format name.
 * QueryGetData, GetData and GetDataHere match a request against the list in insertion order. For
 * file drags, SetData(IFileDescriptor[]) registers one FileGroupDescriptorW block and then one
 * FileContents stream per file index. The start and end actions share the _inOperation flag;
 * IAsyncOperation drives them in asynchronous mode, while synchronous mode uses the descriptor
 * fetch, the Performed DropEffect write, or DoDragDrop returning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Streams;
using MailClient.Utils;
using WinApi;
using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;
using FILEDESCRIPTOR = WinApi.FILEDESCRIPTORA;

namespace MailClient.UI.DataObjects
{
	public class BaseDataObject : IComVisibleDataObject, System.Windows.Forms.IDataObject, IDataObject, WinApi.IAsyncOperation
	{
		/// <summary>
		/// Format ids are registered by name through DataFormats once, when the type loads, and
		/// narrowed to short to match FORMATETC.cfFormat.
		/// </summary>
		private static short FILECONTENTS = (short) DataFormats.GetFormat("FileContents").Id;
		private static short FILEDESCRIPTOR = (short) DataFormats.GetFormat("FileGroupDescriptor").Id;
		private static short FILEDESCRIPTORW = (short) DataFormats.GetFormat("FileGroupDescriptorW").Id;
		private static short PASTESUCCEEDED = (short) DataFormats.GetFormat("Paste Succeeded").Id;
		private static short PERFORMEDDROPEFFECT = (short) DataFormats.GetFormat("Performed DropEffect").Id;
		private static short PREFERREDDROPEFFECT = (short) DataFormats.GetFormat("Preferred DropEffect").Id;
		private const int OLE_E_ADVISENOTSUPPORTED = unchecked((int) 0x80040003);
		private const int E_FAIL = unchecked((int) 0x80004005);
		/// <summary>
		/// GHND is GMEM_MOVEABLE combined with GMEM_ZEROINIT, so allocated blocks are movable and
		/// start zeroed.
		/// </summary>
		private const uint GHND = 0x0042;
		private const int GMEM_MOVEABLE = 0x0002;
		private const int GMEM_DDESHARE = 0x2000;
		/// <summary>
		/// Defaults to true in the constructor and changes only through SetAsyncMode. When false,
		/// the start and end actions are driven from GetData, GetDataHere, SetData and DoDragDrop
		/// rather than from StartOperation and EndOperation.
		/// </summary>
		public bool IsAsynchronous { get; set; }
		/// <summary>
		/// Stops the start action from running twice in one transfer; it is cleared after the end
		/// action runs.
		/// </summary>
		bool _inOperation;
	    private Action<BaseDataObject> _startAction;
		private Action<BaseDataObject> _endAction;
		/// <summary>
		/// SetData only appends, so one format can appear more than once. IDataObject.GetData takes
		/// the first match and GetDropEffect takes the last.
		/// </summary>
		private List<DataObject> _dataObjects = new List<DataObject>();
		/// <summary>
		/// Uses Dictionary.Add, so storing a second object under the same key throws
		/// ArgumentException.
		/// </summary>
		private Dictionary<string, object> _managedDataObjects = new Dictionary<string, object>();
		/// <summary>
		/// One offered native format. The default delegates yield an empty result: a zero handle
		/// with HRESULT 0 and TYMED_NULL, 0 from GetDataHere, and Stream.Null.
		/// </summary>
		private class DataObject
		{
			public FORMATETC FORMATETC { get; set; }
			/// <summary>
			/// The tuple holds the handle or pointer, an HRESULT, and the medium type actually
			/// produced.
			/// </summary>
			public Func<Tuple<IntPtr, int, TYMED>> GetData { get; set; } = () => Tuple.Create(IntPtr.Zero, 0, TYMED.TYMED_NULL);
			public Func<int, STGMEDIUM> GetDataHere { get; set; } = _ => 0;
			public Func<System.IO.Stream> GetStream { get; set; } = () => System.IO.Stream.Null;
		}
		public BaseDataObject()
		{
			this.IsAsynchronous = true;
		}
		public BaseDataObject(Action<BaseDataObject> startAction, Action<BaseDataObject> endAction) : this()
		{
			_startAction = startAction;
			_endAction = endAction;
		}
		/// <summary>
		/// ThrowExceptionForHR throws a COMException for this failure code, so callers get
		/// OLE_E_ADVISENOTSUPPORTED and the next line is never reached. DUnadvise and EnumDAdvise
		/// behave the same way.
		/// </summary>
		int IDataObject.DAdvise(ref FORMATETC pFormatetc, ADVF advf, IAdviseSink adviseSink, out int connection)
		{
			Marshal.ThrowExceptionForHR(OLE_E_ADVISENOTSUPPORTED);
			throw new NotImplementedException();
		}
		void IDataObject.DUnadvise(int connection)
		{
			Marshal.ThrowExceptionForHR(OLE_E_ADVISENOTSUPPORTED);
			throw new NotImplementedException();
		}
		int IDataObject.EnumDAdvise(out IEnumSTATDATA enumAdvise)
		{
			Marshal.ThrowExceptionForHR(OLE_E_ADVISENOTSUPPORTED);
			throw new NotImplementedException();
		}
		/// <summary>
		/// Only DATADIR_GET is supported. The entries' FORMATETCs are listed in insertion order
		/// through the shell's standard enumerator. An empty list throws InvalidOperationException,
		/// and any other direction throws NotImplementedException.
		/// </summary>
		IEnumFORMATETC IDataObject.EnumFormatEtc(DATADIR direction)
		{
			if (direction == DATADIR.DATADIR_GET)
			{
				if (_dataObjects.Count == 0)
				{
					throw new InvalidOperationException("VirtualFileDataObject requires at least one data object to enumerate.");
				}

				List<FORMATETC> formats = new List<FORMATETC>();
				foreach (DataObject dataObject in _dataObjects)
				{
					formats.Add(dataObject.FORMATETC);
				}

				IEnumFORMATETC enumerator;
				if (Win32.SUCCEEDED(Win32.SHCreateStdEnumFmtEtc((uint) _dataObjects.Count, formats.ToArray(), out enumerator)))
				{
					return enumerator;
				}

				Marshal.ThrowExceptionForHR(E_FAIL);
			}

			throw new NotImplementedException();
		}
		int IDataObject.GetCanonicalFormatEtc(ref FORMATETC formatIn, out FORMATETC formatOut)
		{
			throw new NotImplementedException();
		}
		/// <summary>
		/// QueryGetData runs first so that a mismatch reports its specific DV_E code. After that,
		/// the first entry wins if it matches format and aspect, shares a tymed bit, and has either
		/// the same lindex or a request lindex of -1. A FileContents request with lindex 2
		/// therefore finds the third file's entry, while lindex -1 finds the first FileContents
		/// entry.
		/// </summary>
		void IDataObject.GetData(ref FORMATETC format, out STGMEDIUM medium)
		{
			medium = default;

			int result = ((IDataObject)this).QueryGetData(ref format);
			if (Win32.SUCCEEDED(result))
			{
				FORMATETC requestedFormat = format;
				DataObject? dataObject = null;

				foreach (DataObject currentData in _dataObjects)
				{
					if (currentData.FORMATETC.cfFormat == requestedFormat.cfFormat &&
						currentData.FORMATETC.dwAspect == requestedFormat.dwAspect &&
						(currentData.FORMATETC.tymed & requestedFormat.tymed) != 0)
					{
						if (currentData.FORMATETC.lindex == requestedFormat.lindex ||
						    requestedFormat.lindex == -1)
						{
							dataObject = currentData;
							break;
						}
					}
				}

				if (dataObject != null)
				{
					// With asynchronous mode turned off, the first fetch of the Unicode descriptor
					// counts as the start of the transfer. _inOperation keeps later fetches from
					// running the start action again.
					if (!IsAsynchronous && FILEDESCRIPTORW == dataObject.FORMATETC.cfFormat && !_inOperation)
					{
						_inOperation = true;
						_startAction?.Invoke(this);
					}

					// Stream entries never call the GetData delegate. The .NET stream from
					// GetStream is wrapped in a COMStream and handed over through pUnkForRelease,
					// with unionmember left zero.
					if (dataObject.FORMATETC.tymed == TYMED.TYMED_ISTREAM)
					{
						medium.tymed = TYMED.TYMED_ISTREAM;
						medium.unionmember = IntPtr.Zero;
						medium.pUnkForRelease = new COMStream(dataObject.GetStream());
					}
					else
					{
						(IntPtr Data, int Result, TYMED Tymed) data = dataObject.GetData().ToValueTuple();
						result = data.Result;
						if (Win32.SUCCEEDED(result))
						{
							medium.unionmember = data.Data;
							medium.tymed = data.Tymed;
							medium.pUnkForRelease = data.Tymed == TYMED.TYMED_ISTREAM ? data.Data : IntPtr.Zero;
						}
					}
				}
				else
				{
					// This is reached when format, aspect and tymed matched some entry but no
					// entry's lindex fit the request.
					result = Win32.DV_E_FORMATETC;
				}
			}

			// Failures travel as exceptions; COM interop turns them back into the HRESULT the
			// native caller sees.
			if (!Win32.SUCCEEDED(result))
			{
				Marshal.ThrowExceptionForHR(result);
			}
		}
		/// <summary>
		/// Matching is the same as in GetData, but the chosen entry's delegate writes into the
		/// caller's medium, and its return value becomes the HRESULT.
		/// </summary>
		void IDataObject.GetDataHere(ref FORMATETC format, ref STGMEDIUM medium)
		{
			int result = ((IDataObject)this).QueryGetData(ref format);
			if (Win32.SUCCEEDED(result))
			{
				FORMATETC requestedFormat = format;
				DataObject? dataObject = null;

				foreach (DataObject currentData in _dataObjects)
				{
					if (currentData.FORMATETC.cfFormat == requestedFormat.cfFormat &&
						currentData.FORMATETC.dwAspect == requestedFormat.dwAspect &&
						(currentData.FORMATETC.tymed & requestedFormat.tymed) != 0)
					{
						if (currentData.FORMATETC.lindex == requestedFormat.lindex ||
						    requestedFormat.lindex == -1)
						{
							dataObject = currentData;
							break;
						}
					}
				}

				if (dataObject != null)
				{
					if (!IsAsynchronous && FILEDESCRIPTORW == dataObject.FORMATETC.cfFormat && !_inOperation)
					{
						_inOperation = true;
						_startAction?.Invoke(this);
					}
					result = dataObject.GetDataHere(medium);
				}
				else
				{
					result = Win32.DV_E_FORMATETC;
				}
			}

			if (!Win32.SUCCEEDED(result))
			{
				Marshal.ThrowExceptionForHR(result);
			}
		}
		/// <summary>
		/// lindex plays no part here. Codes are checked in the order format, then tymed, then
		/// aspect. Tymed is only tested on entries whose aspect matched. For example, an entry with
		/// CONTENT and HGLOBAL, queried with ICON and HGLOBAL, leaves tymedFound false and returns
		/// DV_E_TYMED.
		/// </summary>
		int IDataObject.QueryGetData(ref FORMATETC format)
		{
			FORMATETC requestedFormat = format;
			bool formatFound = false;
			bool tymedFound = false;
			bool dvAspectFound = false;

			foreach (DataObject currentData in _dataObjects)
			{
				if (currentData.FORMATETC.cfFormat == requestedFormat.cfFormat)
				{
					formatFound = true;
					if (currentData.FORMATETC.dwAspect == requestedFormat.dwAspect)
					{
						dvAspectFound = true;
						if ((currentData.FORMATETC.tymed & requestedFormat.tymed) != 0)
						{
							tymedFound = true;
						}
					}
				}
			}

			if (!formatFound)
			{
				return Win32.DV_E_FORMATETC;
			}
			if (!tymedFound)
			{
				return Win32.DV_E_TYMED;
			}
			if (!dvAspectFound)
			{
				return Win32.DV_E_DVASPECT;
			}

			return 0;
		}
		/// <summary>
		/// Only DVASPECT_CONTENT with HGLOBAL is accepted. The whole block, sized by GlobalSize, is
		/// copied into a new byte-array entry, so the stored value is independent of the caller's
		/// memory.
		/// </summary>
		void IDataObject.SetData(ref FORMATETC formatIn, ref STGMEDIUM medium, bool release)
		{
			bool handled = false;
			if (formatIn.dwAspect == DVASPECT.DVASPECT_CONTENT &&
				formatIn.tymed == TYMED.TYMED_HGLOBAL &&
				medium.tymed == formatIn.tymed)
			{
				IntPtr globalMemoryBlock = Win32.GlobalLock(medium.unionmember);
				if (IntPtr.Zero != globalMemoryBlock)
				{
					try
					{
						int globalMemorySize = (int) Win32.GlobalSize(globalMemoryBlock).ToUInt32();
						byte[] bytes = new byte[globalMemorySize];
						Marshal.Copy(globalMemoryBlock, bytes, 0, globalMemorySize);
						SetData(formatIn.cfFormat, bytes);
						handled = true;
					}
					finally
					{
						Win32.GlobalUnlock(medium.unionmember);
					}
				}
				// A true release flag hands ownership of the medium to this object, so the handle
				// is freed here even when the lock failed.
				if (release)
				{
					Win32.GlobalFree(medium.unionmember);
				}
			}

			// In synchronous mode, the target writing Performed DropEffect marks the end of the
			// transfer. The end action runs once and the flag resets.
			if (!IsAsynchronous && PERFORMEDDROPEFFECT == formatIn.cfFormat && _inOperation)
			{
				_endAction?.Invoke(this);
				_inOperation = false;
			}

		    // Any other aspect or medium makes this method fail. The end-of-transfer check above
		    // has already run by this point.
		    if (!handled)
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Clipboard text formats are NUL-terminated, so one terminator is appended. UnicodeText is
		/// stored as UTF-16 and Text in the encoding returned for code page 0.
		/// </summary>
		public void SetText(string text)
		{
			string str = text + "\0";
		    SetData((short) DataFormats.GetFormat("UnicodeText").Id, Encoding.Unicode.GetBytes(str));
			SetData((short) DataFormats.GetFormat("Text").Id, Encoding.GetEncoding(0).GetBytes(str));
		}

		/// <summary>
		/// Builds the CF_HTML payload, whose header gives byte offsets into the whole buffer. Every
		/// offset is padded to eight digits, so the header formatted with zeros has the same byte
		/// length as the final one. Here that length is 97 bytes (13+20+18+24+22). StartHTML is
		/// therefore 97 and StartFragment is 97 plus the prefix size. For text "Hi", EndFragment is
		/// StartFragment+2. Sizes are UTF-8 byte counts, so "é" counts as two.
		/// </summary>
		public static byte[] BuildHtmlFragment(string text)
		{
			var encoding = Encoding.UTF8;
			string initialDesc = "Version:0.9\r\nStartHTML:{0:00000000}" +
				"\r\nEndHTML:{1:00000000}" +
				"\r\nStartFragment:{2:00000000}" +
				"\r\nEndFragment:{3:00000000}" +
				"\r\n";
			string htmlStart = "<html>\r\n<head>\r\n" +
				"<meta http-equiv=\"Content-Type\"" +
				" content=\"text/html; charset=" + encoding.WebName + "\">\r\n" +
				"<title>HTML clipboard</title>\r\n</head>\r\n<body>\r\n" +
				"<!--StartFragment-->";
			string htmlEnd = "<!--EndFragment-->\r\n</body>\r\n</html>\r\n";

			// Calculate sizes
			string initialRange = string.Format(initialDesc, 0, 0, 0, 0);
			int descSize = encoding.GetByteCount(initialRange);
			int isizeSize = encoding.GetByteCount(htmlStart);
			int tsizeSize = encoding.GetByteCount(text);
			int esizeSize = encoding.GetByteCount(htmlEnd);

			string format = initialDesc;
			return encoding.GetBytes(
				string.Format(format,
							  descSize,
							  descSize + tsizeSize + isizeSize + esizeSize,
							  descSize + isizeSize,
							  descSize + isizeSize + tsizeSize)
				+ htmlStart
				+ text + htmlEnd);
		}
		/// <summary>
		/// These nested delegates shadow System.Func inside the class. In the two-parameter form
		/// the return type comes first, so Func&lt;int, STGMEDIUM&gt; takes a STGMEDIUM and returns
		/// an int HRESULT.
		/// </summary>
		public delegate T Func<T>();
		public delegate T Func<T, T1>(T1 t);

		/// <summary>
		/// The entry is lazy: getData runs again on every fetch through GetData, GetDataHere or
		/// GetStream, so the producer may run several times. The entry always uses lindex -1 and
		/// HGLOBAL.
		/// </summary>
		public void SetData(short dataFormat, Func<byte[]> getData)
		{
			_dataObjects.Add(new DataObject
			{
				FORMATETC = new FORMATETC
				{
					cfFormat = dataFormat,
					ptd = IntPtr.Zero,
					dwAspect = DVASPECT.DVASPECT_CONTENT,
					lindex = -1,
					tymed = TYMED.TYMED_HGLOBAL
				},
				GetData = () =>
				{
					byte[] bytes = getData();

					UIntPtr memorySize = new UIntPtr((uint) bytes.Length);
					// The handle's ownership goes to whoever receives the tuple; this delegate
					// keeps no reference to it.
					IntPtr hGlobal = Win32.GlobalAlloc(GHND, memorySize);
					IntPtr pointer = Win32.GlobalLock(hGlobal);
					Marshal.Copy(bytes, 0, pointer, bytes.Length);
					Win32.GlobalUnlock(hGlobal);
					return new Tuple<IntPtr, int, TYMED>(hGlobal, 0, TYMED.TYMED_HGLOBAL);
				},
				GetDataHere = (medium) =>
				{
					if (medium.tymed == TYMED.TYMED_HGLOBAL)
					{
						byte[] bytes = getData();
						var internalDataBytes = (IntPtr) bytes.Length;

						// The caller's handle is resized to exactly the payload length before
						// copying. A zero result from GlobalReAlloc becomes an
						// OutOfMemoryException.
						var global = Win32.GlobalReAlloc(medium.unionmember, internalDataBytes, GMEM_MOVEABLE | GMEM_DDESHARE);

						if (global == IntPtr.Zero)
						{
							throw new OutOfMemoryException();
						}

						IntPtr pointer = Win32.GlobalLock(global);
						Marshal.Copy(bytes, 0, pointer, bytes.Length);
						Win32.GlobalUnlock(global);
					}
					return E_FAIL;
				},
				GetStream = () =>
				{
					return new MemoryStream(getData());
				}
			});
		}

		/// <summary>
		/// The array is captured by reference, not copied, so later changes to it show up in every
		/// fetch. GetStream wraps the same array in a MemoryStream.
		/// </summary>
		public void SetData(short dataFormat, byte[] data)
		{
			_dataObjects.Add(new DataObject
			{
				FORMATETC = new FORMATETC
				{
					cfFormat = dataFormat,
					ptd = IntPtr.Zero,
					dwAspect = DVASPECT.DVASPECT_CONTENT,
					lindex = -1,
					tymed = TYMED.TYMED_HGLOBAL
				},
				GetData = () =>
				{
					UIntPtr memorySize = new UIntPtr((uint) data.Length);
					IntPtr hGlobal = Win32.GlobalAlloc(GHND, memorySize);
					IntPtr pointer = Win32.GlobalLock(hGlobal);
					Marshal.Copy(data, 0, pointer, data.Length);
					Win32.GlobalUnlock(hGlobal);
					return new Tuple<IntPtr, int, TYMED>(hGlobal, 0, TYMED.TYMED_HGLOBAL);
				},
				GetDataHere = (medium) =>
				{
					if (medium.tymed == TYMED.TYMED_HGLOBAL)
					{
						var internalDataBytes = (IntPtr) data.Length;
						IntPtr global = Win32.GlobalReAlloc(medium.unionmember, internalDataBytes, GMEM_MOVEABLE | GMEM_DDESHARE);

						if (global == IntPtr.Zero)
						{
							throw new OutOfMemoryException();
						}

						IntPtr pointer = Win32.GlobalLock(global);
						Marshal.Copy(data, 0, pointer, data.Length);
						Win32.GlobalUnlock(global);
					}
					return E_FAIL;
				},
				GetStream = () =>
				{
					return new MemoryStream(data);
				}
			});
		}

		/// <summary>
		/// Passing a zero handle makes the call allocate new memory. deleteOnRelease set to true
		/// frees that memory when the last stream reference is released.
		/// </summary>
		[DllImport("ole32.dll")]
		private static extern int CreateStreamOnHGlobal(IntPtr hGlobal, bool deleteOnRelease, out IStream ppstm);

		/// <summary>
		/// Registers one TYMED_ISTREAM entry whose lindex picks out a single item, typically a
		/// FileContents file index.
		/// </summary>
		public void SetData(short dataFormat, int index, Func<System.IO.Stream> getStream)
		{
			_dataObjects.Add(new DataObject
			{
				FORMATETC = new FORMATETC
				{
					cfFormat = dataFormat,
					ptd = IntPtr.Zero,
					dwAspect = DVASPECT.DVASPECT_CONTENT,
					lindex = index,
					tymed = TYMED.TYMED_ISTREAM
				},
				GetData = () =>
				{
					// Copies the whole source stream into a new memory-backed IStream through the
					// write-only wrapper.
					CreateStreamOnHGlobal(IntPtr.Zero, true, out IStream stream);

					using (IStreamWrapper streamWrapper = new IStreamWrapper(stream))
					using (System.IO.Stream dataStream = getStream())
					{
						StreamHelper.CopyStream(dataStream, streamWrapper, default(CancellationToken), null);
					}

					stream.Stat(out STATSTG stats, 1);
					// An origin of 0 is STREAM_SEEK_SET, so the reader starts at byte 0 rather
					// than at the end where the copy left the stream.
					stream.Seek(0, 0, IntPtr.Zero);

					// GetIUnknownForObject returns a counted IUnknown pointer, which is what goes
					// into the medium.
					return new Tuple<IntPtr, int, TYMED>(Marshal.GetIUnknownForObject(stream), 0, TYMED.TYMED_ISTREAM);
				},
				GetDataHere = (medium) =>
				{
					// Appends the source data at the caller's stream's current position, then
					// releases the runtime wrapper obtained for it.
					if (medium.tymed == TYMED.TYMED_ISTREAM)
					{
						IStream stream = (IStream) Marshal.GetObjectForIUnknown(medium.unionmember);
						using (IStreamWrapper streamWrapper = new IStreamWrapper(stream))
						using (System.IO.Stream dataStream = getStream())
						{
							StreamHelper.CopyStream(dataStream, streamWrapper, default(CancellationToken), null);
						}
						Marshal.ReleaseComObject(stream);
						return 0;
					}
					return E_FAIL;
				},
				GetStream = getStream
			});
		}

		/// <summary>
		/// The descriptor block goes first, followed by one FileContents entry per file whose
		/// lindex equals the file's array position. With three files the indexes are 0, 1 and 2,
		/// matching descriptor entries 0 to 2. Each entry binds that item's GetStream method, so
		/// streams open only when requested.
		/// </summary>
		public void SetData(IFileDescriptor[] fileDescriptors)
		{
			SetFiledescriptorUnicode(fileDescriptors);
			int i = 0;
			foreach (IFileDescriptor fileDescriptor in fileDescriptors)
			{
				SetData(FILECONTENTS, i, fileDescriptor.GetStream);
				++i;
			}
		}

		/// <summary>
		/// A read-only IStream over a .NET stream that supports Read, Seek, CopyTo and Stat. Write,
		/// SetSize, Commit, Revert and Clone throw.
		/// </summary>
		public class COMStream : IStream
		{
			private System.IO.Stream stream;

			public COMStream(System.IO.Stream stream)
			{
				if (!stream.CanSeek)
				{
					//If we don't have the length due to the output not knowning the destination size ahead of time.
					//Copy the remote stream into a memory one, the best we can :P This is needed to support
					//Content-Length streams
					this.stream = new System.IO.MemoryStream();
					// The source is read to its end here, so its full contents stay in memory for
					// the lifetime of this object.
					StreamHelper.CopyStream(stream, this.stream, default(CancellationToken), null);
					this.stream.Position = 0;
				}
				else
				{
					this.stream = stream;
				}
			}

			public void Clone(out IStream ppstm)
			{
				ppstm = null;
				throw new NotImplementedException();
			}

			/// <summary>
			/// Reports the byte count through pcbRead only when the caller passed a pointer.
			/// </summary>
			public void Read(byte[] pv, int cb, IntPtr pcbRead)
			{
				int numBytesRead = Read(pv, cb);
				if (pcbRead != IntPtr.Zero)
				{
					Marshal.WriteInt32(pcbRead, numBytesRead);
				}
			}

			/// <summary>
			/// Stream.Read may return fewer bytes than asked, so the loop continues until the
			/// request is filled or a read returns 0. A 10-byte request served as 6 and then 4
			/// returns 10.
			/// </summary>
			private int Read(byte[] pv, long length)
			{
				int total = 0;
				int read;
				do
				{
					read = this.stream.Read(pv, total, (int) (length - total));
					total += read;
				} while (total < length && read != 0);

				return total;
			}

			public void Write(byte[] pv, int cb, IntPtr pcbWritten)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// STREAM_SEEK_SET, CUR and END are 0, 1 and 2, the same values as SeekOrigin Begin,
			/// Current and End, which makes the direct cast valid.
			/// </summary>
			public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
			{
				long position = this.stream.Seek(dlibMove, (SeekOrigin) dwOrigin);
				if (plibNewPosition != IntPtr.Zero)
				{
					Marshal.WriteInt64(plibNewPosition, position);
				}
			}

			public void SetSize(long libNewSize)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// A cb of -1 means the whole stream: the target is sized to Length first. Data moves
			/// in 4 KB chunks starting at the current position, so 10000 bytes go as 4096, 4096 and
			/// 1808. The same total is reported as both bytes read and bytes written.
			/// </summary>
			public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
			{
				if (cb == -1)
				{
					//Get all the data
					cb = this.stream.Length;
					pstm.SetSize(cb);
				}
				const int chunk = 0x1000;
				byte[] buffer = new byte[chunk];
				int total = 0;
				int read;
				do
				{
					read = Read(buffer, Math.Min(cb - total, chunk));
					total += read;
					pstm.Write(buffer, read, IntPtr.Zero);
				} while (total < cb && read != 0);

				if (pcbRead != IntPtr.Zero)
				{
					Marshal.WriteInt64(pcbRead, total);
				}
				if (pcbWritten != IntPtr.Zero)
				{
					Marshal.WriteInt64(pcbWritten, total);
				}
			}

			public void Commit(int grfCommitFlags)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// Region locking is accepted and ignored; UnlockRegion does the same.
			/// </summary>
			public void LockRegion(long libOffset, long cb, int dwLockType)
			{
			}

			public void Revert()
			{
				throw new NotImplementedException();
			}

			public void UnlockRegion(long libOffset, long cb, int dwLockType)
			{
			}

			/// <summary>
			/// Only the type and the length are filled in; grfStatFlag is ignored and the name
			/// stays unset.
			/// </summary>
			public void Stat(out STATSTG pstatstg, int grfStatFlag)
			{
				pstatstg = new STATSTG();
				pstatstg.type = 2; //STGTY_STREAM
				pstatstg.cbSize = this.stream.Length;
				pstatstg.grfLocksSupported = 2; //LOCK_EXCLUSIVE
			}
		}

		/// <summary>
		/// A write-only adapter that lets StreamHelper.CopyStream target a COM IStream. Flush does
		/// nothing, and every read, seek or length member throws.
		/// </summary>
		private class IStreamWrapper : System.IO.Stream
		{
			private IStream _iStream;

			public IStreamWrapper(IStream iStream)
			{
				_iStream = iStream;
			}

			public override bool CanRead { get { return false; } }

			public override bool CanSeek { get { return false; } }

			public override bool CanWrite { get { return true; } }

			public override void Flush()
			{
			}

			public override long Length { get { throw new NotImplementedException(); } }

			public override long Position
			{
				get { throw new NotImplementedException(); }
				set { throw new NotImplementedException(); }
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				throw new NotImplementedException();
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				throw new NotImplementedException();
			}

			public override void SetLength(long value)
			{
				throw new NotImplementedException();
			}

			/// <summary>
			/// IStream.Write always reads from the start of the buffer, so a nonzero offset forces
			/// a copy first. Offset 4 with count 8 sends bytes 4 to 11.
			/// </summary>
			public override void Write(byte[] buffer, int offset, int count)
			{
				if (offset == 0)
				{
					_iStream.Write(buffer, count, IntPtr.Zero);
				}
				else
				{
					byte[] data = new byte[count];
					Buffer.BlockCopy(buffer, offset, data, 0, count);
					_iStream.Write(data, count, IntPtr.Zero);
				}
			}
		}

		/// <summary>
		/// Packs a FILEGROUPDESCRIPTOR header carrying the item count, followed by one
		/// FILEDESCRIPTORW per file, back to back into an array sized exactly for them. The result
		/// is stored as the FileGroupDescriptorW entry. Names pass through
		/// PathUtils.CreateValidFilename. FD_UNICODE is always set, while the time and size flags
		/// are set only when those values are available.
		/// </summary>
		private void SetFiledescriptorUnicode(IFileDescriptor[] fileDescriptors)
		{
			byte[] fileDescriptorsBytes = new byte[Marshal.SizeOf(typeof(FILEGROUPDESCRIPTOR)) + Marshal.SizeOf(typeof(FILEDESCRIPTORW)) * fileDescriptors.Length];
			int bytePos = 0;

			StructureBytes(fileDescriptorsBytes, new FILEGROUPDESCRIPTOR() { cItems = (uint) fileDescriptors.Length }, ref bytePos);

			foreach (IFileDescriptor item in fileDescriptors)
			{
				string fileName = PathUtils.CreateValidFilename(item.Name);

				FILEDESCRIPTORW filedescriptor = new FILEDESCRIPTORW() { cFileName = fileName };

				filedescriptor.dwFlags |= (uint) FD.FD_UNICODE;

				if (TryGetTimestampsUtc(item, out DateTime createTimeUtc, out DateTime changeTimeUtc))
				{
					filedescriptor.dwFlags |= (uint) (FD.FD_CREATETIME | FD.FD_WRITESTIME);
					filedescriptor.ftCreationTime = ToFileTime(createTimeUtc);
					filedescriptor.ftLastWriteTime = ToFileTime(changeTimeUtc);
				}

				if (item.Length.HasValue)
				{
					filedescriptor.dwFlags |= (uint) FD.FD_FILESIZE;
					// The 64-bit length is split into two 32-bit halves. 5000000000 (0x12A05F200)
					// gives a high part of 1 and a low part of 0x2A05F200.
					filedescriptor.nFileSizeLow = (uint) ((item.Length & 0xffffffffL) ?? 0);
					filedescriptor.nFileSizeHigh = (uint) ((item.Length >> 32) ?? 0);
				}

				StructureBytes(fileDescriptorsBytes, filedescriptor, ref bytePos);
			}

			SetData(FILEDESCRIPTORW, fileDescriptorsBytes);
		}

		/// <summary>
		/// Uses the same layout as the Unicode builder, but with FILEDESCRIPTORA entries, no
		/// FD_UNICODE flag, and the FileGroupDescriptor format.
		/// </summary>
		private void SetFiledescriptorAnsi(IFileDescriptor[] fileDescriptors)
		{
			byte[] fileDescriptorsBytes = new byte[Marshal.SizeOf(typeof(FILEGROUPDESCRIPTOR)) + Marshal.SizeOf(typeof(FILEDESCRIPTOR)) * fileDescriptors.Length];
			int bytePos = 0;

			StructureBytes(fileDescriptorsBytes, new FILEGROUPDESCRIPTOR() { cItems = (uint) fileDescriptors.Length }, ref bytePos);

			foreach (IFileDescriptor item in fileDescriptors)
			{
				string fileName = PathUtils.CreateValidFilename(item.Name);

				FILEDESCRIPTOR filedescriptor = new FILEDESCRIPTOR() { cFileName = fileName };

				if (TryGetTimestampsUtc(item, out DateTime createTimeUtc, out DateTime changeTimeUtc))
				{
					filedescriptor.dwFlags |= (uint) (FD.FD_CREATETIME | FD.FD_WRITESTIME);
					filedescriptor.ftCreationTime = ToFileTime(createTimeUtc);
					filedescriptor.ftLastWriteTime = ToFileTime(changeTimeUtc);
				}

				if (item.Length.HasValue)
				{
					filedescriptor.dwFlags |= (uint) FD.FD_FILESIZE;
					filedescriptor.nFileSizeLow = (uint) ((item.Length & 0xffffffffL) ?? 0);
					filedescriptor.nFileSizeHigh = (uint) ((item.Length >> 32) ?? 0);
				}

				StructureBytes(fileDescriptorsBytes, filedescriptor, ref bytePos);
			}

			SetData(FILEDESCRIPTOR, fileDescriptorsBytes);
		}

		/// <summary>
		/// Each set appends a new 4-byte DWORD entry, with null stored as 0. The getter reads the
		/// last matching entry, so it reflects the most recent set.
		/// </summary>
		public DragDropEffects? PasteSucceeded
		{
			get => GetDropEffect(PASTESUCCEEDED);
			set => SetData(PASTESUCCEEDED, BitConverter.GetBytes((uint?) value ?? 0U));
		}

		public DragDropEffects? PerformedDropEffect
		{
			get => GetDropEffect(PERFORMEDDROPEFFECT);
			set => SetData(PERFORMEDDROPEFFECT, BitConverter.GetBytes((uint?) value ?? 0U));
		}

		public DragDropEffects? PreferredDropEffect
		{
			get => GetDropEffect(PREFERREDDROPEFFECT);
			set => SetData(PREFERREDDROPEFFECT, BitConverter.GetBytes((uint?) value ?? 0U));
		}

		/// <summary>
		/// Returns false when neither time is given. When both are given, each is normalized and
		/// both must fall on or after the FILETIME epoch. When only one is given, it is used for
		/// both creation and last write.
		/// </summary>
		private static bool TryGetTimestampsUtc(IFileDescriptor fileDescriptor, out DateTime createTimeUtc, out DateTime changeTimeUtc)
		{
			if (!fileDescriptor.CreateTimeUtc.HasValue && !fileDescriptor.ChangeTimeUtc.HasValue)
			{
				createTimeUtc = default;
				changeTimeUtc = default;
				return false;
			}

			if (fileDescriptor.CreateTimeUtc.HasValue && fileDescriptor.ChangeTimeUtc.HasValue)
			{
				createTimeUtc = NormalizeToUtc(fileDescriptor.CreateTimeUtc.Value);
				changeTimeUtc = NormalizeToUtc(fileDescriptor.ChangeTimeUtc.Value);
				return IsValidFileTimeUtc(createTimeUtc) && IsValidFileTimeUtc(changeTimeUtc);
			}

			DateTime? timestamp = fileDescriptor.CreateTimeUtc ?? fileDescriptor.ChangeTimeUtc;
			createTimeUtc = NormalizeToUtc(timestamp!.Value);
			changeTimeUtc = createTimeUtc;
			return IsValidFileTimeUtc(createTimeUtc);
		}

		/// <summary>
		/// FILETIME counts 100-nanosecond ticks from its epoch. The count is split into two 32-bit
		/// halves, and the int casts keep the bit patterns.
		/// </summary>
		private static System.Runtime.InteropServices.ComTypes.FILETIME ToFileTime(DateTime utcDateTime)
		{
			DateTime normalized = NormalizeToUtc(utcDateTime);
			long fileTimeUtc = normalized.ToFileTimeUtc();
			return new System.Runtime.InteropServices.ComTypes.FILETIME
			{
				dwLowDateTime = (int) (fileTimeUtc & 0xffffffffL),
				dwHighDateTime = (int) (fileTimeUtc >> 32)
			};
		}

		/// <summary>
		/// Unspecified values are relabeled as UTC without shifting the clock value; only Local
		/// values are converted.
		/// </summary>
		private static DateTime NormalizeToUtc(DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Utc)
			{
				return dateTime;
			}

			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
			}

			return dateTime.ToUniversalTime();
		}

		/// <summary>
		/// ToFileTimeUtc throws ArgumentOutOfRangeException for times before
		/// DateTime.FromFileTimeUtc(0), so this check keeps ToFileTime from throwing.
		/// </summary>
		private static bool IsValidFileTimeUtc(DateTime utcDateTime)
		{
			return NormalizeToUtc(utcDateTime) >= DateTime.FromFileTimeUtc(0);
		}

		/// <summary>
		/// Builds the HGLOBAL for the last CONTENT/HGLOBAL entry of the format and decodes it only
		/// when the block is exactly 4 bytes. Any other size, a lock failure or a missing entry
		/// yields null.
		/// </summary>
		private DragDropEffects? GetDropEffect(short format)
		{
			DataObject? dataObject = null;
			foreach (DataObject currentData in _dataObjects)
			{
				if (format == currentData.FORMATETC.cfFormat &&
					DVASPECT.DVASPECT_CONTENT == currentData.FORMATETC.dwAspect &&
					TYMED.TYMED_HGLOBAL == currentData.FORMATETC.tymed)
				{
					dataObject = currentData;
				}
			}


			if (dataObject != null)
			{
				(IntPtr Data, int Result, TYMED Tymed) = dataObject.GetData();

				if (Win32.SUCCEEDED(Result))
				{
					IntPtr global = Win32.GlobalLock(Data);
					if (IntPtr.Zero != global)
					{
						try
						{
							int size = (int) Win32.GlobalSize(global).ToUInt32();
							if (4 == size)
							{
								byte[] bytes = new byte[size];
								Marshal.Copy(global, bytes, 0, size);
								return (DragDropEffects) BitConverter.ToUInt32(bytes, 0);
							}
						}
						finally
						{
							Win32.GlobalUnlock(Data);
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Any nonzero argument turns asynchronous mode on. GetAsyncMode reports -1 for true.
		/// </summary>
		void WinApi.IAsyncOperation.SetAsyncMode(int fDoOpAsync)
		{
			IsAsynchronous = fDoOpAsync != 0;
		}
		void WinApi.IAsyncOperation.GetAsyncMode(out int pfIsOpAsync)
		{
			pfIsOpAsync = IsAsynchronous ? -1 : 0;
		}
		/// <summary>
		/// Runs the start action whatever the mode is, then EndOperation ignores hResult and
		/// dwEffects before running the end action.
		/// </summary>
		void WinApi.IAsyncOperation.StartOperation(IBindCtx pbcReserved)
		{
			_inOperation = true;
			_startAction?.Invoke(this);
		}
		void WinApi.IAsyncOperation.InOperation(out int pfInAsyncOp)
		{
			pfInAsyncOp = _inOperation ? -1 : 0;
		}
		void WinApi.IAsyncOperation.EndOperation(int hResult, IBindCtx pbcReserved, uint dwEffects)
		{
			_endAction?.Invoke(this);
			_inOperation = false;
		}

		/// <summary>
		/// Uses the type's full name as the key, the same key SetData(object) and SetData(Type,
		/// object) store under.
		/// </summary>
		public object GetData(Type format)
		{
			string key = format?.FullName;

			if (key == null)
			{
				return null;
			}

			return ((System.Windows.Forms.IDataObject) this).GetData(key);
		}

		public object GetData(string format)
		{
			return ((System.Windows.Forms.IDataObject) this).GetData(format, true);
		}

		/// <summary>
		/// The managed dictionary is checked first. Otherwise the first native CONTENT/HGLOBAL
		/// entry with the registered id is returned as a MemoryStream over a copy of its bytes.
		/// autoConvert is ignored, and null is returned on a miss or failure.
		/// </summary>
		public object GetData(string format, bool autoConvert)
		{
			if (_managedDataObjects.TryGetValue(format, out object cachedObject))
			{
				return cachedObject;
			}

			short formatId = (short) DataFormats.GetFormat(format).Id;

			foreach (DataObject currentData in _dataObjects)
			{
				if (currentData.FORMATETC.cfFormat == formatId &&
					DVASPECT.DVASPECT_CONTENT == currentData.FORMATETC.dwAspect &&
					TYMED.TYMED_HGLOBAL == currentData.FORMATETC.tymed)
				{
					(IntPtr Data, int Result, TYMED Tymed) = currentData.GetData();

					if (Win32.SUCCEEDED(Result))
					{
						IntPtr global = Win32.GlobalLock(Data);
						if (IntPtr.Zero != global)
						{
							try
							{
								int size = (int) Win32.GlobalSize(global).ToUInt32();
								byte[] bytes = new byte[size];
								Marshal.Copy(global, bytes, 0, size);
								return new MemoryStream(bytes);
							}
							finally
							{
								Win32.GlobalUnlock(Data);
							}
						}
					}

					return null;
				}
			}

			return null;
		}

		public bool GetDataPresent(Type format)
		{
			string key = format.FullName;

			return key != null && ((System.Windows.Forms.IDataObject) this).GetDataPresent(key);
		}

		public bool GetDataPresent(string format)
		{
			return ((System.Windows.Forms.IDataObject) this).GetDataPresent(format, true);
		}

		/// <summary>
		/// Any native entry with the id counts as present, whatever its aspect, tymed or lindex.
		/// </summary>
		public bool GetDataPresent(string format, bool autoConvert)
		{
			if (_managedDataObjects.ContainsKey(format))
			{
				return true;
			}

			short formatId = (short) DataFormats.GetFormat(format).Id;

			foreach (var currentData in _dataObjects)
			{
				if (currentData.FORMATETC.cfFormat == formatId)
				{
					return true;
				}
			}

			return false;
		}

		public string[] GetFormats()
		{
			return ((System.Windows.Forms.IDataObject) this).GetFormats(true);
		}

		/// <summary>
		/// Managed keys come first, then the native format names in list order. Repeated formats
		/// such as FileContents appear once per entry, and autoConvert is ignored.
		/// </summary>
		public string[] GetFormats(bool autoConvert)
		{
			List<string> formats = new List<string>(_dataObjects.Count);

			foreach (var key in _managedDataObjects.Keys)
			{
				formats.Add(key);
			}

			foreach (DataObject currentData in _dataObjects)
			{
				formats.Add(DataFormats.GetFormat(currentData.FORMATETC.cfFormat).Name);
			}

			return formats.ToArray();
		}

		/// <summary>
		/// Keys on the runtime type's full name. Null data is ignored, and as with the other
		/// managed setters, a repeated key throws.
		/// </summary>
		public void SetData(object data)
		{
			if (data != null)
			{
				string key = data.GetType().FullName;
				if (key != null)
				{
					_managedDataObjects.Add(key, data);
				}
			}
		}

		public void SetData(Type format, object data)
		{
			if (data != null)
			{
				string key = format.FullName;
				if (key != null)
				{
					_managedDataObjects.Add(key, data);
				}
			}
		}

		public void SetData(string format, object data)
		{
			if (data != null)
			{
				_managedDataObjects.Add(format, data);
			}
		}

		public void SetData(string format, bool autoConvert, object data)
		{
			if (data != null)
			{
				_managedDataObjects.Add(format, data);
			}
		}


		/// <summary>
		/// Marshals the struct into a temporary unmanaged block and copies its bytes into the array
		/// at bytePos, then advances bytePos. The array must have been sized with the same
		/// Marshal.SizeOf values, or the copy overruns it.
		/// </summary>
		private static void StructureBytes(byte[] bytes, object source, ref int bytePos)
		{
			int structureBytes = Marshal.SizeOf(source.GetType());
			IntPtr allocPointer = Marshal.AllocHGlobal(structureBytes);

			try
			{
				Marshal.StructureToPtr(source, allocPointer, false);
				Marshal.Copy(allocPointer, bytes, bytePos, structureBytes);
				bytePos += structureBytes;
			}
			finally
			{
				Marshal.FreeHGlobal(allocPointer);
			}
		}
		/// <summary>
		/// After the WinForms drag loop returns or throws, a synchronous transfer that is still
		/// open gets its end action here. This covers targets that never wrote Performed
		/// DropEffect.
		/// </summary>
		public static DragDropEffects DoDragDrop(Control control, IDataObject dataObject, DragDropEffects allowedEffects)
		{
			try
			{
				return control.DoDragDrop(dataObject, allowedEffects);
			}
			finally
			{
				BaseDataObject? baseDataObject = dataObject as BaseDataObject;
				if (baseDataObject != null && !baseDataObject.IsAsynchronous && baseDataObject._inOperation)
				{
					baseDataObject._endAction?.Invoke(baseDataObject);
					baseDataObject._inOperation = false;
				}
			}
		}

		/// <summary>
		/// Reads the OLE clipboard directly and wraps the object when it implements
		/// IComVisibleDataObject. Otherwise, or on any exception, it falls back to
		/// Clipboard.GetDataObject.
		/// </summary>
		public static System.Windows.Forms.IDataObject GetClipboardDataObject()
		{
			try
			{
				Win32.OleGetClipboard(out IDataObject ido);
				IComVisibleDataObject? icvdo = (object) ido as IComVisibleDataObject;
				if (icvdo != null)
				{
					return new ComVisibleDataObjectWrapper(icvdo);
				}
				return Clipboard.GetDataObject();
			}
			catch
			{
				return Clipboard.GetDataObject();
			}
		}

		/// <summary>
		/// On macOS with a dark theme the image is tinted white before being stored under the
		/// managed key DragAndDropImage.
		/// </summary>
		protected void SetDragAndDropImage(Image image)
		{
			Image coloredImage = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && ThemeManager.Instance.GetActiveTheme().IsDarkTheme
				? CommonPaintUtils.MakeTintedImage(image, Color.White) : image;
			SetData("DragAndDropImage", coloredImage);
		}
	}
}
