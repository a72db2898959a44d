/*
 * Chooses the startup theme from settings and builds theme objects either from a theme file or
 * from a built-in key. When any of these steps yields no theme, the branding default is used.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Resources.UI;
using MailClient.Utils;

namespace MailClient.UI.Themes;

public class ThemeSettingsLoader : IThemeSettingsLoader
{
	public static readonly string FileThemeType = "file";

	/// <summary>
	/// With no settings, the classic theme is set and the registry is left alone. Otherwise the
	/// style key is also written to the registry first.
	/// </summary>
	public void InitTheme()
	{
		if (Program.Settings == null)
		{
			ThemeManager.Instance.SetActiveColorTheme(new ClassicColorTheme());
			return;
		}

		string text = Program.Settings.ThemeStyle;
		RegistrySettings.SetValue("ThemeStyle", text, null);

		IColorTheme colorTheme = null;
		// The "file" style loads only if the stored path exists. Any other value is looked up as a
		// built-in key.
		if (text == FileThemeType)
		{
			string text2 = Program.Settings.ThemePath;
			if (File.Exists(text2))
			{
				colorTheme = LoadThemeFromFile(text2);
			}
		}
		else
		{
			colorTheme = GetBuiltInTheme(text);
		}

		// An unknown key, a missing file or a failed load all lead to the branding default.
		if (colorTheme == null)
		{
			colorTheme = BrandingUtils.GetDefaultColorTheme();
		}

		ThemeManager.Instance.SetActiveColorTheme(colorTheme);
	}

	/// <summary>
	/// Returns null if the file is missing. A load error is shown to the user in a message box and
	/// also gives null, so the caller can fall back.
	/// </summary>
	public static IColorTheme LoadThemeFromFile(string path)
	{
		if (File.Exists(path))
		{
			IColorTheme result = null;
			try
			{
				result = SerializableColorTheme.LoadFromFile(path);
			}
			catch (Exception ex)
			{
				MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.UI.Forms.ErrorOccurredWhenLoadingThemeFile, ex.Message), MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return result;
		}

		return null;
	}

	/// <summary>
	/// "light" and "dark" return shared instances, while the other keys build a new theme on each
	/// call. "system" maps to ClassicColorTheme. An unknown key gives null.
	/// </summary>
	public static IColorTheme GetBuiltInTheme(string key)
	{
		switch (key)
		{
			case "system":
				return new ClassicColorTheme();
			case "arctic":
				return new ArcticColorTheme();
			case "mystic":
				return new MysticColorTheme();
			case "pink":
				return new PinkColorTheme();
			case "bordeaux":
				return new BordeauxColorTheme();
			case "light":
				return DefaultColorTheme.Instance;
			case "dark":
				return DarkColorTheme.Instance;
			case "bluelight":
				return new BlueLightColorTheme();
			case "redeffect":
				return new RedEffectColorTheme();
			case "aqua":
				return new AquaColorTheme();
			case "industry":
				return new IndustryColorTheme();
			case "yellow":
				return new YellowJacketColorTheme();
			case "green":
				return new GreenColorTheme();
			case "rose":
				return new RoseColorTheme();
			case "viola":
				return new ViolaColorTheme();
			default:
				return null;
		}
	}
}
