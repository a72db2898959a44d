/*
 * Serves localized mail-related strings, such as classification descriptions, send-button captions
 * and receipt text, through static properties. Each one looks up its key via a ResourceManager
 * that is built once, on first access, from the "MailClient.Resources.Mail_base" embedded
 * resources. The shared resourceCulture, when set through Culture, overrides the thread's UI
 * culture for every lookup in this class.
 */
namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Mail_base
{
	/// <summary>
	/// Filled lazily by the getter below and then shared by every property.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Null by default, which makes each lookup follow CurrentUICulture.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Mail_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				// If the base name does not match the embedded resource name, the first GetString
				// call throws MissingManifestResourceException.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Mail_base", typeof(Mail_base).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		set => resourceCulture = value;
	}

	/// <summary>
	/// The _Many and _One variants are separate keys. This class does not look at any count, so
	/// choosing between singular and plural text is left to the caller.
	/// </summary>
	internal static string MailClassificationDescription_Other_Many => ResourceManager.GetString("MailClassificationDescription_Other_Many", resourceCulture);
	internal static string MailClassificationDescription_Other_One => ResourceManager.GetString("MailClassificationDescription_Other_One", resourceCulture);
	internal static string MailClassificationDescription_Primary_Personal => ResourceManager.GetString("MailClassificationDescription_Primary_Personal", resourceCulture);
	internal static string MailClassificationDescription_Primary_PersonalAndOne => ResourceManager.GetString("MailClassificationDescription_Primary_PersonalAndOne", resourceCulture);
	internal static string MailClassificationDescription_Primary_PersonalOthers => ResourceManager.GetString("MailClassificationDescription_Primary_PersonalOthers", resourceCulture);
	internal static string SendButtonAsMassMail => ResourceManager.GetString("SendButtonAsMassMail", resourceCulture);
	internal static string SendButtonSendLaterAtDateTime => ResourceManager.GetString("SendButtonSendLaterAtDateTime", resourceCulture);
	/// <summary>
	/// Each delay has its own key; the caption is not built from a number.
	/// SendButtonSendLaterIn10Minutes always reads exactly that entry.
	/// </summary>
	internal static string SendButtonSendLaterIn10Minutes => ResourceManager.GetString("SendButtonSendLaterIn10Minutes", resourceCulture);
	internal static string SendButtonSendLaterIn1Minute => ResourceManager.GetString("SendButtonSendLaterIn1Minute", resourceCulture);
	internal static string SendButtonSendLaterIn2Minutes => ResourceManager.GetString("SendButtonSendLaterIn2Minutes", resourceCulture);
	internal static string SendButtonSendLaterIn3Minutes => ResourceManager.GetString("SendButtonSendLaterIn3Minutes", resourceCulture);
	internal static string SendButtonSendLaterIn5Minutes => ResourceManager.GetString("SendButtonSendLaterIn5Minutes", resourceCulture);
	internal static string SendButtonSendText => ResourceManager.GetString("SendButtonSendText", resourceCulture);
	internal static string ThisIsAReceiptForTheMailFullText => ResourceManager.GetString("ThisIsAReceiptForTheMailFullText", resourceCulture);
}
