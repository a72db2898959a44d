namespace InternetProtocol;

/// <summary>
/// The file: scheme (files of this machine).
/// </summary>
public static class FileProtocol
{
	public const string SchemeName = "file";
}
