namespace MailClient.Import;

public partial class Dbx
{
	/// <summary>The resources of the Outlook Express import.</summary>
	public static class Resources
	{
		/// <summary>A strongly-typed resource class, for looking up localized strings, etc.</summary>
		internal static class Dbx
		{
			private static global::System.Resources.ResourceManager resourceMan;

			private static global::System.Globalization.CultureInfo resourceCulture;

			/// <summary>Returns the cached ResourceManager instance used by this class.</summary>
			internal static global::System.Resources.ResourceManager ResourceManager
			{
				get
				{
					if (object.ReferenceEquals(resourceMan, null))
					{
						resourceMan = new global::System.Resources.ResourceManager("MailClient.Import.Dbx.Resources.Dbx", typeof(MailClient.Import.Dbx).Assembly);
					}
					return resourceMan;
				}
			}

			/// <summary>Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.</summary>
			internal static global::System.Globalization.CultureInfo Culture
			{
				get => resourceCulture;
				set => resourceCulture = value;
			}

			internal static string CannotFindOutlookExpress => ResourceManager.GetString("CannotFindOutlookExpress", resourceCulture);
			internal static string CouldNotFindFile => ResourceManager.GetString("CouldNotFindFile", resourceCulture);
			internal static string CannotOpenOutlookExpress => ResourceManager.GetString("CannotOpenOutlookExpress", resourceCulture);
			internal static string CouldNotOpenFile => ResourceManager.GetString("CouldNotOpenFile", resourceCulture);
		}
	}
}
