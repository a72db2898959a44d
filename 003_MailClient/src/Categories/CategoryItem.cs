using System.Drawing;
using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.Categories;

/// <summary>A category (tag) items can be marked with: its name, colour, keyboard shortcut and the kinds of items it applies to.</summary>
public class CategoryItem
{
	public CategoryItem(string name, string? displayName, int? color, int shortcut, ItemType parentTypes, IAccount? account)
	{
		Name = name;
		DisplayName = string.IsNullOrEmpty(displayName) ? name : displayName!;
		Color = color;
		Shortcut = shortcut;
		ParentTypes = parentTypes;
		Account = account;
	}

	/// <summary>The stored name; system categories start with a backslash.</summary>
	public string Name { get; }

	/// <summary>The name shown to the user.</summary>
	public string DisplayName { get; }

	/// <summary>The colour as 0xRRGGBB; null when the category has none.</summary>
	public int? Color { get; }

	/// <summary>The key combination (as Keys) that applies the category; 0 for none.</summary>
	public int Shortcut { get; }

	/// <summary>The kinds of items the category applies to.</summary>
	public ItemType ParentTypes { get; }

	/// <summary>The account the category is kept in; null for the application's own categories.</summary>
	public IAccount? Account { get; }

	public bool IsSystemCategory => Name.StartsWith("\\", StringComparison.Ordinal);

	/// <summary>The colour to draw; grey when the category has none.</summary>
	public System.Drawing.Color GetDrawingColor()
		=> TryGetDrawingColor(out var color) ? color : System.Drawing.Color.FromArgb(0x80, 0x80, 0x80);

	public bool TryGetDrawingColor(out System.Drawing.Color color)
	{
		if (Color is int rgb)
		{
			color = System.Drawing.Color.FromArgb(unchecked((int)0xff000000) | rgb);
			return true;
		}
		color = System.Drawing.Color.Empty;
		return false;
	}

	public override string ToString() => DisplayName;
}
