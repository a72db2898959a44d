using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// The sample form of the theme preview; it can be drawn as the focused (active) form although
/// it has no focus, so the colours of active forms can be seen.
/// </summary>
public class FormGeneral : BorderlessForm
{
	private bool forcedFocus;
	private Color? inactiveHeaderColor;

	public FormGeneral()
	{
		Text = "Form";
		Size = new Size(300, 200);
		var label = new Label { Text = "Label", AutoSize = true, Location = new Point(12, 12) };
		var textBox = new TextBox { Text = "Text box", Location = new Point(12, 36), Width = 200 };
		var button = new Button { Text = "Button", AutoSize = true, Location = new Point(12, 66) };
		Controls.AddRange(new Control[] { label, textBox, button });
	}

	/// <summary>
	/// Draws the form as the active form: while set, its header has the active colour although the
	/// form has no focus.
	/// </summary>
	[DefaultValue(false)]
	public bool ForcedFocus
	{
		get => forcedFocus;
		set
		{
			if (forcedFocus == value)
				return;
			forcedFocus = value;
			if (value)
				ForceActiveHeader();
			else if (inactiveHeaderColor.HasValue)
			{
				InactiveHeaderColor = inactiveHeaderColor.Value;
				inactiveHeaderColor = null;
			}
		}
	}

	private void ForceActiveHeader()
	{
		if (ActiveHeaderColor.A == 0)
			return;
		inactiveHeaderColor = InactiveHeaderColor;
		InactiveHeaderColor = ActiveHeaderColor;
	}

	protected override void OnThemeSet()
	{
		// A new theme sets both header colours; the forced one is applied again.
		inactiveHeaderColor = null;
		if (forcedFocus)
			ForceActiveHeader();
		base.OnThemeSet();
	}
}
