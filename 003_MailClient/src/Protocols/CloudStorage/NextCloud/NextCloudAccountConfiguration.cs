using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.NextCloud;

/// <summary>A Nextcloud storage: its server (ownCloud-compatible WebDAV and sharing) and synchronized folder.</summary>
public class NextCloudAccountConfiguration : OwnCloud.OwnCloudAccountConfiguration
{
	public NextCloudAccountConfiguration()
	{
		AccountName = "Nextcloud";
	}

	[JsonIgnore]
	public override string? PrivacyPolicyLink => "https://nextcloud.com/privacy/";
}
