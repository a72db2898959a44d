/*
 * Serves localized licensing and feature-restriction messages as static string properties, each a
 * direct lookup of one key through a shared ResourceManager. That manager is built on first access
 * from the "MailClient.Resources.Licensing_base" resources in this assembly. Callers may pin a
 * culture through Culture; otherwise each lookup follows the thread's UI culture at the moment of
 * the read. The class holds no per-instance state: both fields are static and every property reads
 * through them.
 */
namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Licensing_base
{
	/// <summary>
	/// Starts as null and is filled by the ResourceManager getter on first use. After that it is
	/// returned unchanged, so every property shares one manager and its cache of loaded resource
	/// sets.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Null until Culture is assigned; a null culture tells GetString to use CurrentUICulture. When
	/// a culture such as fr-CA is set, a lookup tries fr-CA, then fr, then the neutral resources,
	/// and returns the first entry found.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	/// <summary>
	/// Every member is static, so an instance created through this constructor adds nothing that
	/// the static properties do not already give.
	/// </summary>
	internal Licensing_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// Only the first call builds the manager; later calls skip straight to the return.
			// Because the field is never reset, changing Culture afterwards does not rebuild
			// anything.
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The string names the embedded resource, and the assembly comes from
				// typeof(Licensing_base). Satellite assemblies for other cultures are searched
				// relative to that assembly. A mismatch in the name shows up as
				// MissingManifestResourceException on the first lookup, not here.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Licensing_base", typeof(Licensing_base).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		// Assigning this affects only reads made after the assignment. Strings that callers have
		// already fetched keep the language they were resolved in.
		get => resourceCulture;
		set => resourceCulture = value;
	}

	/// <summary>
	/// Each property re-runs GetString on every read and caches nothing of its own. A key that
	/// exists in no culture, neutral included, returns null rather than throwing.
	/// </summary>
	internal static string DemoWillExpire => ResourceManager.GetString("DemoWillExpire", resourceCulture);
	internal static string LicenseIsNotValid => ResourceManager.GetString("LicenseIsNotValid", resourceCulture);
	/// <summary>
	/// The string literal duplicates the property name but is the only part the lookup uses.
	/// Renaming the property leaves the lookup intact, while changing the literal needs a matching
	/// change in the resource file.
	/// </summary>
	internal static string ZaltavexThereIsNoValid => ResourceManager.GetString("ZaltavexThereIsNoValid", resourceCulture);
	internal static string ZaltavexYourLicenseIsValid => ResourceManager.GetString("ZaltavexYourLicenseIsValid", resourceCulture);
	internal static string ZaltavexYourTrialWill => ResourceManager.GetString("ZaltavexYourTrialWill", resourceCulture);
	/// <summary>
	/// Returns the stored text exactly as it is. No formatting or substitution happens here, so any
	/// values a message needs are inserted by the caller.
	/// </summary>
	internal static string zaltaVikActivateLicense => ResourceManager.GetString("zaltaVikActivateLicense", resourceCulture);
	internal static string zaltaVikAIFeatureRestrictedDescription => ResourceManager.GetString("zaltaVikAIFeatureRestrictedDescription", resourceCulture);
	internal static string zaltaVikAIFeatureRestrictedTitle => ResourceManager.GetString("zaltaVikAIFeatureRestrictedTitle", resourceCulture);
	internal static string zaltaVikBuyProLicense => ResourceManager.GetString("zaltaVikBuyProLicense", resourceCulture);
	internal static string zaltaVikDoesntHave => ResourceManager.GetString("zaltaVikDoesntHave", resourceCulture);
	internal static string zaltaVikGetALicense => ResourceManager.GetString("zaltaVikGetALicense", resourceCulture);
	internal static string zaltaVikInOrderToContinue => ResourceManager.GetString("zaltaVikInOrderToContinue", resourceCulture);
	internal static string zaltaVikLicense => ResourceManager.GetString("zaltaVikLicense", resourceCulture);
	internal static string zaltaVikLicenseBanned => ResourceManager.GetString("zaltaVikLicenseBanned", resourceCulture);
	internal static string zaltaVikLicenseHasReached => ResourceManager.GetString("zaltaVikLicenseHasReached", resourceCulture);
	internal static string zaltaVikLicensingServer => ResourceManager.GetString("zaltaVikLicensingServer", resourceCulture);
	/// <summary>
	/// zaltaVikLicensingServer and zaltaVikLicensingServer1 are two separate keys. Each is resolved
	/// on its own, and one does not fall back to the other.
	/// </summary>
	internal static string zaltaVikLicensingServer1 => ResourceManager.GetString("zaltaVikLicensingServer1", resourceCulture);
	internal static string zaltaVikMissingFields => ResourceManager.GetString("zaltaVikMissingFields", resourceCulture);
	internal static string zaltaVikOnceYouHaveRenewed => ResourceManager.GetString("zaltaVikOnceYouHaveRenewed", resourceCulture);
	internal static string zaltaVikProblemHasOccurred => ResourceManager.GetString("zaltaVikProblemHasOccurred", resourceCulture);
	internal static string zaltaVikProvidedActivationKeyNotValid => ResourceManager.GetString("zaltaVikProvidedActivationKeyNotValid", resourceCulture);
	internal static string zaltaVikReactivate => ResourceManager.GetString("zaltaVikReactivate", resourceCulture);
	internal static string zaltaVikRenewLicense => ResourceManager.GetString("zaltaVikRenewLicense", resourceCulture);
	/// <summary>
	/// Each restricted-feature entry is its own key, with no shared template. Adding another
	/// feature entry therefore takes both a resource entry and a property written in this same
	/// form.
	/// </summary>
	internal static string zaltaVikRestrictedFeatureAI => ResourceManager.GetString("zaltaVikRestrictedFeatureAI", resourceCulture);
	internal static string zaltaVikRestrictedFeatureAttachmentsView => ResourceManager.GetString("zaltaVikRestrictedFeatureAttachmentsView", resourceCulture);
	internal static string zaltaVikRestrictedFeatureMailTracking => ResourceManager.GetString("zaltaVikRestrictedFeatureMailTracking", resourceCulture);
	internal static string zaltaVikRestrictedFeatureNotes => ResourceManager.GetString("zaltaVikRestrictedFeatureNotes", resourceCulture);
	internal static string zaltaVikRestrictedFeatureProfileManager => ResourceManager.GetString("zaltaVikRestrictedFeatureProfileManager", resourceCulture);
	internal static string zaltaVikRestrictedFeatureQuickActions => ResourceManager.GetString("zaltaVikRestrictedFeatureQuickActions", resourceCulture);
	internal static string zaltaVikRestrictedFeatureQuickNote => ResourceManager.GetString("zaltaVikRestrictedFeatureQuickNote", resourceCulture);
	internal static string zaltaVikRestrictedFeatureQuickTextLibrary => ResourceManager.GetString("zaltaVikRestrictedFeatureQuickTextLibrary", resourceCulture);
	internal static string zaltaVikRestrictedFeatureSendLater => ResourceManager.GetString("zaltaVikRestrictedFeatureSendLater", resourceCulture);
	internal static string zaltaVikRestrictedFeatureSignatureLibrary => ResourceManager.GetString("zaltaVikRestrictedFeatureSignatureLibrary", resourceCulture);
	internal static string zaltaVikRestrictedFeatureSnooze => ResourceManager.GetString("zaltaVikRestrictedFeatureSnooze", resourceCulture);
	internal static string zaltaVikRestrictedFeatureThreadView => ResourceManager.GetString("zaltaVikRestrictedFeatureThreadView", resourceCulture);
	internal static string zaltaVikRestrictedFeatureUndoSend => ResourceManager.GetString("zaltaVikRestrictedFeatureUndoSend", resourceCulture);
	internal static string zaltaVikRestrictedFeatureWatchForReply => ResourceManager.GetString("zaltaVikRestrictedFeatureWatchForReply", resourceCulture);
	internal static string zaltaVikRestrictionsStoredInDatabase => ResourceManager.GetString("zaltaVikRestrictionsStoredInDatabase", resourceCulture);
	internal static string zaltaVikRetrievedLicenseIsInvalid => ResourceManager.GetString("zaltaVikRetrievedLicenseIsInvalid", resourceCulture);
	internal static string zaltaVikSkip => ResourceManager.GetString("zaltaVikSkip", resourceCulture);
	internal static string zaltaVikSubscriptionStoredInDatabase => ResourceManager.GetString("zaltaVikSubscriptionStoredInDatabase", resourceCulture);
	/// <summary>
	/// The task-dialog entries are plain lookups like the rest. Where a name mentions a brand name,
	/// count or account type, this property still hands back the unformatted resource text.
	/// </summary>
	internal static string zaltaVikTaskDialogAccountCountRestrictionDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogAccountCountRestrictionDescriptionLine", resourceCulture);
	internal static string zaltaVikTaskDialogAddAccountCountRestrictionMoreInformationWithBrandNameAndCount => ResourceManager.GetString("zaltaVikTaskDialogAddAccountCountRestrictionMoreInformationWithBrandNameAndCount", resourceCulture);
	/// <summary>
	/// Button captions for the AI dialogs are separate keys, so each caption can be translated on
	/// its own.
	/// </summary>
	internal static string zaltaVikTaskDialogAIButtonBuyAIAddOn => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyAIAddOn", resourceCulture);
	internal static string zaltaVikTaskDialogAIButtonBuyAICancel => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyAICancel", resourceCulture);
	internal static string zaltaVikTaskDialogAIButtonBuyExtraCredits => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyExtraCredits", resourceCulture);
	internal static string zaltaVikTaskDialogAIButtonBuyLicense => ResourceManager.GetString("zaltaVikTaskDialogAIButtonBuyLicense", resourceCulture);
	internal static string zaltaVikTaskDialogAIButtonContinueTrial => ResourceManager.GetString("zaltaVikTaskDialogAIButtonContinueTrial", resourceCulture);
	internal static string zaltaVikTaskDialogAIRestrictedMissingAddonDescription => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedMissingAddonDescription", resourceCulture);
	internal static string zaltaVikTaskDialogAIRestrictedMissingAddonTitle => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedMissingAddonTitle", resourceCulture);
	internal static string zaltaVikTaskDialogAIRestrictedOutOfTokensDescription => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedOutOfTokensDescription", resourceCulture);
	internal static string zaltaVikTaskDialogAIRestrictedOutOfTokensTitle => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedOutOfTokensTitle", resourceCulture);
	internal static string zaltaVikTaskDialogAIRestrictedTrialOutOfTokensDescription => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedTrialOutOfTokensDescription", resourceCulture);
	internal static string zaltaVikTaskDialogAIRestrictedTrialOutOfTokensTitle => ResourceManager.GetString("zaltaVikTaskDialogAIRestrictedTrialOutOfTokensTitle", resourceCulture);
	/// <summary>
	/// The property name and key string must stay identical for the pattern to hold; GetString
	/// matches the literal, not the member name.
	/// </summary>
	internal static string zaltaVikTaskDialogChatRestrictionMoreInformationWithBrandNameAndAccountTyp => ResourceManager.GetString("zaltaVikTaskDialogChatRestrictionMoreInformationWithBrandNameAndAccountTyp", resourceCulture);
	internal static string zaltaVikTaskDialogChatRestrictionTitle => ResourceManager.GetString("zaltaVikTaskDialogChatRestrictionTitle", resourceCulture);
	internal static string zaltaVikTaskDialogDemoExpiredDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogDemoExpiredDescriptionLine", resourceCulture);
	internal static string zaltaVikTaskDialogDemoExpiredMoreInformationWithBrandName => ResourceManager.GetString("zaltaVikTaskDialogDemoExpiredMoreInformationWithBrandName", resourceCulture);
	internal static string zaltaVikTaskDialogDemoExpiredTitle => ResourceManager.GetString("zaltaVikTaskDialogDemoExpiredTitle", resourceCulture);
	internal static string zaltaVikTaskDialogFeatureRestrictedDescriptionLineWithFeature => ResourceManager.GetString("zaltaVikTaskDialogFeatureRestrictedDescriptionLineWithFeature", resourceCulture);
	internal static string zaltaVikTaskDialogFeatureRestrictedMoreInformation => ResourceManager.GetString("zaltaVikTaskDialogFeatureRestrictedMoreInformation", resourceCulture);
	internal static string zaltaVikTaskDialogFeatureRestrictedTitle => ResourceManager.GetString("zaltaVikTaskDialogFeatureRestrictedTitle", resourceCulture);
	internal static string zaltaVikTaskDialogNoLicenseFoundDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogNoLicenseFoundDescriptionLine", resourceCulture);
	internal static string zaltaVikTaskDialogNoLicenseMoreInformationWithBrandName => ResourceManager.GetString("zaltaVikTaskDialogNoLicenseMoreInformationWithBrandName", resourceCulture);
	/// <summary>
	/// The three pro-trial keys are independent lookups; the class does not combine the title, the
	/// description line and the extra-information line.
	/// </summary>
	internal static string zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLine", resourceCulture);
	internal static string zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLineMoreInformationWithBrandName => ResourceManager.GetString("zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLineMoreInformationWithBrandName", resourceCulture);
	internal static string zaltaVikTaskDialogProLicenseTrialExpiredTitle => ResourceManager.GetString("zaltaVikTaskDialogProLicenseTrialExpiredTitle", resourceCulture);
	/// <summary>
	/// The translation-limit messages are split into hard-limit and license-limit pairs, each pair
	/// made of a description line and a more-information text, for four keys in total.
	/// </summary>
	internal static string zaltaVikTaskDialogTranslationHardLimitReachedDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogTranslationHardLimitReachedDescriptionLine", resourceCulture);
	internal static string zaltaVikTaskDialogTranslationHardLimitReachedMoreInformation => ResourceManager.GetString("zaltaVikTaskDialogTranslationHardLimitReachedMoreInformation", resourceCulture);
	internal static string zaltaVikTaskDialogTranslationLicenseLimitReachedDescriptionLine => ResourceManager.GetString("zaltaVikTaskDialogTranslationLicenseLimitReachedDescriptionLine", resourceCulture);
	internal static string zaltaVikTaskDialogTranslationLicenseLimitReachedMoreInformation => ResourceManager.GetString("zaltaVikTaskDialogTranslationLicenseLimitReachedMoreInformation", resourceCulture);
	internal static string zaltaVikThisSituation => ResourceManager.GetString("zaltaVikThisSituation", resourceCulture);
	internal static string zaltaVikThisVersion => ResourceManager.GetString("zaltaVikThisVersion", resourceCulture);
	/// <summary>
	/// zaltaVikUnableToContact1 and zaltaVikUnableToContact2 are separate entries, and any joining
	/// of the two is up to the caller.
	/// </summary>
	internal static string zaltaVikUnableToContact1 => ResourceManager.GetString("zaltaVikUnableToContact1", resourceCulture);
	internal static string zaltaVikUnableToContact2 => ResourceManager.GetString("zaltaVikUnableToContact2", resourceCulture);
	/// <summary>
	/// Like every other property, this one returns null if the key exists in no available resource
	/// set.
	/// </summary>
	internal static string zaltaVikWorkOffline => ResourceManager.GetString("zaltaVikWorkOffline", resourceCulture);
}
