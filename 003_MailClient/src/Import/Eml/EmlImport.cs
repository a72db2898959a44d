using MailClient.Storage.Application;

namespace MailClient.Import.Eml;

/// <summary>
/// Imports message files (.eml, one RFC 822 message each): a list of files, or the files of a
/// folder and, when asked, of its subfolders, which then become subfolders of the target folder.
/// </summary>
public class EmlImport : Importer
{
	private readonly IReadOnlyList<string>? files;
	private readonly string? directory;
	private readonly bool includeSubfolders;

	/// <summary>Imports these message files into the target folder.</summary>
	public EmlImport(IEnumerable<string> files)
	{
		this.files = files.ToList();
	}

	/// <summary>Imports the .eml files of the folder (or the one file the path names), with its subfolders when asked.</summary>
	public EmlImport(string path, bool includeSubfolders)
	{
		if (File.Exists(path))
			files = new[] { path };
		else
			directory = path;
		this.includeSubfolders = includeSubfolders;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		var work = new List<(string File, string[] SourcePath)>();
		if (files != null)
			work.AddRange(files.Select(f => (f, Array.Empty<string>())));
		else if (directory != null && Directory.Exists(directory))
			Collect(directory, Array.Empty<string>(), work);

		var queues = new Dictionary<string, ImportQueue>();
		for (int i = 0; i < work.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var (file, sourcePath) = work[i];
			progress.SetStatus(Path.GetFileName(file));

			string key = string.Join("/", sourcePath);
			if (!queues.TryGetValue(key, out var queue))
			{
				queue = target.GetImportQueue(FolderType.Mail, sourcePath);
				queues[key] = queue;
			}
			if (queue != null)
				queue.AddMail(File.ReadAllBytes(file), null, true, false);

			progress.SetProgress(i + 1, work.Count);
		}
	}

	private void Collect(string folder, string[] sourcePath, List<(string File, string[] SourcePath)> work)
	{
		foreach (var file in Directory.EnumerateFiles(folder, "*.eml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			work.Add((file, sourcePath));

		if (!includeSubfolders)
			return;

		foreach (var sub in Directory.EnumerateDirectories(folder).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
			Collect(sub, sourcePath.Concat(new[] { Path.GetFileName(sub) }).ToArray(), work);
	}
}
