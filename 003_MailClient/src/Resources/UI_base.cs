/*
 * Exposes localized UI strings as static properties. Each property passes a fixed key and the
 * class-wide culture to one lazily created ResourceManager, which reads the resources embedded in
 * this assembly under the base name MailClient.Resources.UI_base. Every property reaches the
 * manager through the ResourceManager getter rather than through the field, so the first string
 * read is what creates the manager. Culture writes the same field that every lookup reads, so
 * setting it redirects all later reads from this class. Left null, lookups follow the calling
 * thread's CurrentUICulture. Nothing is cached here except the manager itself.
 */
namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class UI_base
{
	/// <summary>
	/// Null until the ResourceManager getter first runs, which happens on the first read of any
	/// string property. Code in this class should go through that getter instead of reading this
	/// field, or it may see null.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Null until Culture is assigned. A null culture passed to GetString makes the lookup use the
	/// current thread's CurrentUICulture. An assigned value overrides that for the properties of
	/// this class alone, because every resource class keeps a field of its own.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	/// <summary>
	/// No instance is ever needed to read a string, since every member is static; an instance made
	/// here carries no state.
	/// </summary>
	internal UI_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		// Builds the manager on the first read and hands back the stored instance on every later
		// read.
		get
		{
			// ReferenceEquals compares the reference itself, so no overloaded equality operator
			// takes part in the null test.
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The base name must equal the name of the embedded resources in the assembly of
				// UI_base. When neither the requested culture nor the neutral resources can be
				// found, GetString throws MissingManifestResourceException rather than returning
				// null.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI_base", typeof(UI_base).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		// Returns only the value last assigned, which is null by default. It does not report the
		// culture a lookup resolves to, because null stands for the thread's CurrentUICulture at
		// the moment of the lookup.
		get => resourceCulture;
		// Takes effect on the very next property read, since no string is cached here. For
		// example, after Culture is set to a French CultureInfo, reading Subject asks for the
		// French entry. If that key has no French value, the manager falls back through parent
		// cultures to the neutral resources.
		set => resourceCulture = value;
	}

	/// <summary>
	/// Each property makes a fresh GetString call with its key and resourceCulture on every read.
	/// GetString returns null when the key exists in no culture, the neutral resources included, so
	/// a missing entry reaches the caller as a null string rather than an exception.
	/// </summary>
	internal static string AccountIcon => ResourceManager.GetString("AccountIcon", resourceCulture);
	/// <summary>
	/// The key is a string literal, not nameof, so renaming a property leaves its key unchanged.
	/// Every key in this class equals its property name character for character, and that match has
	/// to be kept by hand.
	/// </summary>
	internal static string AccountName => ResourceManager.GetString("AccountName", resourceCulture);
	/// <summary>
	/// Keys are compared case-sensitively, because this class never turns on the manager's
	/// IgnoreCase. A key must therefore match the resource entry's casing exactly.
	/// </summary>
	internal static string All => ResourceManager.GetString("All", resourceCulture);
	internal static string Anniversary => ResourceManager.GetString("Anniversary", resourceCulture);
	/// <summary>
	/// Properties are listed alphabetically, ignoring case. So PGPKeyImport sits between Percent
	/// and Prefix, and SMimeKeyImport sits between Size and Snoozed. Following that order shows
	/// where a new key belongs.
	/// </summary>
	internal static string AskEnableLocalFoldersNotes => ResourceManager.GetString("AskEnableLocalFoldersNotes", resourceCulture);
	internal static string AskModifyEmail => ResourceManager.GetString("AskModifyEmail", resourceCulture);
	internal static string AskRemoveContact => ResourceManager.GetString("AskRemoveContact", resourceCulture);
	internal static string AssistantsName => ResourceManager.GetString("AssistantsName", resourceCulture);
	internal static string AssistantsPhone => ResourceManager.GetString("AssistantsPhone", resourceCulture);
	internal static string Attachment => ResourceManager.GetString("Attachment", resourceCulture);
	internal static string Avatar => ResourceManager.GetString("Avatar", resourceCulture);
	internal static string BankAccount => ResourceManager.GetString("BankAccount", resourceCulture);
	/// <summary>
	/// The first read for a given culture makes the manager load that culture's resource set. Later
	/// reads for the same culture reuse the loaded set, so only the first lookup per culture pays
	/// for the load.
	/// </summary>
	internal static string Birthday => ResourceManager.GetString("Birthday", resourceCulture);
	internal static string BrowseChannelsAccountOffline => ResourceManager.GetString("BrowseChannelsAccountOffline", resourceCulture);
	internal static string CalendarRequestURI => ResourceManager.GetString("CalendarRequestURI", resourceCulture);
	internal static string CalendarURI => ResourceManager.GetString("CalendarURI", resourceCulture);
	internal static string CannotCreateSearchFolderFromSearchFolder => ResourceManager.GetString("CannotCreateSearchFolderFromSearchFolder", resourceCulture);
	internal static string CannotSaveItemIntoSpecifiedFolder => ResourceManager.GetString("CannotSaveItemIntoSpecifiedFolder", resourceCulture);
	internal static string CarPhone => ResourceManager.GetString("CarPhone", resourceCulture);
	internal static string CertificateImportTitle => ResourceManager.GetString("CertificateImportTitle", resourceCulture);
	internal static string Children => ResourceManager.GetString("Children", resourceCulture);
	internal static string Classification => ResourceManager.GetString("Classification", resourceCulture);
	internal static string Comment => ResourceManager.GetString("Comment", resourceCulture);
	internal static string Company => ResourceManager.GetString("Company", resourceCulture);
	internal static string CompanyPhone => ResourceManager.GetString("CompanyPhone", resourceCulture);
	internal static string Completed => ResourceManager.GetString("Completed", resourceCulture);
	internal static string CompletedCheckbox => ResourceManager.GetString("CompletedCheckbox", resourceCulture);
	internal static string ConnectionFailedCaption => ResourceManager.GetString("ConnectionFailedCaption", resourceCulture);
	internal static string Created => ResourceManager.GetString("Created", resourceCulture);
	internal static string DeleteContact => ResourceManager.GetString("DeleteContact", resourceCulture);
	internal static string DeleteRecurringEvent => ResourceManager.GetString("DeleteRecurringEvent", resourceCulture);
	internal static string DeleteRecurringTask => ResourceManager.GetString("DeleteRecurringTask", resourceCulture);
	/// <summary>
	/// This property only fetches the stored text and passes no arguments. Any substitution into
	/// that text is left to the caller.
	/// </summary>
	internal static string DeletingAccountWillAlsoDeleteNUnsentMessages => ResourceManager.GetString("DeletingAccountWillAlsoDeleteNUnsentMessages", resourceCulture);
	internal static string Delivered => ResourceManager.GetString("Delivered", resourceCulture);
	internal static string Department => ResourceManager.GetString("Department", resourceCulture);
	internal static string Description => ResourceManager.GetString("Description", resourceCulture);
	internal static string DiskFull => ResourceManager.GetString("DiskFull", resourceCulture);
	internal static string DiskFullTitle => ResourceManager.GetString("DiskFullTitle", resourceCulture);
	internal static string DoTheSameForAllOtherItemsCount => ResourceManager.GetString("DoTheSameForAllOtherItemsCount", resourceCulture);
	internal static string Due => ResourceManager.GetString("Due", resourceCulture);
	internal static string DueFuture => ResourceManager.GetString("DueFuture", resourceCulture);
	internal static string DuePast => ResourceManager.GetString("DuePast", resourceCulture);
	internal static string Email => ResourceManager.GetString("Email", resourceCulture);
	/// <summary>
	/// Email, Email2 and Email3 are three separate keys with three separate entries. The trailing
	/// digit is part of the key, so Email2 is not derived from Email in any way.
	/// </summary>
	internal static string Email2 => ResourceManager.GetString("Email2", resourceCulture);
	internal static string Email2DisplayAs => ResourceManager.GetString("Email2DisplayAs", resourceCulture);
	internal static string Email3 => ResourceManager.GetString("Email3", resourceCulture);
	internal static string Email3DisplayAs => ResourceManager.GetString("Email3DisplayAs", resourceCulture);
	internal static string EmailDisplayAs => ResourceManager.GetString("EmailDisplayAs", resourceCulture);
	internal static string End => ResourceManager.GetString("End", resourceCulture);
	internal static string ErrorTitle => ResourceManager.GetString("ErrorTitle", resourceCulture);
	internal static string ErrorWhenSaving => ResourceManager.GetString("ErrorWhenSaving", resourceCulture);
	internal static string Fax => ResourceManager.GetString("Fax", resourceCulture);
	internal static string FeedbackSubject => ResourceManager.GetString("FeedbackSubject", resourceCulture);
	internal static string FileAs => ResourceManager.GetString("FileAs", resourceCulture);
	internal static string Flag => ResourceManager.GetString("Flag", resourceCulture);
	internal static string Folder => ResourceManager.GetString("Folder", resourceCulture);
	internal static string FolderHide => ResourceManager.GetString("FolderHide", resourceCulture);
	internal static string FolderShow => ResourceManager.GetString("FolderShow", resourceCulture);
	internal static string FolderShowIfUnread => ResourceManager.GetString("FolderShowIfUnread", resourceCulture);
	internal static string FolderVisibility => ResourceManager.GetString("FolderVisibility", resourceCulture);
	internal static string FolderWasntSynchronized => ResourceManager.GetString("FolderWasntSynchronized", resourceCulture);
	internal static string ForwardingRecurringEventDescription => ResourceManager.GetString("ForwardingRecurringEventDescription", resourceCulture);
	internal static string ForwardinRecurringEventTitle => ResourceManager.GetString("ForwardinRecurringEventTitle", resourceCulture);
	internal static string FreebusyURL => ResourceManager.GetString("FreebusyURL", resourceCulture);
	internal static string From => ResourceManager.GetString("From", resourceCulture);
	internal static string FullName => ResourceManager.GetString("FullName", resourceCulture);
	internal static string Gender => ResourceManager.GetString("Gender", resourceCulture);
	internal static string GetVIPSupportMenuItem => ResourceManager.GetString("GetVIPSupportMenuItem", resourceCulture);
	internal static string GivenName => ResourceManager.GetString("GivenName", resourceCulture);
	/// <summary>
	/// The text is read through the same resourceCulture as every other property here, so one
	/// Culture assignment changes this value together with all its neighbours.
	/// </summary>
	internal static string GloballyOverriddenUIFont => ResourceManager.GetString("GloballyOverriddenUIFont", resourceCulture);
	internal static string HasAttachment => ResourceManager.GetString("HasAttachment", resourceCulture);
	internal static string Hobbies => ResourceManager.GetString("Hobbies", resourceCulture);
	internal static string HomeAddressCity => ResourceManager.GetString("HomeAddressCity", resourceCulture);
	internal static string HomeAddressCountry => ResourceManager.GetString("HomeAddressCountry", resourceCulture);
	internal static string HomeAddressCounty => ResourceManager.GetString("HomeAddressCounty", resourceCulture);
	internal static string HomeAddressMailingName => ResourceManager.GetString("HomeAddressMailingName", resourceCulture);
	internal static string HomeAddressStreet => ResourceManager.GetString("HomeAddressStreet", resourceCulture);
	internal static string HomeAddressZip => ResourceManager.GetString("HomeAddressZip", resourceCulture);
	internal static string HomeFax => ResourceManager.GetString("HomeFax", resourceCulture);
	internal static string HomePhone => ResourceManager.GetString("HomePhone", resourceCulture);
	internal static string HomePhone2 => ResourceManager.GetString("HomePhone2", resourceCulture);
	internal static string Icon => ResourceManager.GetString("Icon", resourceCulture);
	internal static string Import => ResourceManager.GetString("Import", resourceCulture);
	/// <summary>
	/// IsARecurring1DoYouWant, IsARecurring2DoYouWant and their NoFutureButton counterparts are
	/// four independent keys. Each one is read on its own, and none is built from another.
	/// </summary>
	internal static string IsARecurring1DoYouWant => ResourceManager.GetString("IsARecurring1DoYouWant", resourceCulture);
	internal static string IsARecurring1DoYouWantNoFutureButton => ResourceManager.GetString("IsARecurring1DoYouWantNoFutureButton", resourceCulture);
	internal static string IsARecurring2DoYouWant => ResourceManager.GetString("IsARecurring2DoYouWant", resourceCulture);
	internal static string IsARecurring2DoYouWantNoFutureButton => ResourceManager.GetString("IsARecurring2DoYouWantNoFutureButton", resourceCulture);
	internal static string JobTitle => ResourceManager.GetString("JobTitle", resourceCulture);
	internal static string Languages => ResourceManager.GetString("Languages", resourceCulture);
	/// <summary>
	/// A caller that keeps a returned string holds the text of the culture in force when it read
	/// it. That text does not follow a later Culture change; only a new read of the property picks
	/// up the new culture.
	/// </summary>
	internal static string Loading => ResourceManager.GetString("Loading", resourceCulture);
	internal static string Location => ResourceManager.GetString("Location", resourceCulture);
	internal static string ManagersName => ResourceManager.GetString("ManagersName", resourceCulture);
	internal static string ManagersPhone => ResourceManager.GetString("ManagersPhone", resourceCulture);
	internal static string MenuHelpDumpHeap => ResourceManager.GetString("MenuHelpDumpHeap", resourceCulture);
	internal static string MenuHelpOpenLogDirectory => ResourceManager.GetString("MenuHelpOpenLogDirectory", resourceCulture);
	internal static string MenuHelpProfile => ResourceManager.GetString("MenuHelpProfile", resourceCulture);
	internal static string MessageCount => ResourceManager.GetString("MessageCount", resourceCulture);
	internal static string MiddleName => ResourceManager.GetString("MiddleName", resourceCulture);
	internal static string MobilePhone => ResourceManager.GetString("MobilePhone", resourceCulture);
	internal static string Nickname => ResourceManager.GetString("Nickname", resourceCulture);
	internal static string NoTitle => ResourceManager.GetString("NoTitle", resourceCulture);
	internal static string Office => ResourceManager.GetString("Office", resourceCulture);
	/// <summary>
	/// The trailing 0 belongs to the key string itself. The lookup matches it as written and
	/// attaches no meaning to it.
	/// </summary>
	internal static string OpeningRecurring0 => ResourceManager.GetString("OpeningRecurring0", resourceCulture);
	internal static string OtherAddressCity => ResourceManager.GetString("OtherAddressCity", resourceCulture);
	internal static string OtherAddressCountry => ResourceManager.GetString("OtherAddressCountry", resourceCulture);
	internal static string OtherAddressCounty => ResourceManager.GetString("OtherAddressCounty", resourceCulture);
	internal static string OtherAddressMailingName => ResourceManager.GetString("OtherAddressMailingName", resourceCulture);
	internal static string OtherAddressStreet => ResourceManager.GetString("OtherAddressStreet", resourceCulture);
	internal static string OtherAddressZip => ResourceManager.GetString("OtherAddressZip", resourceCulture);
	internal static string OtherIM => ResourceManager.GetString("OtherIM", resourceCulture);
	internal static string OtherInstanceRunningAsDifferentUser => ResourceManager.GetString("OtherInstanceRunningAsDifferentUser", resourceCulture);
	internal static string OtherPhone => ResourceManager.GetString("OtherPhone", resourceCulture);
	internal static string Percent => ResourceManager.GetString("Percent", resourceCulture);
	internal static string PGPKeyImport => ResourceManager.GetString("PGPKeyImport", resourceCulture);
	internal static string Prefix => ResourceManager.GetString("Prefix", resourceCulture);
	internal static string Preview => ResourceManager.GetString("Preview", resourceCulture);
	internal static string Priority => ResourceManager.GetString("Priority", resourceCulture);
	internal static string Profession => ResourceManager.GetString("Profession", resourceCulture);
	/// <summary>
	/// While Culture is null, two threads whose UI cultures differ can receive different text from
	/// this same property at the same time.
	/// </summary>
	internal static string Received => ResourceManager.GetString("Received", resourceCulture);
	internal static string Recurring => ResourceManager.GetString("Recurring", resourceCulture);
	internal static string ReferredBy => ResourceManager.GetString("ReferredBy", resourceCulture);
	internal static string Reminder => ResourceManager.GetString("Reminder", resourceCulture);
	internal static string Replied => ResourceManager.GetString("Replied", resourceCulture);
	internal static string Salutation => ResourceManager.GetString("Salutation", resourceCulture);
	internal static string SearchTooManyFolders => ResourceManager.GetString("SearchTooManyFolders", resourceCulture);
	internal static string SendingDelayedTo => ResourceManager.GetString("SendingDelayedTo", resourceCulture);
	internal static string Sent => ResourceManager.GetString("Sent", resourceCulture);
	internal static string Size => ResourceManager.GetString("Size", resourceCulture);
	internal static string SMimeKeyImport => ResourceManager.GetString("SMimeKeyImport", resourceCulture);
	internal static string Snoozed => ResourceManager.GetString("Snoozed", resourceCulture);
	internal static string Spouse => ResourceManager.GetString("Spouse", resourceCulture);
	internal static string Start => ResourceManager.GetString("Start", resourceCulture);
	internal static string StartFuture => ResourceManager.GetString("StartFuture", resourceCulture);
	internal static string StartPast => ResourceManager.GetString("StartPast", resourceCulture);
	internal static string Status => ResourceManager.GetString("Status", resourceCulture);
	/// <summary>
	/// An empty Culture assignment is not the same as null. Assigning CultureInfo.InvariantCulture,
	/// for example, pins every lookup to the invariant culture, which GetString resolves to the
	/// neutral resources.
	/// </summary>
	internal static string Subject => ResourceManager.GetString("Subject", resourceCulture);
	internal static string Suffix => ResourceManager.GetString("Suffix", resourceCulture);
	internal static string Surname => ResourceManager.GetString("Surname", resourceCulture);
	internal static string Tag => ResourceManager.GetString("Tag", resourceCulture);
	internal static string TheDueDateYouEnteredOccurs => ResourceManager.GetString("TheDueDateYouEnteredOccurs", resourceCulture);
	internal static string TheEndDateYouEnteredOccurs => ResourceManager.GetString("TheEndDateYouEnteredOccurs", resourceCulture);
	internal static string ThisAndFuture => ResourceManager.GetString("ThisAndFuture", resourceCulture);
	internal static string ThisOccurrence => ResourceManager.GetString("ThisOccurrence", resourceCulture);
	internal static string Title => ResourceManager.GetString("Title", resourceCulture);
	internal static string To => ResourceManager.GetString("To", resourceCulture);
	internal static string Updated => ResourceManager.GetString("Updated", resourceCulture);
	/// <summary>
	/// A null result from a missing key is returned unchanged. Code that formats or displays the
	/// text should allow for null.
	/// </summary>
	internal static string WarningFolderReadOnly => ResourceManager.GetString("WarningFolderReadOnly", resourceCulture);
	internal static string WebPage => ResourceManager.GetString("WebPage", resourceCulture);
	internal static string WebPage2 => ResourceManager.GetString("WebPage2", resourceCulture);
	internal static string WebPage3 => ResourceManager.GetString("WebPage3", resourceCulture);
	internal static string WorkAddressCity => ResourceManager.GetString("WorkAddressCity", resourceCulture);
	internal static string WorkAddressCountry => ResourceManager.GetString("WorkAddressCountry", resourceCulture);
	internal static string WorkAddressCounty => ResourceManager.GetString("WorkAddressCounty", resourceCulture);
	internal static string WorkAddressMailingName => ResourceManager.GetString("WorkAddressMailingName", resourceCulture);
	internal static string WorkAddressStreet => ResourceManager.GetString("WorkAddressStreet", resourceCulture);
	internal static string WorkAddressZip => ResourceManager.GetString("WorkAddressZip", resourceCulture);
	internal static string WorkPhone => ResourceManager.GetString("WorkPhone", resourceCulture);
	/// <summary>
	/// Like every property above it, this one repeats the manager call on each read. It keeps no
	/// earlier result, even for the same culture.
	/// </summary>
	internal static string WorkPhone2 => ResourceManager.GetString("WorkPhone2", resourceCulture);
}
