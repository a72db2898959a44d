namespace MailClient.Protocols.CloudStorage;

/// <summary>The configuration of a cloud storage: its synchronized folder on this computer and, for servers, where they are.</summary>
public interface ICloudStorageAccountConfiguration : IAccountConfiguration
{
	/// <summary>The folder on this computer that the storage's client keeps in step with the cloud; empty when there is none.</summary>
	string ProviderRootPath { get; set; }

	/// <summary>Ask for the credentials when the storage is added.</summary>
	bool AcquireCredentialsOnProviderAdd { get; set; }

	/// <summary>The address of the service's privacy policy, or null.</summary>
	string? PrivacyPolicyLink { get; }
}
