/*
 * Imports a single mbox file into the target's default mail queue, splitting it with
 * MboxImporter.ReadMessages. Every message is stored as read and unflagged. Progress is each
 * message's file position against the file size.
 */
using MailClient.Storage.Application;

namespace MailClient.Import.Mbox;

/// <summary>Imports the messages of one mbox file into the target folder.</summary>
public class MboxImport : Importer
{
	private readonly string path;

	public MboxImport(string path)
	{
		this.path = path;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		var queue = target.GetImportQueue(FolderType.Mail);
		if (queue == null)
			return;

		long total = new FileInfo(path).Length;
		progress.SetStatus(Path.GetFileName(path));
		foreach (var (message, position) in MboxImporter.ReadMessages(path))
		{
			cancellationToken.ThrowIfCancellationRequested();
			queue.AddMail(message, null, true, false);
			progress.SetProgress(position, total);
		}
		progress.SetProgress(total, total);
	}
}
