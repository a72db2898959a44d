using MailClient.Licensing;

namespace MailClient.Remote;

/// <summary>
/// The calls to the product's licensing and update service. A failed call throws RemoteCallException.
/// </summary>
public interface IRemoteCalls
{
	/// <summary>The licence of the installation, encrypted and signed, with the client tag echoed inside.</summary>
	(RetrieveLicenseResult Result, RetrieveLicenseXmlData? Data) RetrieveLicenseXml(string productName, string guid, string hwGuid, string clientTag);

	/// <summary>Activates the key for the installation; the text is the service's message.</summary>
	(LicenseActivationResult Result, string? Message) ActivateLicenseFromApplication(string guid, string hwGuid, string activationKey, string productName, string version);

	LicenseDeactivationResult DeactivateLicense(string productName, string guid, string hwGuid);

	/// <summary>Asks for a trial licence; true when the service granted one.</summary>
	bool ActivateFreeTrial(string productName, string guid, string hwGuid, string version);

	/// <summary>Reports the use of the application at the address.</summary>
	void ReportUsage(string url);

	/// <summary>Whether a newer release exists, and the address of its package.</summary>
	Tuple<bool, string> GetHeadReleaseVersionUrl(string productName, string guid, string hwGuid, string version);

	/// <summary>The update description (XML) the address serves.</summary>
	string GetUpdates(string url);
}
