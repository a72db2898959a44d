namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Classification_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Classification_base()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Classification_base", typeof(Classification_base).Assembly);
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

	internal static string SomeUnclassifiedMessagesInfobarAll => ResourceManager.GetString("SomeUnclassifiedMessagesInfobarAll", resourceCulture);
	internal static string SomeUnclassifiedMessagesInfobarAllPrimary => ResourceManager.GetString("SomeUnclassifiedMessagesInfobarAllPrimary", resourceCulture);
	internal static string SomeUnclassifiedMessagesInfobarPrimary => ResourceManager.GetString("SomeUnclassifiedMessagesInfobarPrimary", resourceCulture);
}
