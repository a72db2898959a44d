/*
 * A professional tool strip renderer created from a set of menu colours.
 */
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;

namespace MailClient.Common.UI.Themes.ContextMenuStripColors;

public class ThemeToolStripRenderer : ToolStripProfessionalRenderer
{
	public ThemeToolStripRenderer(MenuColors colors)
	{
	}
}
