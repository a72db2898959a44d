namespace MailClient.UI;

internal partial class DesktopCertificatePolicyManager
{
	private readonly MailClient.Settings.Settings settings;

	/// <summary>The policy of the application, with its settings; unknown revocation status counts as valid when told so.</summary>
	public DesktopCertificatePolicyManager(MailClient.Settings.Settings settings, bool ignoreUnknownRevocationStatus)
		: base(ignoreUnknownRevocationStatus)
	{
		this.settings = settings;
	}
}
