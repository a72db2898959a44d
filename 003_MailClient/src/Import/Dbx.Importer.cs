using System.Text;
using MailClient.Storage.Application;

namespace MailClient.Import;

public partial class Dbx
{
	/// <summary>
	/// Reads an Outlook Express store: Folders.dbx names the folders (their tree and the .dbx file
	/// of each), every folder's .dbx file holds its messages. A .dbx file has a fixed header, a
	/// tree of index nodes whose entries point to info records (indexed values of a folder or a
	/// message), and for each message a chain of data blocks with the raw RFC 822 text.
	/// </summary>
	public class Importer : MailClient.Import.Importer, IImporterWithFolders
	{
		private const int HeaderSize = 0x24BC;
		private const int TreeCountOffset = 0xC4;
		private const int TreeRootOffset = 0xE4;

		/// <summary>Top-level folders that go to the target's folders for those parts, by their file.</summary>
		private static readonly Dictionary<string, SpecialFolderType> SpecialFolders = new Dictionary<string, SpecialFolderType>(StringComparer.OrdinalIgnoreCase)
		{
			["Inbox.dbx"] = SpecialFolderType.Inbox,
			["Sent Items.dbx"] = SpecialFolderType.Sent,
			["Drafts.dbx"] = SpecialFolderType.Drafts,
			["Deleted Items.dbx"] = SpecialFolderType.Trash,
		};

		private readonly string storeFolder;
		private readonly DbxFolder root;

		/// <param name="folderPath">The store's folder; null for the store found at the usual place.</param>
		/// <exception cref="FileNotFoundException">The folder has no Folders.dbx.</exception>
		/// <exception cref="InvalidDataException">Folders.dbx is not an Outlook Express folder list.</exception>
		public Importer(string? folderPath)
		{
			storeFolder = ResolveStoreFolder(folderPath);
			root = new DbxFolder("Outlook Express", null, Array.Empty<string>());
			ReadFolderTree();
		}

		/// <summary>
		/// The folder of the current user's Outlook Express store (under Identities\{id}\Microsoft\Outlook Express
		/// of the local application data), or null when there is none.
		/// </summary>
		public static string? GetRootFileName()
		{
			string localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			if (string.IsNullOrEmpty(localData))
				return null;

			string identities = Path.Combine(localData, "Identities");
			if (!Directory.Exists(identities))
				return null;

			foreach (string identity in Directory.GetDirectories(identities))
			{
				string store = Path.Combine(identity, "Microsoft", "Outlook Express");
				if (File.Exists(Path.Combine(store, FoldersFileName)))
					return store;
			}
			return null;
		}

		/// <summary>Opens the folder list of the store to see that it can be read.</summary>
		/// <exception cref="FileNotFoundException">There is no store, or it has no Folders.dbx.</exception>
		/// <exception cref="InvalidDataException">Folders.dbx is not an Outlook Express folder list.</exception>
		public static void TryOpenRootFoldersFile(string? folderPath)
		{
			string file = Path.Combine(ResolveStoreFolder(folderPath), FoldersFileName);
			using var stream = OpenRead(file);
			ReadHeader(stream, FolderFileType);
		}

		public IImportFolder? GetFolders() => root;

		public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
		{
			var folders = Flatten(root).Where(f => f.Import && f.FileName != null).ToList();
			for (int i = 0; i < folders.Count; i++)
			{
				cancellationToken.ThrowIfCancellationRequested();
				var folder = folders[i];
				string file = Path.Combine(storeFolder, folder.FileName!);
				if (!File.Exists(file))
					continue;

				progress.SetStatus(string.Join("/", folder.SourcePath));
				var queue = folder.SourcePath.Length == 1 && SpecialFolders.TryGetValue(folder.FileName!, out var special)
					? target.GetImportQueue(special)
					: target.GetImportQueue(FolderType.Mail, folder.SourcePath);
				if (queue == null)
					continue;

				using var stream = OpenRead(file);
				ReadHeader(stream, MessageFileType);
				var records = ReadTree(stream).ToList();
				for (int m = 0; m < records.Count; m++)
				{
					cancellationToken.ThrowIfCancellationRequested();
					var values = ReadInfo(stream, records[m]);
					if (values.TryGetValue(0x04, out var pointer) && pointer.Number > 0)
					{
						byte[] message = ReadMessage(stream, pointer.Number);
						if (message.Length > 0)
							queue.AddMail(message, null, true, false);
					}
					progress.Report(i * 1000 + (records.Count == 0 ? 1000 : (m + 1) * 1000 / records.Count), folders.Count * 1000);
				}
			}
		}

		private static string ResolveStoreFolder(string? folderPath)
		{
			string? folder = string.IsNullOrEmpty(folderPath) ? GetRootFileName() : folderPath;
			if (folder != null && File.Exists(folder) && string.Equals(Path.GetFileName(folder), FoldersFileName, StringComparison.OrdinalIgnoreCase))
				folder = Path.GetDirectoryName(folder);
			if (folder == null || !File.Exists(Path.Combine(folder, FoldersFileName)))
				throw new FileNotFoundException(Resources.Dbx.CannotFindOutlookExpress, Path.Combine(folder ?? string.Empty, FoldersFileName));
			return folder;
		}

		private static FileStream OpenRead(string file) => new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

		private static void ReadHeader(Stream stream, uint fileType)
		{
			if (stream.Length < HeaderSize)
				throw new InvalidDataException(Resources.Dbx.CannotOpenOutlookExpress);
			stream.Position = 0;
			if (ReadUInt32(stream) != Signature || ReadUInt32(stream) != fileType)
				throw new InvalidDataException(Resources.Dbx.CannotOpenOutlookExpress);
		}

		/// <summary>Builds the folder tree from the records of Folders.dbx: id (0), parent id (1), name (2) and file (3).</summary>
		private void ReadFolderTree()
		{
			var entries = new List<(long Id, long Parent, string Name, string? File)>();
			using (var stream = OpenRead(Path.Combine(storeFolder, FoldersFileName)))
			{
				ReadHeader(stream, FolderFileType);
				foreach (long record in ReadTree(stream))
				{
					var values = ReadInfo(stream, record);
					if (!values.TryGetValue(0x00, out var id))
						continue;
					string name = values.TryGetValue(0x02, out var n) ? n.Text ?? string.Empty : string.Empty;
					string? file = values.TryGetValue(0x03, out var f) && !string.IsNullOrEmpty(f.Text) ? f.Text : null;
					long parent = values.TryGetValue(0x01, out var p) ? p.Number : -1;
					entries.Add((id.Number, parent, name, file));
				}
			}

			var byId = new Dictionary<long, (long Parent, string Name, string? File)>();
			foreach (var entry in entries)
				byId[entry.Id] = (entry.Parent, entry.Name, entry.File);

			// Folders without a file of their own (the store root, news servers) hold only folders;
			// their names are left out of the paths of the folders below them when they are roots.
			void AddChildren(DbxFolder parent, long parentId, string[] path, HashSet<long> seen)
			{
				foreach (var entry in entries.Where(e => e.Parent == parentId && e.Id != parentId).OrderBy(e => e.Name, StringComparer.CurrentCultureIgnoreCase))
				{
					if (!seen.Add(entry.Id))
						continue;
					bool container = entry.File == null && (parentId == -1 || !byId.ContainsKey(parentId));
					string[] childPath = container ? path : path.Concat(new[] { entry.Name }).ToArray();
					if (container)
					{
						AddChildren(parent, entry.Id, childPath, seen);
						continue;
					}
					var folder = new DbxFolder(entry.Name, entry.File, childPath);
					parent.Subfolders.Add(folder);
					AddChildren(folder, entry.Id, childPath, seen);
				}
			}

			var seenIds = new HashSet<long>();
			foreach (var top in entries.Where(e => !byId.ContainsKey(e.Parent) || e.Parent == e.Id).Select(e => e.Parent).Distinct().ToList())
				AddChildren(root, top, Array.Empty<string>(), seenIds);
		}

		/// <summary>The info records the index tree of the file points to, in tree order.</summary>
		private static IEnumerable<long> ReadTree(Stream stream)
		{
			stream.Position = TreeCountOffset;
			long count = ReadUInt32(stream);
			stream.Position = TreeRootOffset;
			long rootNode = ReadUInt32(stream);
			var result = new List<long>();
			if (rootNode != 0 && count > 0)
				ReadNode(stream, rootNode, result, new HashSet<long>(), count);
			return result;
		}

		private static void ReadNode(Stream stream, long node, List<long> result, HashSet<long> visited, long limit)
		{
			if (node <= 0 || node + 0x18 > stream.Length || !visited.Add(node) || result.Count >= limit)
				return;

			stream.Position = node;
			if (ReadUInt32(stream) != node)
				return;
			stream.Position = node + 0x08;
			long child = ReadUInt32(stream);
			stream.Position = node + 0x11;
			int entries = stream.ReadByte();

			ReadNode(stream, child, result, visited, limit);
			for (int i = 0; i < entries && result.Count < limit; i++)
			{
				long entry = node + 0x18 + i * 12;
				if (entry + 12 > stream.Length)
					return;
				stream.Position = entry;
				long value = ReadUInt32(stream);
				long entryChild = ReadUInt32(stream);
				if (value != 0)
					result.Add(value);
				ReadNode(stream, entryChild, result, visited, limit);
			}
		}

		/// <summary>
		/// The indexed values of an info record: each index is a number kept in the record itself
		/// (high bit of its id set) or the place of its value in the record's data area, where it
		/// is read as a number and, for text values, as a zero-ended ANSI string.
		/// </summary>
		private static Dictionary<int, (long Number, string? Text)> ReadInfo(Stream stream, long record)
		{
			var values = new Dictionary<int, (long, string?)>();
			if (record <= 0 || record + 12 > stream.Length)
				return values;

			stream.Position = record;
			if (ReadUInt32(stream) != record)
				return values;
			long bodyLength = ReadUInt32(stream);
			stream.Position = record + 0x0A;
			int count = stream.ReadByte();
			if (count <= 0)
				return values;

			long dataStart = record + 12 + count * 4;
			long dataEnd = Math.Min(stream.Length, record + 12 + bodyLength);
			var indexes = new List<(int Id, bool Direct, int Value)>();
			stream.Position = record + 12;
			for (int i = 0; i < count; i++)
			{
				var raw = new byte[4];
				if (stream.Read(raw, 0, 4) != 4)
					return values;
				indexes.Add((raw[0] & 0x7F, (raw[0] & 0x80) != 0, raw[1] | (raw[2] << 8) | (raw[3] << 16)));
			}

			foreach (var index in indexes)
			{
				if (index.Direct)
				{
					values[index.Id] = (index.Value, null);
					continue;
				}
				long position = dataStart + index.Value;
				if (position >= dataEnd)
					continue;
				stream.Position = position;
				long number = position + 4 <= stream.Length ? ReadUInt32(stream) : 0;
				stream.Position = position;
				var text = new List<byte>();
				int b;
				while (stream.Position < dataEnd && (b = stream.ReadByte()) > 0)
					text.Add((byte)b);
				values[index.Id] = (number, AnsiEncoding.GetString(text.ToArray()));
			}
			return values;
		}

		/// <summary>The raw text of a message: the data of its chain of blocks (self, size, used length, next, then the data).</summary>
		private static byte[] ReadMessage(Stream stream, long block)
		{
			var message = new MemoryStream();
			var visited = new HashSet<long>();
			while (block > 0 && block + 0x10 <= stream.Length && visited.Add(block))
			{
				stream.Position = block;
				if (ReadUInt32(stream) != block)
					break;
				long size = ReadUInt32(stream);
				var lengthBytes = new byte[4];
				stream.Read(lengthBytes, 0, 4);
				int length = lengthBytes[0] | (lengthBytes[1] << 8);
				long next = ReadUInt32(stream);
				if (length > size || block + 0x10 + length > stream.Length)
					break;
				var data = new byte[length];
				int read = stream.Read(data, 0, length);
				message.Write(data, 0, read);
				block = next;
			}
			return message.ToArray();
		}

		private static uint ReadUInt32(Stream stream)
		{
			var buffer = new byte[4];
			if (stream.Read(buffer, 0, 4) != 4)
				return 0;
			return (uint)(buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24));
		}

		private static Encoding AnsiEncoding
		{
			get
			{
				try
				{
					return Encoding.GetEncoding(1252);
				}
				catch (ArgumentException)
				{
					return Encoding.GetEncoding("iso-8859-1");
				}
				catch (NotSupportedException)
				{
					return Encoding.GetEncoding("iso-8859-1");
				}
			}
		}

		private static IEnumerable<DbxFolder> Flatten(DbxFolder folder)
		{
			foreach (var sub in folder.Subfolders)
			{
				yield return sub;
				foreach (var nested in Flatten(sub))
					yield return nested;
			}
		}

		/// <summary>A folder of the store: its name, its .dbx file (null for one that holds only folders) and its path.</summary>
		private sealed class DbxFolder : IImportFolder
		{
			public DbxFolder(string displayName, string? fileName, string[] sourcePath)
			{
				DisplayName = displayName;
				FileName = fileName;
				SourcePath = sourcePath;
			}

			public string DisplayName { get; }

			public string? FileName { get; }

			public string[] SourcePath { get; }

			public List<DbxFolder> Subfolders { get; } = new List<DbxFolder>();

			public FolderType FolderType => FolderType.Mail;

			public bool Import { get; set; } = true;

			public IEnumerable<IImportFolder> GetSubfolders() => Subfolders;
		}
	}
}
