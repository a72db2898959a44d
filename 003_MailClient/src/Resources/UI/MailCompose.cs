namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class MailCompose
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal MailCompose()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.MailCompose", typeof(MailCompose).Assembly);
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

	internal static string AttachmentLimitInEmail => ResourceManager.GetString("AttachmentLimitInEmail", resourceCulture);
	internal static string AttachmentLimitInEmailDescription => ResourceManager.GetString("AttachmentLimitInEmailDescription", resourceCulture);
	internal static string LargeEmail => ResourceManager.GetString("LargeEmail", resourceCulture);
	internal static string YouAreSendingALargeAttachmentInEmailServerLimit => ResourceManager.GetString("YouAreSendingALargeAttachmentInEmailServerLimit", resourceCulture);
	internal static string YouAreSendingALargeEmail => ResourceManager.GetString("YouAreSendingALargeEmail", resourceCulture);
}
