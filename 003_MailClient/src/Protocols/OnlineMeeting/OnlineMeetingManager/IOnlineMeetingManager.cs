using MailClient.Accounts.OnlineMeeting;

namespace MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;

/// <summary>The online meeting services the user set up apart from the mail accounts, and their providers.</summary>
public interface IOnlineMeetingManager
{
	JsonConfigurationCollection<IOnlineMeetingAccountConfiguration> OnlineMeetingProvidersConfigurations { get; }

	/// <summary>The providers of the configured services (made once for each configuration).</summary>
	IEnumerable<IOnlineMeetingProvider> GetOnlineMeetingProviders();

	IOnlineMeetingProvider? GetOnlineMeetingProviderForConfigurationUid(string configurationUid);
}
