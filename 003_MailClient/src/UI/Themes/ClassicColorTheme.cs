using System.Drawing;

namespace MailClient.UI.Themes;

/// <summary>
/// The classic theme: the system's colours with the grey control face behind the main window's
/// panes, as classic desktop programs look.
/// </summary>
public class ClassicColorTheme : SystemColorTheme
{
	public override Color MainFormBackgroundStart => SystemColors.Control;

	public override Color MainFormBackgroundEnd => SystemColors.Control;

	public override Color MainFormHeader => SystemColors.Control;

	public override Color MainFormHeaderActive => SystemColors.Control;

	public override Color FormBackground => SystemColors.Control;

	public override Color FormForeground => SystemColors.ControlText;
}
