/*
 * Builds a fixed-size dialog in code that asks for a theme name and a colour. The colour is kept
 * only in the colour button's BackColor, which starts at SteelBlue, and ThemeColor reads it back.
 * ThemeName returns the trimmed text, which is prefilled with the localized word for theme.
 * Callers read both properties after ShowDialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// Asks for the name and the colour of a theme made from one colour.
/// </summary>
public class FormCreateThemeFromColor : System.Windows.Forms.Form
{
	private readonly System.Windows.Forms.TextBox textName;
	private readonly Button buttonColor;

	public FormCreateThemeFromColor()
	{
		Text = Resources.UI.Forms.Theme;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(320, 110);

		var labelName = new Label { Text = Resources.UI.Forms.Name, AutoSize = true, Location = new Point(12, 15) };
		textName = new System.Windows.Forms.TextBox { Location = new Point(100, 12), Width = 208, Text = Resources.UI.Forms.Theme };
		buttonColor = new Button { Location = new Point(100, 40), Size = new Size(208, 24), BackColor = Color.SteelBlue, FlatStyle = FlatStyle.Flat };
		buttonColor.Click += buttonColor_Click;
		// Each button's DialogResult closes the modal form without a click handler, and
		// AcceptButton and CancelButton map Enter and Escape to these buttons.
		var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 76), Width = 75 };
		var buttonCancel = new Button { Text = Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(233, 76), Width = 75 };
		Controls.AddRange(new Control[] { labelName, textName, buttonColor, buttonOk, buttonCancel });
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;
	}

	/// <summary>The name the user gave the theme.</summary>
	public string ThemeName => textName.Text.Trim();

	/// <summary>The colour the theme is made from.</summary>
	public Color ThemeColor => buttonColor.BackColor;

	private void buttonColor_Click(object? sender, EventArgs e)
	{
		// The colour dialog opens at the current colour with the custom-colour panel shown, and
		// cancelling it leaves ThemeColor unchanged.
		using var dialog = new ColorDialog { Color = buttonColor.BackColor, FullOpen = true };
		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			buttonColor.BackColor = dialog.Color;
		}
	}
}
