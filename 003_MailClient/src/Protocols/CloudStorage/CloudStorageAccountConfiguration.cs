/*
 * The base class for cloud storage settings. Each subclass supplies CreateProvider, and
 * CreateAccount returns that provider, ignoring the binding account. Equality depends on the kind,
 * the synchronized folder, the server address and the user name, not on the configuration UID.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage;

/// <summary>
/// Base of the cloud storage configurations. Two configurations are equal when they are of one
/// kind and name the same synchronized folder (and server).
/// </summary>
public abstract class CloudStorageAccountConfiguration : AccountConfiguration, ICloudStorageAccountConfiguration
{
	private string providerRootPath = string.Empty;
	private bool acquireCredentialsOnProviderAdd;

	protected CloudStorageAccountConfiguration(string accountName)
	{
		AccountName = accountName;
	}

	public string ProviderRootPath
	{
		get => providerRootPath;
		// Null becomes empty, so NormalizePath never receives null.
		set => SetField(ref providerRootPath, value ?? string.Empty);
	}

	public bool AcquireCredentialsOnProviderAdd
	{
		get => acquireCredentialsOnProviderAdd;
		set => SetField(ref acquireCredentialsOnProviderAdd, value);
	}

	[JsonIgnore]
	public virtual string? PrivacyPolicyLink => null;

	/// <summary>The server's address, for the storages that have one.</summary>
	protected virtual string? ServerAddress => null;

	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	/// <summary>
	/// The account name doubles as the protocol name.
	/// </summary>
	[JsonIgnore]
	public override string ProtocolName => AccountName;

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return CreateProvider(localDataStore, roamingDataStore, interactionController);
	}

	/// <summary>The provider that works with the storage.</summary>
	internal abstract CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController);

	/// <summary>
	/// Folders are compared case-sensitively, ignoring trailing separators, so "/home/u/Drive/"
	/// equals "/home/u/Drive". Server addresses ignore a trailing slash and case, and user names
	/// ignore case.
	/// </summary>
	public override bool Equals(object? obj)
	{
		return obj is CloudStorageAccountConfiguration other && other.GetType() == GetType()
			&& string.Equals(NormalizePath(other.ProviderRootPath), NormalizePath(ProviderRootPath), StringComparison.Ordinal)
			&& string.Equals(other.ServerAddress?.TrimEnd('/'), ServerAddress?.TrimEnd('/'), StringComparison.OrdinalIgnoreCase)
			&& string.Equals(other.Credentials.Username, Credentials.Username, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Uses only the kind and the folder, which Equals also compares, so equal configurations
	/// always hash alike.
	/// </summary>
	public override int GetHashCode() => GetType().GetHashCode() ^ NormalizePath(ProviderRootPath).GetHashCode();

	/// <summary>
	/// Trims both separator kinds from the end only; separators inside the path are left as they
	/// are.
	/// </summary>
	private static string NormalizePath(string path) => path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
}
