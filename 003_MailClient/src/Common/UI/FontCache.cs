using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;

namespace MailClient.Common.UI;

/// <summary>
/// Creates fonts and keeps them, so that the same font is not created again and again. The
/// returned fonts are shared: callers must not dispose them.
/// </summary>
public static class FontCache
{
	private static readonly object syncRoot = new object();
	private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();
	private static HashSet<string> installedFamilies;

	public static Font CreateFont(this string familyName, float size)
	{
		return CreateFont(familyName, size, FontStyle.Regular, GraphicsUnit.Point);
	}

	public static Font CreateFont(this string familyName, float size, FontStyle style)
	{
		return CreateFont(familyName, size, style, GraphicsUnit.Point);
	}

	public static Font CreateFont(this string familyName, float size, FontStyle style, GraphicsUnit unit)
	{
		string key = string.Join("|", familyName, size.ToString("R", CultureInfo.InvariantCulture), ((int)style).ToString(CultureInfo.InvariantCulture), ((int)unit).ToString(CultureInfo.InvariantCulture));
		lock (syncRoot)
		{
			if (!fonts.TryGetValue(key, out Font font))
			{
				font = new Font(familyName, size, style, unit);
				fonts[key] = font;
			}
			return font;
		}
	}

	public static Font CreateFont(this FontFamily family, float size)
	{
		return CreateFont(family.Name, size, FontStyle.Regular, GraphicsUnit.Point);
	}

	public static Font CreateFont(this FontFamily family, float size, FontStyle style)
	{
		return CreateFont(family.Name, size, style, GraphicsUnit.Point);
	}

	public static Font CreateFont(this FontFamily family, float size, FontStyle style, GraphicsUnit unit)
	{
		return CreateFont(family.Name, size, style, unit);
	}

	/// <summary>
	/// The font with another style.
	/// </summary>
	public static Font CreateFont(Font prototype, FontStyle style)
	{
		return CreateFont(prototype.FontFamily.Name, prototype.Size, style, prototype.Unit);
	}

	/// <summary>
	/// Parses a font written by FontConverter ("Segoe UI, 9pt, style=Bold"); the family and size
	/// given here replace the parsed ones when they are set. Returns null for an unreadable text.
	/// </summary>
	public static Font CreateFontFromString(string text, string familyName, float? size)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		Font parsed;
		try
		{
			parsed = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(text);
		}
		catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is FormatException)
		{
			return null;
		}
		if (parsed == null)
		{
			return null;
		}
		using (parsed)
		{
			return CreateFont(familyName ?? parsed.FontFamily.Name, size ?? parsed.Size, parsed.Style, parsed.Unit);
		}
	}

	public static bool FontsEqual(Font a, Font b)
	{
		if (ReferenceEquals(a, b))
		{
			return true;
		}
		if (a == null || b == null)
		{
			return false;
		}
		return a.FontFamily.Name == b.FontFamily.Name && Math.Abs(a.SizeInPoints - b.SizeInPoints) < 0.01f && a.Style == b.Style;
	}

	/// <summary>
	/// The font that GDI text rendering really uses for the font: a synthetic semibold family
	/// that GDI does not know falls back to the bold base family.
	/// </summary>
	public static Font GetFontUsedByTextRenderer(Font font)
	{
		string name = font.FontFamily.Name;
		if (IsInstalled(name))
		{
			return font;
		}
		string baseName = RemoveSemiboldSuffix(name);
		if (baseName != name && IsInstalled(baseName))
		{
			return CreateFont(baseName, font.Size, font.Style | FontStyle.Bold, font.Unit);
		}
		return font;
	}

	/// <summary>
	/// Rounds a font size to half points.
	/// </summary>
	public static float RoundSize(float size)
	{
		return (float)(Math.Round(size * 2, MidpointRounding.AwayFromZero) / 2);
	}

	/// <summary>
	/// Whether a semibold variant of the family is installed, and its family name.
	/// </summary>
	public static bool SemiboldFontExists(string familyName, out string semiboldFamilyName)
	{
		foreach (string candidate in new[] { familyName + " Semibold", familyName + " SemiBold", familyName + " Semi Bold", familyName + " Medium" })
		{
			if (IsInstalled(candidate))
			{
				semiboldFamilyName = candidate;
				return true;
			}
		}
		semiboldFamilyName = null;
		return false;
	}

	/// <summary>
	/// The semibold variant of the font, or its bold style where no semibold family is installed.
	/// </summary>
	public static Font TryCreateSemiboldFont(Font font)
	{
		return TryCreateSemiboldFont(font.FontFamily.Name, font.Size, font.Unit);
	}

	public static Font TryCreateSemiboldFont(this string familyName, float size)
	{
		return TryCreateSemiboldFont(familyName, size, GraphicsUnit.Point);
	}

	private static Font TryCreateSemiboldFont(string familyName, float size, GraphicsUnit unit)
	{
		if (SemiboldFontExists(RemoveSemiboldSuffix(familyName), out string semibold))
		{
			return CreateFont(semibold, size, FontStyle.Regular, unit);
		}
		return CreateFont(familyName, size, FontStyle.Bold, unit);
	}

	private static string RemoveSemiboldSuffix(string name)
	{
		foreach (string suffix in new[] { " Semibold", " SemiBold", " Semi Bold", " Medium" })
		{
			if (name.EndsWith(suffix, StringComparison.Ordinal))
			{
				return name.Substring(0, name.Length - suffix.Length);
			}
		}
		return name;
	}

	private static bool IsInstalled(string familyName)
	{
		lock (syncRoot)
		{
			if (installedFamilies == null)
			{
				using (var collection = new InstalledFontCollection())
				{
					installedFamilies = new HashSet<string>(collection.Families.Select(f => f.Name), StringComparer.OrdinalIgnoreCase);
				}
			}
			return installedFamilies.Contains(familyName);
		}
	}
}
