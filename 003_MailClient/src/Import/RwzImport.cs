using MailClient.Resources.Importers;

namespace MailClient.Import;

/// <summary>
/// Imports the rules of an Outlook rules file (.rwz). The binary format has no reader on this
/// system: importing reports so through an <see cref="ImportException"/>.
/// </summary>
public class RwzImport : Importer
{
	private readonly string path;

	public RwzImport(string path)
	{
		this.path = path;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		throw new ImportException(string.Format(Importers_base.FormatNotReadable, Importers_base.RWZ) + " (" + path + ")");
	}

	public override string ToString() => Importers_base.RWZ;
}
