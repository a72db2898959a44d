using MailClient.Storage.Application;
using MailClient.Storage.Application.Note;

namespace MailClient.Import;

/// <summary>
/// Imports notes from vNote files (.vnt, one or more BEGIN:VNOTE blocks each) into the target's
/// note folder. A note that cannot be read is skipped and the next one is read.
/// </summary>
public class VNoteImport : Importer
{
	private readonly IReadOnlyList<string> files;

	public VNoteImport(IEnumerable<string> files)
	{
		this.files = files.ToList();
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		Folder folder = target.GetTargetFolder(FolderType.Note);
		if (folder == null)
			return;

		for (int i = 0; i < files.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			string file = files[i];
			progress.SetStatus(Path.GetFileName(file));

			using (var reader = new MailClient.VObject.NoteReader(new StreamReader(file)))
			{
				while (!reader.EndOfStream)
				{
					cancellationToken.ThrowIfCancellationRequested();
					var note = new MailClient.VObject.Note();
					try
					{
						reader.LoadNote(note);
					}
					catch (FormatException)
					{
						reader.Recover();
						continue;
					}
					folder.NoteItems.Add(new NoteItem(note));
				}
			}
			progress.SetProgress(i + 1, files.Count);
		}
	}
}
