/*
 * Holds the settings shared by an account made of sub-accounts and keeps the list of
 * sub-configurations linked to it. Every property setter goes through SetField, and null addresses
 * or arrays are replaced with MailAddress.Invalid or empty arrays. Both constructors subscribe to
 * AccountConfigurations, so each configuration added is stamped with this ConfigurationUID and,
 * when it has no Store, given this one's Store. Save writes this configuration first and then each
 * sub-configuration.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Mail;

namespace MailClient;

/// <summary>
/// The configuration of an account made of sub-accounts: the identity they share (address,
/// aliases, automatic blind copies), the default folders and how new mail is announced. The
/// sub-configurations are kept as entries of their own that name this one as their binding
/// configuration, so they are not written inside it.
/// </summary>
public abstract class BindingAccountConfiguration : AccountConfiguration, IBindingAccountConfiguration
{
	/// <summary>
	/// These start non-null, and the address and array setters keep them so.
	/// </summary>
	private MailAddress emailAddress = MailAddress.Invalid;
	private MailAddress[] aliases = Array.Empty<MailAddress>();
	private bool dontUseAliasesFromSubaccounts;
	private MailAddress[] autoBcc = Array.Empty<MailAddress>();
	private string defaultSchedulingFolderPath = string.Empty;
	private string defaultTaskFolderPath = string.Empty;
	private string defaultContactFolderPath = string.Empty;
	private AuthenticationSource authentication;
	private NewMailNotification? newMailNotification;

	/// <summary>
	/// Without this subscription, configurations added after this constructor would not be stamped
	/// with this UID.
	/// </summary>
	protected BindingAccountConfiguration()
	{
		AccountConfigurations.CollectionChanged += AccountConfigurations_CollectionChanged;
	}

	protected BindingAccountConfiguration(string accountName, MailAddress emailAddress, AuthenticationSource authentication, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
		// A null address becomes MailAddress.Invalid here, just as it does in the setter.
		this.emailAddress = emailAddress ?? MailAddress.Invalid;
		this.authentication = authentication;
		AccountConfigurations.CollectionChanged += AccountConfigurations_CollectionChanged;
	}

	/// <summary>
	/// The name is fixed for the type, so it is not written to JSON.
	/// </summary>
	[JsonIgnore]
	public override string ProtocolName => "Binding";

	public MailAddress EmailAddress
	{
		get => emailAddress;
		set => SetField(ref emailAddress, value ?? MailAddress.Invalid);
	}

	public MailAddress[] Aliases
	{
		get => aliases;
		set => SetField(ref aliases, value ?? Array.Empty<MailAddress>());
	}

	/// <summary>
	/// An inverted view of DontUseAliasesFromSubaccounts, which is the only form written to JSON;
	/// e.g. setting this to true stores false.
	/// </summary>
	[JsonIgnore]
	public bool UseAliasesFromSubaccounts
	{
		get => !DontUseAliasesFromSubaccounts;
		set => DontUseAliasesFromSubaccounts = !value;
	}

	public bool DontUseAliasesFromSubaccounts
	{
		get => dontUseAliasesFromSubaccounts;
		set => SetField(ref dontUseAliasesFromSubaccounts, value);
	}

	public MailAddress[] AutoBcc
	{
		get => autoBcc;
		set => SetField(ref autoBcc, value ?? Array.Empty<MailAddress>());
	}

	/// <summary>
	/// Folder paths are stored as given, and a null is not replaced.
	/// </summary>
	public string DefaultSchedulingFolderPath
	{
		get => defaultSchedulingFolderPath;
		set => SetField(ref defaultSchedulingFolderPath, value);
	}

	public string DefaultTaskFolderPath
	{
		get => defaultTaskFolderPath;
		set => SetField(ref defaultTaskFolderPath, value);
	}

	public string DefaultContactFolderPath
	{
		get => defaultContactFolderPath;
		set => SetField(ref defaultContactFolderPath, value);
	}

	/// <summary>The sub-configurations; each one names this configuration as its binding configuration.</summary>
	[JsonIgnore]
	public IBindableList<IAccountConfiguration> AccountConfigurations { get; } = new BindableList<IAccountConfiguration>();

	/// <summary>
	/// Condition Never makes the serializer write and read this property even when it holds its
	/// default value.
	/// </summary>
	[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
	public AuthenticationSource Authentication
	{
		get => authentication;
		set => SetField(ref authentication, value);
	}

	public NewMailNotification? NewMailNotification
	{
		get => newMailNotification;
		set => SetField(ref newMailNotification, value);
	}

	/// <summary>
	/// The base entry is saved before the sub-configurations; ToList copies the list, so changes
	/// made during a save do not disturb the loop.
	/// </summary>
	public override void Save()
	{
		base.Save();
		foreach (var configuration in AccountConfigurations.ToList())
			configuration.Save();
	}

	private void AccountConfigurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccountConfiguration> e)
	{
		// Events without new items are ignored, so a removed configuration keeps the UID it was
		// given.
		if (e.NewItems == null)
			return;
		foreach (var configuration in e.NewItems)
		{
			// The UID is what links a sub-configuration back to this one; non-bindable
			// configurations are added without it.
			if (configuration is IBindableAccountConfiguration bindable)
				bindable.BindingConfigurationUID = ConfigurationUID;
			// An existing Store is left as it is; only a missing one is filled from this
			// configuration's.
			if (configuration is AccountConfiguration accountConfiguration && accountConfiguration.Store == null)
				accountConfiguration.Store = Store;
		}
	}
}
