using MailClient.Protocols;
using MailClient.Resources.Importers;

namespace MailClient.Import.DataFile;

/// <summary>
/// Imports an application data file (.emdf). Its format has no reader in this build: reading its
/// folders reports so through an <see cref="ImportException"/>.
/// </summary>
public class DataFileImport : Importer, IImporterWithFolders
{
	private readonly string path;
	private readonly IAppInteractionController interactionController;

	public DataFileImport(string path, IAppInteractionController interactionController)
	{
		this.path = path;
		this.interactionController = interactionController;
	}

	public IImportFolder? GetFolders()
	{
		throw new ImportException(string.Format(Importers_base.FormatNotReadable, Importers_base.Emdf) + " (" + path + ")");
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		GetFolders();
	}

	public override string ToString() => Importers_base.Emdf;
}
