namespace MailClient.Import;

/// <summary>
/// Outlook Express mail stores (.dbx files): <see cref="Importer"/> reads them, <see cref="Resources"/>
/// holds the texts the import wizard shows about them.
/// </summary>
public partial class Dbx
{
	/// <summary>The file of a store that lists its folders.</summary>
	public const string FoldersFileName = "Folders.dbx";

	private const uint Signature = 0xFE12ADCF;
	private const uint MessageFileType = 0x6F74FDC5;
	private const uint FolderFileType = 0x6F74FDC6;
}
