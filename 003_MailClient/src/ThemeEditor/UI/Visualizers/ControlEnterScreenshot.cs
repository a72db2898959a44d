using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.ThemeEditor.UI.Controls.GlobalVisualizer;

namespace MailClient.ThemeEditor.UI.Visualizers;

/// <summary>
/// Edits the screenshot of the theme: shows it and lets the user choose an image file (or remove
/// the screenshot).
/// </summary>
public class ControlEnterScreenshot : UserControl, IGlobalVisualizerControl
{
	private readonly PictureBox pictureBox;
	private readonly Button buttonBrowse;
	private readonly Button buttonClear;

	public ControlEnterScreenshot()
	{
		pictureBox = new PictureBox { Name = nameof(pictureBox), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle, Location = new Point(3, 3), Size = new Size(320, 200) };
		buttonBrowse = new Button { Name = nameof(buttonBrowse), Text = "Browse...", AutoSize = true, Location = new Point(3, 210) };
		buttonClear = new Button { Name = nameof(buttonClear), Text = "Remove", AutoSize = true, Location = new Point(100, 210) };
		buttonBrowse.Click += ButtonBrowse_Click;
		buttonClear.Click += (s, e) =>
		{
			Image = null;
			Changed?.Invoke(this, EventArgs.Empty);
		};
		Controls.AddRange(new Control[] { pictureBox, buttonBrowse, buttonClear });
		Size = new Size(330, 245);
	}

	/// <summary>
	/// Raised when the user chose another screenshot.
	/// </summary>
	public event EventHandler? Changed;

	/// <summary>
	/// The screenshot of the theme, or null.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Image? Image
	{
		get => pictureBox.Image;
		set
		{
			pictureBox.Image = value;
			buttonClear.Enabled = value != null;
		}
	}

	private void ButtonBrowse_Click(object? sender, EventArgs e)
	{
		using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*" })
		{
			if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
				return;
			try
			{
				// The image is copied so the file is not kept open.
				using (var loaded = Image.FromFile(dialog.FileName))
					Image = new Bitmap(loaded);
				Changed?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex) when (ex is OutOfMemoryException || ex is IOException || ex is ArgumentException)
			{
				MessageBox.Show(FindForm(), ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
