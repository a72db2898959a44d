/*
 * Each feature has its own bit, from 0 to 24, so a build's set of features fits in one int and is
 * tested with HasFlag or a bitwise AND.
 */
namespace MailClient;

/// <summary>The parts of the application a build offers.</summary>
[Flags]
public enum ApplicationFeatures
{
	/// <summary>
	/// Combined features add their bits: Chat | Weather is 2 + 16777216 = 16777218, while None (0)
	/// sets no bit at all.
	/// </summary>
	None = 0,
	AI = 1 << 0,
	Chat = 1 << 1,
	Classification = 1 << 2,
	DataAccounts = 1 << 3,
	EmActivateNotification = 1 << 4,
	EmExtendedDocumentation = 1 << 5,
	EmOpenForum = 1 << 6,
	EmSignature = 1 << 7,
	EmTermsOfUsePrivacyPolicy = 1 << 8,
	EmUpdateManager = 1 << 9,
	ExplicitProviderBrandMatch = 1 << 10,
	FolderColors = 1 << 11,
	HideHelpAndContent = 1 << 12,
	InjectWelcomeMail = 1 << 13,
	LicenseMenuItem = 1 << 14,
	QuickActions = 1 << 15,
	SendUpdateRequestEveryDay = 1 << 16,
	ShowCheckForUpdateMenuItem = 1 << 17,
	ShowFileSyncInLeftSpine = 1 << 18,
	ShowInviteFriendMenuItem = 1 << 19,
	ShowTeamChatInLeftSpine = 1 << 20,
	ShowUpdateLoggingOptionInSettings = 1 << 21,
	TranslationsSupport = 1 << 22,
	UsePrimarilyColorOfCalendar = 1 << 23,
	Weather = 1 << 24
}
