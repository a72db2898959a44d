namespace MailClient.Schedule.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class UI_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal UI_base()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Schedule.Resources.UI_base", typeof(UI_base).Assembly);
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

	internal static string NoTitle => ResourceManager.GetString("NoTitle", resourceCulture);
	internal static string PleaseWaitOnlineMeetingTitle => ResourceManager.GetString("PleaseWaitOnlineMeetingTitle", resourceCulture);
	internal static string ReplyWithoutComment => ResourceManager.GetString("ReplyWithoutComment", resourceCulture);
	internal static string SendReply => ResourceManager.GetString("SendReply", resourceCulture);
}
