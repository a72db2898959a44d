/*
 * Holds the settings of a CalDAV/CardDAV account: the host, which collection kinds are used, the
 * user's calendar addresses and the notification settings. Null assignments to the host and the
 * address set become empty values, so readers never see null. AccountType is computed from the
 * options mask rather than stored, and CreateAccount builds a CalDavAccount from these settings.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.CalDav;

/// <summary>The configuration of a CalDAV/CardDAV account: the server and which of its collections are used.</summary>
public class CalDavAccountConfiguration : BindableAccountConfiguration
{
	private string host = string.Empty;
	/// <summary>
	/// By default both calendars and address books are used.
	/// </summary>
	private DavOptions davOptionsMask = DavOptions.Calendar | DavOptions.CardDav;
	private string[] calendarUserAddressSet = Array.Empty<string>();
	private NotificationSettingCollection? notificationSettings;

	[JsonConstructor]
	public CalDavAccountConfiguration()
	{
	}

	/// <summary>
	/// Priority is always 0 here, and the credentials model keeps the base default.
	/// </summary>
	public CalDavAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, string host)
		: base(accountName, credentials, enabled, 0)
	{
		// Assigned to the field directly rather than through Host; null becomes empty.
		this.host = host ?? string.Empty;
	}

	public CalDavAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, string host, CredentialsModelTypes accountCredentialsModel, NotificationSettingCollection notificationSettings)
		: base(accountName, credentials, enabled, 0, accountCredentialsModel)
	{
		this.host = host ?? string.Empty;
		this.notificationSettings = notificationSettings;
	}

	/// <summary>The address of the server (or of the principal).</summary>
	public string Host
	{
		get => host;
		// Null becomes empty, so Host is never null.
		set => SetField(ref host, value ?? string.Empty);
	}

	/// <summary>Which collections are used: calendars, address books or both.</summary>
	public DavOptions DavOptionsMask
	{
		get => davOptionsMask;
		set => SetField(ref davOptionsMask, value);
	}

	/// <summary>The addresses (mailto: URIs) under which the server knows the user.</summary>
	public string[] CalendarUserAddressSet
	{
		get => calendarUserAddressSet;
		// Null becomes an empty array, so readers can enumerate without a null check.
		set => SetField(ref calendarUserAddressSet, value ?? Array.Empty<string>());
	}

	public NotificationSettingCollection? NotificationSettings
	{
		get => notificationSettings;
		set => SetField(ref notificationSettings, value);
	}

	[JsonIgnore]
	public override AccountType AccountType
	{
		get
		{
			// Caldav is always set, and each option adds its types. For example, a mask of CardDav
			// alone gives Caldav plus Contacts. Calendar alone gives Caldav, Calendar and Task.
			var type = AccountType.Caldav;
			if (davOptionsMask.HasFlag(DavOptions.Calendar))
				type |= AccountType.Calendar | AccountType.Task;
			if (davOptionsMask.HasFlag(DavOptions.CardDav))
				type |= AccountType.Contacts;
			return type;
		}
	}

	[JsonIgnore]
	public override string ProtocolName => "CalDAV";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new CalDavAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
