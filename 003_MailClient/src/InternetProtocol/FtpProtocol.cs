namespace InternetProtocol;

/// <summary>
/// The ftp: scheme (FTP servers).
/// </summary>
public static class FtpProtocol
{
	public const string SchemeName = "ftp";
}
