using System.Globalization;
using System.Resources;

namespace MailClient.Licensing;

/// <summary>The localizable texts of this part of the program.</summary>
public static class Licensing_base
{
	private static ResourceManager? resourceManager;

	public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("MailClient.src.Licensing.Licensing_base", typeof(Licensing_base).Assembly);

	public static CultureInfo? Culture { get; set; }

	public static string DemoWillExpire => ResourceManager.GetString("DemoWillExpire", Culture) ?? "DemoWillExpire";

	public static string LicenseIsNotValid => ResourceManager.GetString("LicenseIsNotValid", Culture) ?? "LicenseIsNotValid";

	public static string zaltaVikActivateLicense => ResourceManager.GetString("zaltaVikActivateLicense", Culture) ?? "zaltaVikActivateLicense";

	public static string zaltaVikAIFeatureRestrictedDescription => ResourceManager.GetString("zaltaVikAIFeatureRestrictedDescription", Culture) ?? "zaltaVikAIFeatureRestrictedDescription";

	public static string zaltaVikAIFeatureRestrictedTitle => ResourceManager.GetString("zaltaVikAIFeatureRestrictedTitle", Culture) ?? "zaltaVikAIFeatureRestrictedTitle";

	public static string zaltaVikBuyProLicense => ResourceManager.GetString("zaltaVikBuyProLicense", Culture) ?? "zaltaVikBuyProLicense";

	public static string zaltaVikDoesntHave => ResourceManager.GetString("zaltaVikDoesntHave", Culture) ?? "zaltaVikDoesntHave";

	public static string zaltaVikGetALicense => ResourceManager.GetString("zaltaVikGetALicense", Culture) ?? "zaltaVikGetALicense";

	public static string zaltaVikInOrderToContinue => ResourceManager.GetString("zaltaVikInOrderToContinue", Culture) ?? "zaltaVikInOrderToContinue";

	public static string zaltaVikLicense => ResourceManager.GetString("zaltaVikLicense", Culture) ?? "zaltaVikLicense";

	public static string zaltaVikLicenseBanned => ResourceManager.GetString("zaltaVikLicenseBanned", Culture) ?? "zaltaVikLicenseBanned";

	public static string zaltaVikLicenseHasReached => ResourceManager.GetString("zaltaVikLicenseHasReached", Culture) ?? "zaltaVikLicenseHasReached";

	public static string zaltaVikLicensingServer => ResourceManager.GetString("zaltaVikLicensingServer", Culture) ?? "zaltaVikLicensingServer";

	public static string zaltaVikLicensingServer1 => ResourceManager.GetString("zaltaVikLicensingServer1", Culture) ?? "zaltaVikLicensingServer1";

	public static string zaltaVikMissingFields => ResourceManager.GetString("zaltaVikMissingFields", Culture) ?? "zaltaVikMissingFields";

	public static string zaltaVikOnceYouHaveRenewed => ResourceManager.GetString("zaltaVikOnceYouHaveRenewed", Culture) ?? "zaltaVikOnceYouHaveRenewed";

	public static string zaltaVikProblemHasOccurred => ResourceManager.GetString("zaltaVikProblemHasOccurred", Culture) ?? "zaltaVikProblemHasOccurred";

	public static string zaltaVikProvidedActivationKeyNotValid => ResourceManager.GetString("zaltaVikProvidedActivationKeyNotValid", Culture) ?? "zaltaVikProvidedActivationKeyNotValid";

	public static string zaltaVikReactivate => ResourceManager.GetString("zaltaVikReactivate", Culture) ?? "zaltaVikReactivate";

	public static string zaltaVikRenewLicense => ResourceManager.GetString("zaltaVikRenewLicense", Culture) ?? "zaltaVikRenewLicense";

	public static string zaltaVikRestrictedFeatureAI => ResourceManager.GetString("zaltaVikRestrictedFeatureAI", Culture) ?? "zaltaVikRestrictedFeatureAI";

	public static string zaltaVikRestrictedFeatureAttachmentsView => ResourceManager.GetString("zaltaVikRestrictedFeatureAttachmentsView", Culture) ?? "zaltaVikRestrictedFeatureAttachmentsView";

	public static string zaltaVikRestrictedFeatureMailTracking => ResourceManager.GetString("zaltaVikRestrictedFeatureMailTracking", Culture) ?? "zaltaVikRestrictedFeatureMailTracking";

	public static string zaltaVikRestrictedFeatureNotes => ResourceManager.GetString("zaltaVikRestrictedFeatureNotes", Culture) ?? "zaltaVikRestrictedFeatureNotes";

	public static string zaltaVikRestrictedFeatureProfileManager => ResourceManager.GetString("zaltaVikRestrictedFeatureProfileManager", Culture) ?? "zaltaVikRestrictedFeatureProfileManager";

	public static string zaltaVikRestrictedFeatureQuickActions => ResourceManager.GetString("zaltaVikRestrictedFeatureQuickActions", Culture) ?? "zaltaVikRestrictedFeatureQuickActions";

	public static string zaltaVikRestrictedFeatureQuickNote => ResourceManager.GetString("zaltaVikRestrictedFeatureQuickNote", Culture) ?? "zaltaVikRestrictedFeatureQuickNote";

	public static string zaltaVikRestrictedFeatureQuickTextLibrary => ResourceManager.GetString("zaltaVikRestrictedFeatureQuickTextLibrary", Culture) ?? "zaltaVikRestrictedFeatureQuickTextLibrary";

	public static string zaltaVikRestrictedFeatureSendLater => ResourceManager.GetString("zaltaVikRestrictedFeatureSendLater", Culture) ?? "zaltaVikRestrictedFeatureSendLater";

	public static string zaltaVikRestrictedFeatureSignatureLibrary => ResourceManager.GetString("zaltaVikRestrictedFeatureSignatureLibrary", Culture) ?? "zaltaVikRestrictedFeatureSignatureLibrary";

	public static string zaltaVikRestrictedFeatureSnooze => ResourceManager.GetString("zaltaVikRestrictedFeatureSnooze", Culture) ?? "zaltaVikRestrictedFeatureSnooze";

	public static string zaltaVikRestrictedFeatureThreadView => ResourceManager.GetString("zaltaVikRestrictedFeatureThreadView", Culture) ?? "zaltaVikRestrictedFeatureThreadView";

	public static string zaltaVikRestrictedFeatureUndoSend => ResourceManager.GetString("zaltaVikRestrictedFeatureUndoSend", Culture) ?? "zaltaVikRestrictedFeatureUndoSend";

	public static string zaltaVikRestrictedFeatureWatchForReply => ResourceManager.GetString("zaltaVikRestrictedFeatureWatchForReply", Culture) ?? "zaltaVikRestrictedFeatureWatchForReply";

	public static string zaltaVikRestrictionsStoredInDatabase => ResourceManager.GetString("zaltaVikRestrictionsStoredInDatabase", Culture) ?? "zaltaVikRestrictionsStoredInDatabase";

	public static string zaltaVikRetrievedLicenseIsInvalid => ResourceManager.GetString("zaltaVikRetrievedLicenseIsInvalid", Culture) ?? "zaltaVikRetrievedLicenseIsInvalid";

	public static string zaltaVikSkip => ResourceManager.GetString("zaltaVikSkip", Culture) ?? "zaltaVikSkip";

	public static string zaltaVikSubscriptionStoredInDatabase => ResourceManager.GetString("zaltaVikSubscriptionStoredInDatabase", Culture) ?? "zaltaVikSubscriptionStoredInDatabase";

	public static string zaltaVikTaskDialogAccountCountRestrictionDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogAccountCountRestrictionDescriptionLine", Culture) ?? "zaltaVikTaskDialogAccountCountRestrictionDescriptionLine";

	public static string zaltaVikTaskDialogAddAccountCountRestrictionMoreInformationWithBrandNameAndCount => ResourceManager.GetString("zaltaVikTaskDialogAddAccountCountRestrictionMoreInformationWithBrandNameAndCount", Culture) ?? "zaltaVikTaskDialogAddAccountCountRestrictionMoreInformationWithBrandNameAndCount";

	public static string zaltaVikTaskDialogAIButtonBuyAIAddOn => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyAIAddOn", Culture) ?? "zaltaVikTaskDialogAIButtonBuyAIAddOn";

	public static string zaltaVikTaskDialogAIButtonBuyAICancel => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyAICancel", Culture) ?? "zaltaVikTaskDialogAIButtonBuyAICancel";

	public static string zaltaVikTaskDialogAIButtonBuyExtraCredits => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyExtraCredits", Culture) ?? "zaltaVikTaskDialogAIButtonBuyExtraCredits";

	public static string zaltaVikTaskDialogAIButtonBuyLicense => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyLicense", Culture) ?? "zaltaVikTaskDialogAIButtonBuyLicense";

	public static string zaltaVikTaskDialogAIButtonContinueTrial => ResourceManager.GetString("zaltaVikTaskDialogAIButtonContinueTrial", Culture) ?? "zaltaVikTaskDialogAIButtonContinueTrial";

	public static string zaltaVikTaskDialogAIRestrictedMissingAddonDescription => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedMissingAddonDescription", Culture) ?? "zaltaVikTaskDialogAIRestrictedMissingAddonDescription";

	public static string zaltaVikTaskDialogAIRestrictedMissingAddonTitle => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedMissingAddonTitle", Culture) ?? "zaltaVikTaskDialogAIRestrictedMissingAddonTitle";

	public static string zaltaVikTaskDialogAIRestrictedOutOfTokensDescription => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedOutOfTokensDescription", Culture) ?? "zaltaVikTaskDialogAIRestrictedOutOfTokensDescription";

	public static string zaltaVikTaskDialogAIRestrictedOutOfTokensTitle => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedOutOfTokensTitle", Culture) ?? "zaltaVikTaskDialogAIRestrictedOutOfTokensTitle";

	public static string zaltaVikTaskDialogAIRestrictedTrialOutOfTokensDescription => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedTrialOutOfTokensDescription", Culture) ?? "zaltaVikTaskDialogAIRestrictedTrialOutOfTokensDescription";

	public static string zaltaVikTaskDialogAIRestrictedTrialOutOfTokensTitle => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedTrialOutOfTokensTitle", Culture) ?? "zaltaVikTaskDialogAIRestrictedTrialOutOfTokensTitle";

	public static string zaltaVikTaskDialogDemoExpiredDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogDemoExpiredDescriptionLine", Culture) ?? "zaltaVikTaskDialogDemoExpiredDescriptionLine";

	public static string zaltaVikTaskDialogDemoExpiredMoreInformationWithBrandName => ResourceManager.GetString("zaltaVikTaskDialogDemoExpiredMoreInformationWithBrandName", Culture) ?? "zaltaVikTaskDialogDemoExpiredMoreInformationWithBrandName";

	public static string zaltaVikTaskDialogDemoExpiredTitle => ResourceManager.GetString("zaltaVikTaskDialogDemoExpiredTitle", Culture) ?? "zaltaVikTaskDialogDemoExpiredTitle";

	public static string zaltaVikTaskDialogFeatureRestrictedDescriptionLineWithFeature => ResourceManager.GetString("zaltaVikTaskDialogFeatureRestrictedDescriptionLineWithFeature", Culture) ?? "zaltaVikTaskDialogFeatureRestrictedDescriptionLineWithFeature";

	public static string zaltaVikTaskDialogFeatureRestrictedMoreInformation => ResourceManager.GetString("zaltaVikTaskDialogFeatureRestrictedMoreInformation", Culture) ?? "zaltaVikTaskDialogFeatureRestrictedMoreInformation";

	public static string zaltaVikTaskDialogFeatureRestrictedTitle => ResourceManager.GetString("zaltaVikTaskDialogFeatureRestrictedTitle", Culture) ?? "zaltaVikTaskDialogFeatureRestrictedTitle";

	public static string zaltaVikTaskDialogNoLicenseFoundDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogNoLicenseFoundDescriptionLine", Culture) ?? "zaltaVikTaskDialogNoLicenseFoundDescriptionLine";

	public static string zaltaVikTaskDialogNoLicenseMoreInformationWithBrandName => ResourceManager.GetString("zaltaVikTaskDialogNoLicenseMoreInformationWithBrandName", Culture) ?? "zaltaVikTaskDialogNoLicenseMoreInformationWithBrandName";

	public static string zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLine", Culture) ?? "zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLine";

	public static string zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLineMoreInformationWithBrandName => ResourceManager.GetString("zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLineMoreInformationWithBrandName", Culture) ?? "zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLineMoreInformationWithBrandName";

	public static string zaltaVikTaskDialogProLicenseTrialExpiredTitle => ResourceManager.GetString("zaltaVikTaskDialogProLicenseTrialExpiredTitle", Culture) ?? "zaltaVikTaskDialogProLicenseTrialExpiredTitle";

	public static string zaltaVikThisSituation => ResourceManager.GetString("zaltaVikThisSituation", Culture) ?? "zaltaVikThisSituation";

	public static string zaltaVikThisVersion => ResourceManager.GetString("zaltaVikThisVersion", Culture) ?? "zaltaVikThisVersion";

	public static string zaltaVikUnableToContact1 => ResourceManager.GetString("zaltaVikUnableToContact1", Culture) ?? "zaltaVikUnableToContact1";

	public static string zaltaVikUnableToContact2 => ResourceManager.GetString("zaltaVikUnableToContact2", Culture) ?? "zaltaVikUnableToContact2";

	public static string zaltaVikWorkOffline => ResourceManager.GetString("zaltaVikWorkOffline", Culture) ?? "zaltaVikWorkOffline";
}
