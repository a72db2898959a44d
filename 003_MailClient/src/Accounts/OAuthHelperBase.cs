namespace MailClient.Accounts;

/// <summary>
/// What the sign-in (OAuth) of an online provider needs: which providers are known, and the
/// permissions (scopes) asked for each kind of account. The client keys and redirect addresses
/// come from the subclass of each edition of the program.
/// </summary>
public abstract class OAuthHelperBase
{
	/// <summary>The kinds of provider the program signs in to with OAuth.</summary>
	protected enum ProviderKind
	{
		None,
		Google,
		Microsoft,
		Yahoo,
		AOL,
		FastMail,
		Dropbox,
		Zoom,
		Slack,
		Webex,
		GoToMeeting,
		Vivomeetings,
		LeitzCloud,
		VBoxxCloud,
	}

	protected OAuthHelperBase(string providerName)
	{
		ProviderName = providerName;
		Provider = GetProviderKind(providerName);
		if (Provider == ProviderKind.None)
			throw new ArgumentException("Unknown OAuth provider: " + providerName, nameof(providerName));
	}

	/// <summary>The provider's name, as account configurations keep it ("Gmail", "Microsoft Online IMAP"...).</summary>
	public string ProviderName { get; }

	protected ProviderKind Provider { get; }

	protected abstract string GoogleApplicationKey { get; }

	protected abstract bool GoogleDriveFullScopeSupport { get; }

	protected abstract string MicrosoftOnlineKey { get; }

	protected abstract string YahooApplicationKey { get; }

	protected abstract string AOLApplicationKey { get; }

	protected abstract string DropboxApplicationKey { get; }

	protected abstract string DropboxSecretKey { get; }

	protected abstract string ZoomApplicationKey { get; }

	protected abstract string ZoomSecretKey { get; }

	protected abstract Uri GetZoomSuccessUri();

	protected abstract Uri GetSlackSuccessUri();

	protected abstract string WebexApplicationKey { get; }

	protected abstract string WebexSecretKey { get; }

	protected abstract string GoToMeetingApplicationKey { get; }

	protected abstract string GoToMeetingSecretKey { get; }

	protected abstract string VivomeetingsApplicationKey { get; }

	protected abstract string VivomeetingsSecretKey { get; }

	protected abstract string SlackApplicationKey { get; }

	protected abstract string SlackSecretKey { get; }

	protected abstract string LeitzCloudApplicationKey { get; }

	protected abstract string LeitzCloudSecretKey { get; }

	protected abstract string VBoxxCloudApplicationKey { get; }

	protected abstract string VBoxxCloudSecretKey { get; }

	protected abstract string FastMailApplicationKey { get; }

	/// <summary>Whether Outlook.com accounts sign in the way the older versions did.</summary>
	protected abstract bool UseOldOutlookComFlow { get; }

	/// <summary>The URI scheme the program is registered for, which the sign-in page returns to.</summary>
	protected abstract string ApplicationProtocol { get; }

	/// <summary>Whether the provider is one the program signs in to with OAuth.</summary>
	public static bool CanCreate(string? providerName) => GetProviderKind(providerName) != ProviderKind.None;

	/// <summary>
	/// Whether accounts of the provider must sign in again after the upgrade from version 9 to 10
	/// (Microsoft accounts moved to other permissions).
	/// </summary>
	public static bool NeedsReauthorizeV9ToV10(string? providerName) => GetProviderKind(providerName) == ProviderKind.Microsoft;

	/// <summary>The permissions asked for an account of the kind.</summary>
	public IReadOnlyList<string> Scopes(AccountType accountType)
	{
		var scopes = new List<string>();
		switch (Provider)
		{
			case ProviderKind.Google:
				scopes.AddRange(new[] { "openid", "email", "profile" });
				if ((accountType & AccountType.Mail) != 0)
					scopes.Add("https://mail.google.com/");
				if ((accountType & AccountType.Calendar) != 0)
					scopes.Add("https://www.googleapis.com/auth/calendar");
				if ((accountType & AccountType.Contacts) != 0)
					scopes.Add("https://www.googleapis.com/auth/contacts");
				if ((accountType & AccountType.Task) != 0)
					scopes.Add("https://www.googleapis.com/auth/tasks");
				if (accountType == AccountType.None)
					scopes.Add(GoogleDriveFullScopeSupport ? "https://www.googleapis.com/auth/drive" : "https://www.googleapis.com/auth/drive.file");
				break;
			case ProviderKind.Microsoft:
				scopes.AddRange(new[] { "openid", "email", "offline_access" });
				if (!UseOldOutlookComFlow)
					scopes.Add("profile");
				if ((accountType & AccountType.Mail) != 0)
				{
					scopes.Add(ProviderName.IndexOf("POP3", StringComparison.OrdinalIgnoreCase) >= 0 ? "https://outlook.office.com/POP.AccessAsUser.All" : "https://outlook.office.com/IMAP.AccessAsUser.All");
					scopes.Add("https://outlook.office.com/SMTP.Send");
				}
				if ((accountType & (AccountType.Calendar | AccountType.Contacts | AccountType.Task)) != 0)
					scopes.Add("https://outlook.office.com/EWS.AccessAsUser.All");
				break;
			case ProviderKind.Yahoo:
			case ProviderKind.AOL:
				scopes.AddRange(new[] { "openid", "mail-w" });
				break;
			case ProviderKind.FastMail:
				scopes.AddRange(new[] { "https://www.fastmail.com/dev/protocol-imap", "https://www.fastmail.com/dev/protocol-smtp", "https://www.fastmail.com/dev/protocol-caldav", "https://www.fastmail.com/dev/protocol-carddav" });
				break;
			case ProviderKind.Zoom:
				scopes.Add("meeting:write");
				break;
			case ProviderKind.Slack:
				scopes.AddRange(new[] { "channels:read", "channels:history", "chat:write", "users:read" });
				break;
			case ProviderKind.Webex:
				scopes.AddRange(new[] { "meeting:schedules_read", "meeting:schedules_write" });
				break;
		}
		return scopes;
	}

	protected static ProviderKind GetProviderKind(string? providerName)
	{
		if (string.IsNullOrWhiteSpace(providerName))
			return ProviderKind.None;
		string name = providerName!.Trim();
		bool Starts(string prefix) => name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
		if (Starts("Gmail") || Starts("Google"))
			return ProviderKind.Google;
		if (Starts("Microsoft") || Starts("Outlook") || Starts("Office 365") || Starts("Office365") || Starts("Hotmail") || Starts("OneDrive"))
			return ProviderKind.Microsoft;
		if (Starts("Yahoo"))
			return ProviderKind.Yahoo;
		if (Starts("AOL"))
			return ProviderKind.AOL;
		if (Starts("FastMail"))
			return ProviderKind.FastMail;
		if (Starts("Dropbox"))
			return ProviderKind.Dropbox;
		if (Starts("Zoom"))
			return ProviderKind.Zoom;
		if (Starts("Slack"))
			return ProviderKind.Slack;
		if (Starts("Webex"))
			return ProviderKind.Webex;
		if (Starts("GoToMeeting"))
			return ProviderKind.GoToMeeting;
		if (Starts("Vivomeetings"))
			return ProviderKind.Vivomeetings;
		if (Starts("LeitzCloud"))
			return ProviderKind.LeitzCloud;
		if (Starts("VBoxx"))
			return ProviderKind.VBoxxCloud;
		return ProviderKind.None;
	}
}
