/*
 * Serves the mail texts, such as file dialog labels, copy and move prompts, header lines and error
 * messages, as static string properties read by key from one embedded resource set. All properties
 * share one lazily created ResourceManager and one optional culture override. When no override is
 * set, each read follows the calling thread's UI culture.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Mail
{
	/// <summary>
	/// Created on the first property read and reused by all later ones; it is never reset.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Mail()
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
				// The base name ties this class to its embedded resource; if they stop matching,
				// every property read throws MissingManifestResourceException.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Mail", typeof(Mail).Assembly);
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
	/// Each key literal must match an entry in the resource file exactly; a key found in no culture
	/// makes its property return null rather than throw.
	/// </summary>
	internal static string ActionToPerform => ResourceManager.GetString("ActionToPerform", resourceCulture);
	internal static string ChoosingKeepBoth => ResourceManager.GetString("ChoosingKeepBoth", resourceCulture);
	internal static string CopyMails => ResourceManager.GetString("CopyMails", resourceCulture);
	internal static string EMLFile => ResourceManager.GetString("EMLFile", resourceCulture);
	internal static string EmSignature => ResourceManager.GetString("EmSignature", resourceCulture);
	/// <summary>
	/// This Error entry belongs to the Mail resource set only; the Error properties in Chat and
	/// ControlWidgetManager read their own sets and can differ.
	/// </summary>
	internal static string Error => ResourceManager.GetString("Error", resourceCulture);
	internal static string ErrorWhenSavingMessage => ResourceManager.GetString("ErrorWhenSavingMessage", resourceCulture);
	internal static string FileExists => ResourceManager.GetString("FileExists", resourceCulture);
	internal static string ForwardedOnHeader => ResourceManager.GetString("ForwardedOnHeader", resourceCulture);
	internal static string KeepBoth => ResourceManager.GetString("KeepBoth", resourceCulture);
	internal static string MoveMails => ResourceManager.GetString("MoveMails", resourceCulture);
	internal static string OpeningAttachment => ResourceManager.GetString("OpeningAttachment", resourceCulture);
	internal static string Overwrite => ResourceManager.GetString("Overwrite", resourceCulture);
	internal static string RepliedOnHeader => ResourceManager.GetString("RepliedOnHeader", resourceCulture);
	internal static string SavingAttachment => ResourceManager.GetString("SavingAttachment", resourceCulture);
	internal static string SavingFile => ResourceManager.GetString("SavingFile", resourceCulture);
	internal static string Skip => ResourceManager.GetString("Skip", resourceCulture);
	internal static string SyncState_Column => ResourceManager.GetString("SyncState_Column", resourceCulture);
	internal static string TemplateFile => ResourceManager.GetString("TemplateFile", resourceCulture);
	internal static string TheAttachmentCannotBeDownloaded => ResourceManager.GetString("TheAttachmentCannotBeDownloaded", resourceCulture);
	internal static string ThisItemHasBeenDeleted => ResourceManager.GetString("ThisItemHasBeenDeleted", resourceCulture);
}
