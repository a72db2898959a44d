/*
 * Builds the list of built-in themes the user can pick from. The branding defaults come first,
 * then fixed entries. Each entry pairs a localized name, a type key and a preview image. Every
 * fixed key has a matching case in ThemeSettingsLoader.GetBuiltInTheme; "system" and "light" are
 * accepted there but are not added here.
 */
using System.Collections.Generic;
using System.Linq;
using MailClient.Resources.UI;

namespace MailClient.UI.Themes;

public static class ThemeUtils
{
	public static IList<UITheme> GetBuiltInThemes()
	{
		// ToList makes a new list on each call, so the Add calls below never change DefaultThemes.
		List<UITheme> list = BrandingUtils.DefaultThemes.ToList();
		list.Add(new UITheme(MailClient.Resources.UI.Forms.DarkTheme, "dark", Properties.Resources.screen_dark));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.Arctic, "arctic", Properties.Resources.screen_arctic));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.Mystic, "mystic", Properties.Resources.screen_mystic));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.Pink, "pink", Properties.Resources.screen_pink));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.Bordeaux, "bordeaux", Properties.Resources.screen_bordeaux));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.RedEffectTheme, "redeffect", Properties.Resources.screen_redeffect));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.BlueLightTheme, "bluelight", Properties.Resources.screen_bluelight));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.AquaTheme, "aqua", Properties.Resources.screen_aqua));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.IndustryTheme, "industry", Properties.Resources.screen_industry));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.YellowJacketTheme, "yellow", Properties.Resources.screen_yellow_jacket));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.GreenTheme, "green", Properties.Resources.screen_green));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.RoseTheme, "rose", Properties.Resources.screen_rose));
		list.Add(new UITheme(MailClient.Resources.UI.Forms.ViolaTheme, "viola", Properties.Resources.screen_viola));
		return list;
	}
}
