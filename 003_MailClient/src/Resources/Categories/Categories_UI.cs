namespace MailClient.Resources.Categories;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Categories_UI
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Categories_UI()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Categories.Categories_UI", typeof(Categories_UI).Assembly);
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

	internal static string CategoryBoxCommaOrSemicolonInName => ResourceManager.GetString("CategoryBoxCommaOrSemicolonInName", resourceCulture);
	internal static string CategoryBoxEmptyCaption => ResourceManager.GetString("CategoryBoxEmptyCaption", resourceCulture);
	internal static string CategoryBoxEmptyText => ResourceManager.GetString("CategoryBoxEmptyText", resourceCulture);
	internal static string CategoryBoxNoTypeCaption => ResourceManager.GetString("CategoryBoxNoTypeCaption", resourceCulture);
	internal static string CategoryBoxNoTypeText => ResourceManager.GetString("CategoryBoxNoTypeText", resourceCulture);
	internal static string CategoryFormCaption => ResourceManager.GetString("CategoryFormCaption", resourceCulture);
}
