using MailClient.Resources.Importers;

namespace MailClient.Import.TheBat;

/// <summary>
/// Imports the mail of The Bat!. Its message bases have no reader on this system: importing
/// reports so through an <see cref="ImportException"/>.
/// </summary>
public class TheBatImport : Importer
{
	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		throw new ImportException(string.Format(Importers_base.FormatNotReadable, Importers_base.TheBat));
	}

	public override string ToString() => Importers_base.TheBat;
}
