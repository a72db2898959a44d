/*
 * Serves localized strings for printing, such as print-preview captions, sort and style names,
 * zoom options and printer errors, through static properties. Each property looks up its key in a
 * ResourceManager created lazily from the "MailClient.Resources.Printing_base" embedded resources.
 * All lookups share the culture set through Culture and fall back to the thread's UI culture while
 * it is null.
 */
namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Printing_base
{
	/// <summary>
	/// Created on first access and reused afterwards, so the resource set is located only once.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Printing_base()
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
				// The base name must match the embedded resource's manifest name; otherwise the
				// first lookup throws MissingManifestResourceException.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Printing_base", typeof(Printing_base).Assembly);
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
	/// Every property re-reads its key on each access. A key found in no culture, neutral resources
	/// included, yields null.
	/// </summary>
	internal static string CannotPrintNoPrinter => ResourceManager.GetString("CannotPrintNoPrinter", resourceCulture);
	internal static string Category => ResourceManager.GetString("Category", resourceCulture);
	/// <summary>
	/// Completed2 and Start2 are keys in their own right; Start2 is not derived from Start, and
	/// each must exist separately in the resource file.
	/// </summary>
	internal static string Completed2 => ResourceManager.GetString("Completed2", resourceCulture);
	internal static string End => ResourceManager.GetString("End", resourceCulture);
	internal static string Events => ResourceManager.GetString("Events", resourceCulture);
	internal static string Location => ResourceManager.GetString("Location", resourceCulture);
	internal static string MultipleCalendars => ResourceManager.GetString("MultipleCalendars", resourceCulture);
	internal static string MultipleFolders => ResourceManager.GetString("MultipleFolders", resourceCulture);
	/// <summary>
	/// Keys are matched character for character and case-sensitively, so the resource entry must
	/// carry exactly the spelling used in this literal.
	/// </summary>
	internal static string NoPritner => ResourceManager.GetString("NoPritner", resourceCulture);
	internal static string PageNum => ResourceManager.GetString("PageNum", resourceCulture);
	internal static string PDFFile => ResourceManager.GetString("PDFFile", resourceCulture);
	internal static string PercentCompleted => ResourceManager.GetString("PercentCompleted", resourceCulture);
	internal static string PreparingToPrint => ResourceManager.GetString("PreparingToPrint", resourceCulture);
	internal static string SortDue => ResourceManager.GetString("SortDue", resourceCulture);
	internal static string SortLocation => ResourceManager.GetString("SortLocation", resourceCulture);
	internal static string SortPercentage => ResourceManager.GetString("SortPercentage", resourceCulture);
	internal static string SortStart => ResourceManager.GetString("SortStart", resourceCulture);
	internal static string Start => ResourceManager.GetString("Start", resourceCulture);
	internal static string Start2 => ResourceManager.GetString("Start2", resourceCulture);
	internal static string StyleDetailView => ResourceManager.GetString("StyleDetailView", resourceCulture);
	internal static string StyleTableView => ResourceManager.GetString("StyleTableView", resourceCulture);
	internal static string Tasks => ResourceManager.GetString("Tasks", resourceCulture);
	internal static string UnSpecified => ResourceManager.GetString("UnSpecified", resourceCulture);
	internal static string ZoomFitToPage => ResourceManager.GetString("ZoomFitToPage", resourceCulture);
	internal static string ZoomFitToWidth => ResourceManager.GetString("ZoomFitToWidth", resourceCulture);
}
