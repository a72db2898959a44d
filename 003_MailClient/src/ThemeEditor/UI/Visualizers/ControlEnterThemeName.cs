using System.ComponentModel;
using System.Windows.Forms;
using MailClient.ThemeEditor.UI.Controls.GlobalVisualizer;

namespace MailClient.ThemeEditor.UI.Visualizers;

/// <summary>
/// Edits the ThemeName of the theme: a caption and a text box.
/// </summary>
public class ControlEnterThemeName : UserControl, IGlobalVisualizerControl
{
	private readonly Label label;
	private readonly TextBox textBox;

	public ControlEnterThemeName()
	{
		label = new Label { Name = nameof(label), Text = "The name of the theme:", AutoSize = true, Location = new System.Drawing.Point(3, 6) };
		textBox = new TextBox { Name = nameof(textBox), Location = new System.Drawing.Point(3, 26), Width = 300, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
		textBox.TextChanged += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
		Controls.Add(label);
		Controls.Add(textBox);
		Size = new System.Drawing.Size(320, 60);
	}

	/// <summary>
	/// Raised when the user changed the text.
	/// </summary>
	public event EventHandler? Changed;

	/// <summary>
	/// The name of the theme.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string ThemeName
	{
		get => textBox.Text;
		set => textBox.Text = value ?? string.Empty;
	}
}
