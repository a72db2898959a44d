using MailClient.Resources.Importers;

namespace MailClient.Import;

/// <summary>
/// Imports an Outlook data file (.pst). No reader of the format is available on this system:
/// reading its folders reports so through an <see cref="ImportException"/>.
/// </summary>
public class PstImporter : Importer, IImporterWithFolders
{
	private readonly string path;

	public PstImporter(string path)
	{
		this.path = path;
	}

	public IImportFolder? GetFolders()
	{
		throw new ImportException(string.Format(Importers_base.FormatNotReadable, Importers_base.PST) + " (" + path + ")");
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		GetFolders();
	}

	public override string ToString() => Importers_base.PST;
}
