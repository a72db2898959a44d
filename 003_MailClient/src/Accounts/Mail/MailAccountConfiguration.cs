using System.Text.Json.Serialization;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage.Data;

namespace MailClient.Accounts.Mail;

/// <summary>
/// The configuration of a mail account: the identity and the sub-accounts that fetch (IMAP, POP3,
/// Exchange...) and send (SMTP) its mail, with the per-address signing, signature and template
/// presets.
/// </summary>
public class MailAccountConfiguration : BindingAccountConfiguration, IAccountConfigurationWithOAuth
{
	private bool includeInGlobalOperations = true;
	private bool useSeparateFolderTree;
	private string providerName = string.Empty;
	private string advancedParameters = string.Empty;
	private ArchivingScope archivingScope;
	private IDictionary<string, SigningEncryptionPreset> signingEncryptionPresets = new Dictionary<string, SigningEncryptionPreset>(StringComparer.OrdinalIgnoreCase);
	private IDictionary<string, SignaturePreset> signaturePresets = new Dictionary<string, SignaturePreset>(StringComparer.OrdinalIgnoreCase);
	private IDictionary<string, TemplatePreset> templatePresets = new Dictionary<string, TemplatePreset>(StringComparer.OrdinalIgnoreCase);
	private bool catchAllEnabled;
	private bool saveToSent = true;
	private string[] grantedScopes = Array.Empty<string>();

	[JsonConstructor]
	public MailAccountConfiguration()
	{
	}

	/// <param name="accountName">The name shown for the account.</param>
	/// <param name="userName">The user's full name, shown with the address.</param>
	/// <param name="emailAddress">The account's address.</param>
	public MailAccountConfiguration(string accountName, string userName, string emailAddress, AuthenticationSource authentication, CredentialsConfiguration credentials, bool enabled, bool includeInGlobalOperations, int priority = 0)
		: base(accountName, MailAddress.CreateFromValid(string.IsNullOrEmpty(userName) ? null : userName, emailAddress ?? string.Empty), authentication, credentials, enabled, priority)
	{
		this.includeInGlobalOperations = includeInGlobalOperations;
	}

	/// <summary>Whether the account takes part in operations over all accounts (unified inbox, send and receive all).</summary>
	public bool IncludeInGlobalOperations
	{
		get => includeInGlobalOperations;
		set => SetField(ref includeInGlobalOperations, value);
	}

	public bool UseSeparateFolderTree
	{
		get => useSeparateFolderTree;
		set => SetField(ref useSeparateFolderTree, value);
	}

	public string ProviderName
	{
		get => providerName;
		set => SetField(ref providerName, value ?? string.Empty);
	}

	/// <summary>Extra command-line-like parameters for the account's protocols.</summary>
	public string AdvancedParameters
	{
		get => advancedParameters;
		set
		{
			if (SetField(ref advancedParameters, value ?? string.Empty))
				OnPropertyChanged(nameof(AdvancedParametersArgs));
		}
	}

	/// <summary>The advanced parameters split into arguments (quoted arguments keep their spaces).</summary>
	[JsonIgnore]
	public IReadOnlyList<string> AdvancedParametersArgs => SplitArguments(advancedParameters);

	public ArchivingScope ArchivingScope
	{
		get => archivingScope;
		set => SetField(ref archivingScope, value);
	}

	/// <summary>Mail, plus whatever its sub-accounts serve.</summary>
	[JsonIgnore]
	public override AccountType AccountType
	{
		get
		{
			AccountType type = AccountType.Mail;
			foreach (var configuration in AccountConfigurations)
				type |= configuration.AccountType;
			return type;
		}
	}

	public IDictionary<string, SigningEncryptionPreset> SigningEncryptionPresets
	{
		get => signingEncryptionPresets;
		set => SetField(ref signingEncryptionPresets, WithIgnoreCase(value));
	}

	public IDictionary<string, SignaturePreset> SignaturePresets
	{
		get => signaturePresets;
		set => SetField(ref signaturePresets, WithIgnoreCase(value));
	}

	public IDictionary<string, TemplatePreset> TemplatePresets
	{
		get => templatePresets;
		set => SetField(ref templatePresets, WithIgnoreCase(value));
	}

	/// <summary>Whether mail to any address of the domain is taken as the account's own.</summary>
	public bool CatchAllEnabled
	{
		get => catchAllEnabled;
		set => SetField(ref catchAllEnabled, value);
	}

	/// <summary>Whether sent messages are kept in the sent folder (servers that keep them themselves don't need it).</summary>
	public bool SaveToSent
	{
		get => saveToSent;
		set => SetField(ref saveToSent, value);
	}

	public string[] GrantedScopes
	{
		get => grantedScopes;
		set => SetField(ref grantedScopes, value ?? Array.Empty<string>());
	}

	/// <summary>The signature preset of an address (an alias or the account's own), or an empty one.</summary>
	public SignaturePreset GetSignaturePresetForEmailAddress(string? address)
	{
		if (address != null && signaturePresets.TryGetValue(address, out var preset))
			return preset;
		if (signaturePresets.TryGetValue(EmailAddress.Address, out preset))
			return preset;
		return new SignaturePreset();
	}

	/// <summary>The template preset of an address (an alias or the account's own), or an empty one.</summary>
	public TemplatePreset GetTemplatePresetForEmailAddress(string? address)
	{
		if (address != null && templatePresets.TryGetValue(address, out var preset))
			return preset;
		if (templatePresets.TryGetValue(EmailAddress.Address, out preset))
			return preset;
		return new TemplatePreset();
	}

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new MailAccount(this, localDataStore, roamingDataStore, interactionController);
	}

	private static IDictionary<string, T> WithIgnoreCase<T>(IDictionary<string, T>? values)
	{
		var result = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
		if (values != null)
		{
			foreach (var pair in values)
				result[pair.Key] = pair.Value;
		}
		return result;
	}

	private static IReadOnlyList<string> SplitArguments(string text)
	{
		var result = new List<string>();
		var current = new System.Text.StringBuilder();
		bool quoted = false;
		bool any = false;
		foreach (char c in text ?? string.Empty)
		{
			if (c == '"')
			{
				quoted = !quoted;
				any = true;
			}
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (any)
					result.Add(current.ToString());
				current.Clear();
				any = false;
			}
			else
			{
				current.Append(c);
				any = true;
			}
		}
		if (any)
			result.Add(current.ToString());
		return result;
	}
}
