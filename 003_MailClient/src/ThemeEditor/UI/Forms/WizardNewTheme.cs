/*
 * A dialog, built in code, that picks the theme a new theme starts from: either an entry of a
 * fixed list of built-in themes or a theme file. Double-clicking the list and pressing OK both go
 * through Accept. Accept turns the choice into an IColorTheme, stores it in NewTheme and closes
 * the dialog with OK. An empty path, a load error or a null theme leaves the dialog open. Callers
 * read NewTheme once ShowDialog has returned OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Forms;

/// <summary>
/// Chooses what a new theme starts from: one of the built-in themes of the application, or a
/// theme file.
/// </summary>
public class WizardNewTheme : Form
{
	/// <summary>
	/// Each entry pairs the key passed to ThemeSettingsLoader with the name shown in the list. List
	/// positions match array indexes, so Accept maps SelectedIndex straight to a key; for example,
	/// index 2 ("Classic") gives "system".
	/// </summary>
	private static readonly (string key, string name)[] builtInThemes =
	{
		("light", "Light"), ("dark", "Dark"), ("system", "Classic"), ("arctic", "Arctic"), ("mystic", "Mystic"),
		("pink", "Pink"), ("bordeaux", "Bordeaux"), ("bluelight", "Blue light"), ("redeffect", "Red effect"),
		("aqua", "Aqua"), ("industry", "Industry"), ("yellow", "Yellow jacket"), ("green", "Green"),
		("rose", "Rose"), ("viola", "Viola"),
	};

	private readonly RadioButton radioBuiltIn;
	private readonly ListBox listThemes;
	private readonly RadioButton radioFile;
	private readonly TextBox textFile;
	private readonly Button buttonBrowse;
	private readonly Button buttonOk;
	private readonly Button buttonCancel;

	public WizardNewTheme()
	{
		Text = "New theme";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = ShowInTaskbar = false;
		AutoScaleMode = AutoScaleMode.Dpi;
		ClientSize = new Size(400, 340);

		radioBuiltIn = new RadioButton { Text = "Start from a theme of the application:", AutoSize = true, Location = new Point(12, 12), Checked = true };
		listThemes = new ListBox { Location = new Point(30, 36), Size = new Size(358, 190), IntegralHeight = false };
		foreach ((string key, string name) in builtInThemes)
			listThemes.Items.Add(name);
		// The first theme is preselected, so OK works without touching the list.
		listThemes.SelectedIndex = 0;
		listThemes.DoubleClick += (s, e) => Accept();

		radioFile = new RadioButton { Text = Resources.UI.WizardFromFileDescriptionSMTheme, AutoSize = true, Location = new Point(12, 236) };
		textFile = new TextBox { Location = new Point(30, 260), Size = new Size(270, 23), Enabled = false };
		buttonBrowse = new Button { Text = "Browse...", Location = new Point(306, 259), Size = new Size(82, 25), Enabled = false };
		buttonBrowse.Click += ButtonBrowse_Click;
		// Both radio buttons share the form as their container, so checking one unchecks the other
		// and this handler runs either way.
		radioFile.CheckedChanged += (s, e) =>
		{
			textFile.Enabled = buttonBrowse.Enabled = radioFile.Checked;
			listThemes.Enabled = !radioFile.Checked;
		};

		buttonOk = new Button { Text = "OK", Location = new Point(226, 303), Size = new Size(78, 27) };
		buttonOk.Click += (s, e) => Accept();
		// Cancel closes through its DialogResult and never reaches Accept, so NewTheme stays null.
		buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(310, 303), Size = new Size(78, 27) };
		// AcceptButton routes Enter to buttonOk's Click, so Enter also goes through Accept.
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;

		Controls.AddRange(new Control[] { radioBuiltIn, listThemes, radioFile, textFile, buttonBrowse, buttonOk, buttonCancel });
	}

	/// <summary>
	/// The theme the new theme starts from (null until the dialog was confirmed).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IColorTheme? NewTheme { get; private set; }

	private void ButtonBrowse_Click(object? sender, EventArgs e)
	{
		using (var dialog = new OpenFileDialog { Filter = string.Format("{0}|*.emtheme", Resources.UI.ThemeFiles) })
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
				textFile.Text = dialog.FileName;
		}
	}

	private void Accept()
	{
		IColorTheme? theme;
		if (radioFile.Checked)
		{
			// With no path, the dialog stays open without a message.
			if (string.IsNullOrWhiteSpace(textFile.Text))
				return;
			try
			{
				theme = SerializableColorTheme.LoadFromFile(textFile.Text);
			}
			catch (Exception ex)
			{
				// The dialog stays open after the error, so another file can be chosen.
				MessageBox.Show(this, string.Format(Resources.UI.ErrorWhenLoadingTheme, ex.Message), Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}
		else
		{
			// A SelectedIndex of -1 (no selection) falls back to index 0, the first theme.
			int index = Math.Max(0, listThemes.SelectedIndex);
			theme = ThemeSettingsLoader.GetBuiltInTheme(builtInThemes[index].key);
		}
		// A null theme from either source keeps the dialog open.
		if (theme == null)
			return;
		NewTheme = theme;
		DialogResult = DialogResult.OK;
		Close();
	}
}
