/*
 * Builds a tree of mbox files beneath a directory and imports the selected ones. The root has no
 * file. Each level lists files that begin with "From " and pairs them with a "name.sbd" directory
 * of children; .sbd directories without a file become folders with no file. Import flattens the
 * tree, picks a special-part or path-named queue per folder, splits each file at separator lines,
 * and reports progress in bytes over all selected files.
 */
using MailClient.Storage.Application;

namespace MailClient.Import.Mbox;

/// <summary>
/// Imports the mail folders of a directory in the mbox layout of Thunderbird and its relatives: a
/// folder is a file of messages (each begins with a "From " line), its subfolders are in the
/// directory "name.sbd" beside it; index files (.msf) and other files are left out. Inbox, Sent,
/// Drafts, Trash and Junk go to the target's folders for those parts.
/// </summary>
public class MboxImporter : Importer, IImporterWithFolders
{
	/// <summary>
	/// Only one-element source paths are looked up, so a nested folder with one of these names
	/// stays ordinary.
	/// </summary>
	private static readonly Dictionary<string, SpecialFolderType> SpecialFolders = new Dictionary<string, SpecialFolderType>(StringComparer.OrdinalIgnoreCase)
	{
		["Inbox"] = SpecialFolderType.Inbox,
		["Sent"] = SpecialFolderType.Sent,
		["Drafts"] = SpecialFolderType.Drafts,
		["Trash"] = SpecialFolderType.Trash,
		["Junk"] = SpecialFolderType.Junk,
		["Templates"] = SpecialFolderType.Templates,
		["Archives"] = SpecialFolderType.Archive,
	};

	/// <summary>
	/// Files with these extensions are skipped without being opened.
	/// </summary>
	private static readonly string[] SkippedExtensions = { ".msf", ".dat", ".json", ".sqlite", ".html", ".htm", ".js", ".mab" };

	private readonly string directory;
	private readonly string displayName;
	private MboxFolder? root;

	public MboxImporter(string directory, string displayName)
	{
		this.directory = directory;
		this.displayName = displayName;
	}

	public IImportFolder? GetFolders()
	{
		// The import directory serves as the root's subfolder directory, so its mbox files become
		// first-level folders.
		if (root == null && Directory.Exists(directory))
			root = new MboxFolder(displayName, null, directory, Array.Empty<string>());
		return root;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		var folders = Flatten(GetFolders()).Where(f => f.Import && f.FilePath != null).ToList();
		// Total is the combined byte size of the selected files, so progress is weighted by file
		// size.
		long total = folders.Sum(f => new FileInfo(f.FilePath!).Length);
		long done = 0;
		foreach (var folder in folders)
		{
			cancellationToken.ThrowIfCancellationRequested();
			progress.SetStatus(string.Join("/", folder.SourcePath));
			var queue = folder.SourcePath.Length == 1 && SpecialFolders.TryGetValue(folder.SourcePath[0], out var special)
				? target.GetImportQueue(special)
				: target.GetImportQueue(FolderType.Mail, folder.SourcePath);
			if (queue == null)
				continue;
			// start holds the bytes of earlier files, and the position within this file is added:
			// after a 2000-byte file, position 300 reports 2300.
			long start = done;
			foreach (var (message, position) in ReadMessages(folder.FilePath!))
			{
				cancellationToken.ThrowIfCancellationRequested();
				queue.AddMail(message, null, true, false);
				progress.SetProgress(start + position, total);
			}
			// Jumps to the file's full length after its last message, so the files keep adding up
			// exactly.
			done = start + new FileInfo(folder.FilePath!).Length;
			progress.SetProgress(done, total);
		}
	}

	private static IEnumerable<MboxFolder> Flatten(IImportFolder? folder)
	{
		if (folder is not MboxFolder mbox)
			yield break;
		yield return mbox;
		foreach (var sub in mbox.GetSubfolders())
		{
			foreach (var nested in Flatten(sub))
				yield return nested;
		}
	}

	/// <summary>The messages of an mbox file (the "From " separator lines dropped, quoted "&gt;From " lines restored), with where each ends.</summary>
	internal static IEnumerable<(byte[] message, long position)> ReadMessages(string path)
	{
		// FileShare.ReadWrite lets the file open while another program still has it open for
		// writing.
		using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		var current = new MemoryStream();
		bool inMessage = false;
		foreach (var line in ReadLines(stream))
		{
			bool separator = line.Length >= 5 && line[0] == (byte)'F' && line[1] == (byte)'r' && line[2] == (byte)'o' && line[3] == (byte)'m' && line[4] == (byte)' ';
			if (separator)
			{
				// A separator closes the message in progress. The position given is the stream's
				// read position, which can run up to one 64 KB buffer past the separator because
				// lines come from buffered reads.
				if (inMessage && current.Length > 0)
					yield return (current.ToArray(), stream.Position);
				current = new MemoryStream();
				inMessage = true;
				continue;
			}
			// Bytes before the first separator are discarded.
			if (!inMessage)
				continue;
			int offset = 0;
			// When a run of '>' is followed by "From ", one '>' is dropped: ">>From x" becomes
			// ">From x".
			if (line.Length > 5 && line[0] == (byte)'>')
			{
				int i = 0;
				while (i < line.Length && line[i] == (byte)'>')
					i++;
				if (line.Length - i >= 5 && line[i] == (byte)'F' && line[i + 1] == (byte)'r' && line[i + 2] == (byte)'o' && line[i + 3] == (byte)'m' && line[i + 4] == (byte)' ')
					offset = 1;
			}
			current.Write(line, offset, line.Length - offset);
		}
		// The last message has no closing separator, so it is emitted here with the file length as
		// its position.
		if (inMessage && current.Length > 0)
			yield return (current.ToArray(), stream.Length);
	}

	/// <summary>The lines of the stream, each with its line end.</summary>
	private static IEnumerable<byte[]> ReadLines(Stream stream)
	{
		// Splits on '\n' only, so CRLF lines keep their '\r'. A line that crosses a buffer
		// boundary builds up in the MemoryStream across reads.
		var line = new MemoryStream();
		var buffer = new byte[65536];
		int read;
		while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
		{
			int start = 0;
			for (int i = 0; i < read; i++)
			{
				if (buffer[i] != (byte)'\n')
					continue;
				line.Write(buffer, start, i - start + 1);
				yield return line.ToArray();
				line.SetLength(0);
				start = i + 1;
			}
			line.Write(buffer, start, read - start);
		}
		// A final line without '\n' is still returned.
		if (line.Length > 0)
			yield return line.ToArray();
	}

	/// <summary>A folder of the mbox layout: its file (null for the root) and the directory of its subfolders.</summary>
	private sealed class MboxFolder : IImportFolder
	{
		private readonly string? subfolderDirectory;
		private List<MboxFolder>? subfolders;

		public MboxFolder(string displayName, string? filePath, string? subfolderDirectory, string[] sourcePath)
		{
			DisplayName = displayName;
			FilePath = filePath;
			this.subfolderDirectory = subfolderDirectory;
			SourcePath = sourcePath;
		}

		public string DisplayName { get; }

		public string? FilePath { get; }

		public string[] SourcePath { get; }

		public FolderType FolderType => FolderType.Mail;

		public bool Import { get; set; } = true;

		public IEnumerable<IImportFolder> GetSubfolders()
		{
			if (subfolders != null)
				return subfolders;
			subfolders = new List<MboxFolder>();
			if (subfolderDirectory == null || !Directory.Exists(subfolderDirectory))
				return subfolders;
			// Candidate files come in case-insensitive name order.
			foreach (string file in Directory.GetFiles(subfolderDirectory).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			{
				string name = Path.GetFileName(file);
				if (name.StartsWith(".", StringComparison.Ordinal) || SkippedExtensions.Contains(Path.GetExtension(name), StringComparer.OrdinalIgnoreCase) || !LooksLikeMbox(file))
					continue;
				string sbd = file + ".sbd";
				subfolders.Add(new MboxFolder(name, file, Directory.Exists(sbd) ? sbd : null, SourcePath.Concat(new[] { name }).ToArray()));
			}
			// A subfolder directory without a file of its own is a folder that holds only folders.
			foreach (string sbd in Directory.GetDirectories(subfolderDirectory, "*.sbd"))
			{
				string name = Path.GetFileNameWithoutExtension(sbd);
				// A .sbd directory whose name matches a file folder (compared case-sensitively)
				// already belongs to that folder; any other becomes a folder with no file.
				if (!subfolders.Any(f => f.DisplayName == name))
					subfolders.Add(new MboxFolder(name, null, sbd, SourcePath.Concat(new[] { name }).ToArray()));
			}
			return subfolders;
		}

		private static bool LooksLikeMbox(string file)
		{
			var info = new FileInfo(file);
			// An empty file counts as an mbox with no messages.
			if (info.Length == 0)
				return true;
			using var stream = info.OpenRead();
			var head = new byte[5];
			// A file shorter than five bytes, or one that starts with other bytes, is not listed.
			return stream.Read(head, 0, 5) == 5 && head[0] == (byte)'F' && head[1] == (byte)'r' && head[2] == (byte)'o' && head[3] == (byte)'m' && head[4] == (byte)' ';
		}
	}
}
