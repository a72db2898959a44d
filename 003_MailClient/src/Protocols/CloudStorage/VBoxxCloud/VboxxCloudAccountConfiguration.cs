using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.VBoxxCloud;

/// <summary>A vBoxx Cloud storage: its server (ownCloud-compatible WebDAV and sharing) and synchronized folder.</summary>
public class VboxxCloudAccountConfiguration : CloudStorageAccountConfiguration
{
	private string serverHost = string.Empty;

	public VboxxCloudAccountConfiguration()
		: base("vBoxx Cloud")
	{
	}

	/// <summary>The address of the server.</summary>
	public string ServerHost
	{
		get => serverHost;
		set => SetField(ref serverHost, value ?? string.Empty);
	}

	protected override string? ServerAddress => ServerHost;

	internal override CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		return new LeitzCloudCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController, ServerHost);
	}
}
