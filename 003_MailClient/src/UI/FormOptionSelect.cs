/*
 * Builds a fixed dialog in code with two radio options, each shown as a picture, a bold title and
 * a description, plus an optional always-use box. Callers get it from Create, show it modally and
 * then read SelectedOption and AlwaysUse. The first option starts checked, so OK without a click
 * picks option 0.
 */
using System.Drawing;
using System.Windows.Forms;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI;

/// <summary>
/// Asks the user to pick one of two options, each with a title, a description and a picture,
/// optionally with "always use this choice".
/// </summary>
public class FormOptionSelect : Form
{
	private readonly RadioButton option1;
	private readonly RadioButton option2;
	private readonly CheckBox alwaysUse;

	private FormOptionSelect(string title, string caption,
		string option1Title, string option1Description, ImageList? option1Image,
		string option2Title, string option2Description, ImageList? option2Image,
		bool allowAlwaysUseCheckBox, bool alwaysUseChecked)
	{
		Text = title;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		// Rows: 0 caption, 1 and 2 the first option, 3 and 4 the second, 5 the always-use box, 6
		// the buttons; both columns size to their content.
		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		var captionLabel = new Label { Text = caption, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(3, 3, 3, 12) };
		layout.Controls.Add(captionLabel, 0, 0);
		layout.SetColumnSpan(captionLabel, 2);

		// AddOption fills the given row and the one below it, so the two options start two rows
		// apart.
		option1 = AddOption(layout, 1, option1Title, option1Description, option1Image);
		option2 = AddOption(layout, 3, option2Title, option2Description, option2Image);
		option1.Checked = true;

		// The box is hidden and unchecked when not allowed, and AlwaysUse also tests Visible, so
		// it reads false then.
		alwaysUse = new CheckBox { Text = "Always use this choice", AutoSize = true, Visible = allowAlwaysUseCheckBox, Checked = allowAlwaysUseCheckBox && alwaysUseChecked };
		layout.Controls.Add(alwaysUse, 0, 5);
		layout.SetColumnSpan(alwaysUse, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		layout.Controls.Add(buttons, 0, 6);
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>
	/// Puts the picture in column 0 across two rows, the bold radio in column 1 of the first row
	/// and the description under it, and returns the radio.
	/// </summary>
	private RadioButton AddOption(TableLayoutPanel layout, int row, string title, string description, ImageList? image)
	{
		// With no image list the picture box stays empty but still keeps its 32-pixel cell.
		var picture = new PictureBox
		{
			Size = new Size(32, 32),
			SizeMode = PictureBoxSizeMode.Zoom,
			Image = image?.GetSuitableImageForSize(new Size(32, 32)),
		};
		layout.Controls.Add(picture, 0, row);
		layout.SetRowSpan(picture, 2);

		// Both radios are children of the same table, so checking one unchecks the other.
		var radio = new RadioButton { Text = title, AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
		layout.Controls.Add(radio, 1, row);

		var text = new Label { Text = description, AutoSize = true, MaximumSize = new Size(360, 0), Margin = new Padding(20, 0, 3, 10) };
		// Clicking the description or the picture selects the option too, as clicking the title
		// does.
		text.Click += (s, e) => radio.Checked = true;
		picture.Click += (s, e) => radio.Checked = true;
		layout.Controls.Add(text, 1, row + 1);
		return radio;
	}

	/// <summary>
	/// A dialog for two options; show it with ShowDialog and read <see cref="SelectedOption"/>.
	/// </summary>
	public static FormOptionSelect Create(string title, string caption,
		string option1Title, string option1Description, ImageList? option1Image,
		string option2Title, string option2Description, ImageList? option2Image,
		bool allowAlwaysUseCheckBox = false, bool alwaysUseChecked = false)
	{
		return new FormOptionSelect(title, caption, option1Title, option1Description, option1Image,
			option2Title, option2Description, option2Image, allowAlwaysUseCheckBox, alwaysUseChecked);
	}

	/// <summary>The chosen option: 0 for the first, 1 for the second.</summary>
	public int SelectedOption => option2.Checked ? 1 : 0;

	/// <summary>Whether "always use this choice" was checked.</summary>
	public bool AlwaysUse => alwaysUse.Visible && alwaysUse.Checked;
}
