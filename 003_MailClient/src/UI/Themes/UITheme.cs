/*
 * Holds a theme's display name, type key and preview image, which can be set only in the
 * constructor.
 */
using System.Drawing;

namespace MailClient.UI.Themes;

public class UITheme
{
	public string Name { get; private set; }

	public string Type { get; private set; }

	public Image Screenshot { get; private set; }

	public UITheme(string name, string type, Image screenshot)
	{
		Name = name;
		Type = type;
		Screenshot = screenshot;
	}
}
