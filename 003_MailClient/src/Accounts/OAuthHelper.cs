/*
 * Supplies the application's OAuth settings to OAuthHelperBase. These are client keys and secrets
 * for each supported provider, the Zoom and Slack redirect URIs built from the application URI
 * scheme, and two switches. Instances come only from TryCreate, which checks CanCreate for the
 * provider name first, so callers get either a usable helper or false.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace MailClient.Accounts;

public sealed class OAuthHelper : OAuthHelperBase
{
	/// <summary>
	/// The Zoom key and secret are public static fields as well as overrides, so they can be read
	/// without an instance.
	/// </summary>
	public static readonly string ZOOM_APPLICATION_KEY = "YOUR_ZOOM_APPLICATION_KEY";
	public static readonly string ZOOM_SECRET_KEY = "YOUR_ZOOM_SECRET_KEY";

	/// <summary>
	/// Read from the registry once, when the class is first used. Only the value 1 selects the old
	/// Outlook.com flow, and later registry changes are not seen by this process.
	/// </summary>
	private static bool s_UseOldOutlookComFlow = Utils.RegistrySettings.GetValue("UseOldOutlookComFlow", 0) == 1;

	protected override string GoogleApplicationKey { get; } = "YOUR_GOOGLE_CLIENT_ID";

	/// <summary>
	/// Private, so every instance is made through TryCreate.
	/// </summary>
	OAuthHelper(string providerName) : base(providerName)
	{
	}

	/// <summary>
	/// NotNullWhen(true) lets callers use helper without a null check after a true result.
	/// </summary>
	public static bool TryCreate(string providerName, [NotNullWhen(true)] out OAuthHelper? helper)
	{
		if (CanCreate(providerName)) {
			helper = new(providerName);
			return true;
		}

		helper = null;
		return false;
	}

	/// <summary>
	/// Returns false, so full-scope Google Drive support is off for this application.
	/// </summary>
	protected override bool GoogleDriveFullScopeSupport => false;

	protected override string MicrosoftOnlineKey => "YOUR_MICROSOFT_CLIENT_ID";

	protected override string YahooApplicationKey => "YOUR_YAHOO_APPLICATION_KEY";

	protected override string AOLApplicationKey => "YOUR_AOL_APPLICATION_KEY";

	protected override string DropboxApplicationKey => "YOUR_DROPBOX_APPLICATION_KEY";

	protected override string DropboxSecretKey => "YOUR_DROPBOX_SECRET_KEY";

	protected override string ZoomApplicationKey => ZOOM_APPLICATION_KEY;

	protected override string ZoomSecretKey => ZOOM_SECRET_KEY;

	/// <summary>
	/// The Zoom and Slack redirect URIs both end with the application URI scheme followed by a
	/// slash.
	/// </summary>
	protected override Uri GetZoomSuccessUri() => new Uri("https://auth.example/oauth/redirect/" + this.ApplicationProtocol + "/");

	protected override Uri GetSlackSuccessUri() => new Uri("https://auth.example/oauth/redirect/" + this.ApplicationProtocol + "/");

	protected override string WebexApplicationKey => "YOUR_WEBEX_APPLICATION_KEY";

	protected override string WebexSecretKey => "YOUR_WEBEX_SECRET_KEY";

	protected override string GoToMeetingApplicationKey => "YOUR_GOTOMEETING_APPLICATION_KEY";

	protected override string GoToMeetingSecretKey => "YOUR_GOTOMEETING_SECRET_KEY";

	protected override string VivomeetingsApplicationKey => "YOUR_VIVOMEETINGS_APPLICATION_KEY";

	protected override string VivomeetingsSecretKey => "YOUR_VIVOMEETINGS_SECRET_KEY";

	protected override string SlackApplicationKey => "YOUR_SLACK_APPLICATION_KEY";

	protected override string SlackSecretKey => "YOUR_SLACK_SECRET_KEY";

	protected override string LeitzCloudApplicationKey => "YOUR_LEITZCLOUD_APPLICATION_KEY";

	protected override string LeitzCloudSecretKey => "YOUR_LEITZCLOUD_SECRET_KEY";

    protected override string VBoxxCloudApplicationKey => "YOUR_VBOXXCLOUD_APPLICATION_KEY";

    protected override string VBoxxCloudSecretKey => "YOUR_VBOXXCLOUD_SECRET_KEY";

	protected override string FastMailApplicationKey => "YOUR_FASTMAIL_APPLICATION_KEY";

	/// <summary>
	/// Exposes the registry switch read into s_UseOldOutlookComFlow.
	/// </summary>
	protected override bool UseOldOutlookComFlow => s_UseOldOutlookComFlow;

	/// <summary>
	/// Also used to build the Zoom and Slack redirect URIs above.
	/// </summary>
	protected override string ApplicationProtocol => BrandingUtils.ApplicationUriScheme;
}
