namespace MailClient.Remote;

/// <summary>The licence the service sent: encrypted with the client's key and signed with the server's.</summary>
public class RetrieveLicenseXmlData
{
	public RetrieveLicenseXmlData(string encryptedLicenseXml)
	{
		EncryptedLicenseXml = encryptedLicenseXml;
	}

	public string EncryptedLicenseXml { get; }
}
