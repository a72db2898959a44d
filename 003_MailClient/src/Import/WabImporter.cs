using MailClient.Resources.Importers;

namespace MailClient.Import;

/// <summary>
/// Imports the contacts of a Windows Address Book file (.wab). The file's binary format has no
/// reader on this system: importing reports so through an <see cref="ImportException"/>.
/// </summary>
public class WabImporter : Importer
{
	private readonly string fileName;

	public WabImporter(string fileName)
	{
		this.fileName = fileName;
	}

	/// <summary>
	/// The address book file at its usual place (Microsoft\Address Book\&lt;user&gt;.wab in the
	/// roaming application data), or null when there is none.
	/// </summary>
	public static string? GetRootFileName()
	{
		string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Address Book");
		string file = Path.Combine(folder, Environment.UserName + ".wab");
		if (File.Exists(file))
			return file;
		return Directory.Exists(folder) ? Directory.EnumerateFiles(folder, "*.wab").FirstOrDefault() : null;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		throw new ImportException(string.Format(Importers_base.FormatNotReadable, Importers_base.WindowsAddressBook) + " (" + fileName + ")");
	}

	public override string ToString() => Importers_base.WindowsAddressBook;
}
