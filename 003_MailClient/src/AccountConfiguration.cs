using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient;

/// <summary>
/// Base of every account configuration: the settings all accounts share, change notification and
/// saving through the collection that holds it.
/// </summary>
public abstract class AccountConfiguration : IAccountConfigurationWithAvatar
{
	private string accountName = string.Empty;
	private CredentialsConfiguration credentials = CredentialsConfiguration.None;
	private bool enabled = true;
	private bool disabledByRestriction;
	private int priority;
	private bool enableLog;
	private string configurationUID = Guid.NewGuid().ToString();
	private DateTime creationTime = DateTime.UtcNow;
	private string versionString = CurrentVersion.ToString();
	private int? avatarType;
	private byte[]? avatar;
	private string accountGroup = string.Empty;

	/// <summary>The version written into configurations saved by this program.</summary>
	public static Version CurrentVersion => typeof(AccountConfiguration).Assembly.GetName().Version ?? new Version(1, 0);

	protected AccountConfiguration()
	{
	}

	protected AccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
	{
		this.accountName = accountName ?? string.Empty;
		this.credentials = credentials ?? CredentialsConfiguration.None;
		this.enabled = enabled;
		this.priority = priority;
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public virtual string AccountName
	{
		get => accountName;
		set => SetField(ref accountName, value ?? string.Empty);
	}

	public CredentialsConfiguration Credentials
	{
		get => credentials;
		set => SetField(ref credentials, value ?? CredentialsConfiguration.None);
	}

	public bool Enabled
	{
		get => enabled;
		set => SetField(ref enabled, value);
	}

	public virtual bool DisabledByRestriction
	{
		get => disabledByRestriction;
		set => SetField(ref disabledByRestriction, value);
	}

	public virtual int Priority
	{
		get => priority;
		set
		{
			// While a priority update is open the change is told once, when it ends.
			if (priorityUpdateCount > 0)
			{
				if (priority != value)
				{
					priority = value;
					priorityChangePending = true;
				}
				return;
			}
			SetField(ref priority, value);
		}
	}

	public virtual bool EnableLog
	{
		get => enableLog;
		set => SetField(ref enableLog, value);
	}

	[JsonIgnore]
	public string ConfigurationUID
	{
		get => configurationUID;
		set => SetField(ref configurationUID, value ?? string.Empty);
	}

	public DateTime CreationTime
	{
		get => creationTime;
		set => SetField(ref creationTime, value);
	}

	public string VersionString
	{
		get => versionString;
		set => SetField(ref versionString, value ?? string.Empty);
	}

	[JsonIgnore]
	public Version Version => Version.TryParse(versionString, out var version) ? version : new Version(0, 0);

	public int? AvatarType
	{
		get => avatarType;
		set => SetField(ref avatarType, value);
	}

	public byte[]? Avatar
	{
		get => avatar;
		set => SetField(ref avatar, value);
	}

	public string AccountGroup
	{
		get => accountGroup;
		set => SetField(ref accountGroup, value);
	}

	[JsonIgnore]
	public Dictionary<string, object> TransientData { get; } = new Dictionary<string, object>();

	[JsonIgnore]
	public abstract AccountType AccountType { get; }

	[JsonIgnore]
	public abstract string ProtocolName { get; }

	bool IAccountConfiguration.OAuthRenewForced
	{
		get => TransientData.TryGetValue(nameof(IAccountConfiguration.OAuthRenewForced), out var value) && value is true;
		set
		{
			TransientData[nameof(IAccountConfiguration.OAuthRenewForced)] = value;
			OnPropertyChanged(nameof(IAccountConfiguration.OAuthRenewForced));
		}
	}

	/// <summary>The store that saves this configuration, set when it is added to one.</summary>
	internal IConfigurationStore? Store { get; set; }

	public abstract IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController);

	public virtual void Save()
	{
		VersionString = CurrentVersion.ToString();
		Store?.Save(this);
	}

	public override string ToString() => AccountName;

	protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
	{
		if (EqualityComparer<T>.Default.Equals(field, value))
			return false;
		field = value;
		OnPropertyChanged(propertyName);
		return true;
	}

	protected virtual void OnPropertyChanged(string? propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	private int priorityUpdateCount;
	private bool priorityChangePending;

	/// <summary>Holds back the change notice of <see cref="Priority"/> until the matching <see cref="EndPriorityUpdate"/>.</summary>
	public void BeginPriorityUpdate()
	{
		priorityUpdateCount++;
	}

	/// <summary>Ends a priority update; the last one to end tells a change made meanwhile.</summary>
	public void EndPriorityUpdate()
	{
		if (priorityUpdateCount == 0 || --priorityUpdateCount > 0)
			return;
		if (priorityChangePending)
		{
			priorityChangePending = false;
			OnPropertyChanged(nameof(Priority));
		}
	}
}
