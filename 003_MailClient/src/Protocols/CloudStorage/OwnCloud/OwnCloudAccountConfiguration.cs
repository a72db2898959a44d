/*
 * Keeps the server address of an ownCloud storage next to the base settings and builds an
 * OwnCloudCloudStorageProvider for it; the Nextcloud configuration derives from this class.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.OwnCloud;

/// <summary>A ownCloud storage: its server (ownCloud-compatible WebDAV and sharing) and synchronized folder.</summary>
public class OwnCloudAccountConfiguration : CloudStorageAccountConfiguration
{
	private string serverHost = string.Empty;

	public OwnCloudAccountConfiguration()
		: base("ownCloud")
	{
	}

	/// <summary>The address of the server.</summary>
	public string ServerHost
	{
		get => serverHost;
		// Null is stored as an empty string, so readers never see null.
		set => SetField(ref serverHost, value ?? string.Empty);
	}

	protected override string? ServerAddress => ServerHost;

	[JsonIgnore]
	public override string? PrivacyPolicyLink => "https://owncloud.com/privacy-policy/";

	internal override CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		// The provider copies ServerHost when it is built, so a later change here does not reach a
		// provider that already exists.
		return new OwnCloudCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController, ServerHost);
	}
}
