namespace MailClient.Accounts;

public enum Accounts_base
{
	ChangedTo,
	ForcedOfflineIsTrue,
	MailRestriction,
	MailRestrictionText,
	Offline,
	Online,
	OnlineState,
}
