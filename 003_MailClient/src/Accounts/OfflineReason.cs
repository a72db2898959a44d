namespace MailClient.Accounts;

/// <summary>Why an account went offline.</summary>
public enum OfflineReason
{
	None,
	User,
	Change,
	OfflineAccount,
	PassphraseChanged,
	ProtocolConfigurationChanged,
	NetworkDown,
	ForcedOffline,
	Error,
	Shutdown,
}
