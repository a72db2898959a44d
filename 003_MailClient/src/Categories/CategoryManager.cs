namespace MailClient.Categories;

/// <summary>The categories of all accounts, read again whenever they change.</summary>
public class CategoryManager : IDisposable
{
	private readonly Func<IEnumerable<CategoryItem>> loadCategories;
	private IReadOnlyList<CategoryItem>? categories;

	/// <param name="loadCategories">Reads the categories from the accounts.</param>
	public CategoryManager(Func<IEnumerable<CategoryItem>> loadCategories)
	{
		this.loadCategories = loadCategories;
	}

	/// <summary>Raised after the categories were read again.</summary>
	public event EventHandler? CategoriesChanged;

	public IReadOnlyList<CategoryItem> GetInstanceList()
	{
		var list = categories;
		if (list == null)
		{
			list = loadCategories().ToList();
			categories = list;
		}
		return list;
	}

	/// <summary>The category applied by the key combination <paramref name="shortcut"/>; null when none is.</summary>
	public CategoryItem? GetCategory(int shortcut)
		=> shortcut == 0 ? null : GetInstanceList().FirstOrDefault(c => c.Shortcut == shortcut);

	/// <summary>Reads the categories again and tells the listeners.</summary>
	public void TriggerRefresh()
	{
		categories = null;
		CategoriesChanged?.Invoke(this, EventArgs.Empty);
	}

	private static readonly Random random = new();

	/// <summary>A random, not too dark nor too light colour (0xRRGGBB).</summary>
	public static int GetRandomColor()
	{
		lock (random)
			return FromHue(random.NextDouble() * 360);
	}

	/// <summary>A colour made from the name, always the same for the same name (0xRRGGBB).</summary>
	public static int GetPseudoRandomColor(string name)
	{
		unchecked
		{
			uint hash = 2166136261;
			foreach (char c in name ?? string.Empty)
				hash = (hash ^ char.ToLowerInvariant(c)) * 16777619;
			return FromHue(hash % 360);
		}
	}

	private static int FromHue(double hue)
	{
		const double saturation = 0.55, lightness = 0.55;
		double c = (1 - Math.Abs(2 * lightness - 1)) * saturation;
		double x = c * (1 - Math.Abs(hue / 60 % 2 - 1));
		double m = lightness - c / 2;
		(double r, double g, double b) = hue switch
		{
			< 60 => (c, x, 0d),
			< 120 => (x, c, 0d),
			< 180 => (0d, c, x),
			< 240 => (0d, x, c),
			< 300 => (x, 0d, c),
			_ => (c, 0d, x),
		};
		return ((int)((r + m) * 255) << 16) | ((int)((g + m) * 255) << 8) | (int)((b + m) * 255);
	}

	/// <summary>Forgets the categories read and the listeners.</summary>
	public void Dispose()
	{
		categories = null;
		CategoriesChanged = null;
	}
}
