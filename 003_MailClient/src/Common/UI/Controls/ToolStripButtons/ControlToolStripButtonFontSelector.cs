using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.Common.UI.Controls.ToolStripButtons;

/// <summary>
/// A tool strip button that picks the font of the selected text: its face, size and colour (the
/// font dialog opens on a click), and keeps the background colour of the text.
/// </summary>
public class ControlToolStripButtonFontSelector : ControlToolStripButton
{
	private string? selectedFont;
	private float fontSize = 10f;
	private Color textColor = Color.Black;
	private Color backgroundColor = Color.Empty;

	/// <summary>The name of the font (family) picked.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string? SelectedFont
	{
		get => selectedFont;
		set
		{
			if (string.Equals(selectedFont, value, StringComparison.Ordinal))
				return;
			selectedFont = value;
			SelectedFontChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>The size (in points) picked.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public float FontSize
	{
		get => fontSize;
		set
		{
			if (fontSize == value)
				return;
			fontSize = value;
			SelectedFontSizeChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>The colour of the text.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color TextColor
	{
		get => textColor;
		set
		{
			if (textColor == value)
				return;
			textColor = value;
			SelectedTextColorChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>The colour behind the text (empty: none).</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color BackgroundColor
	{
		get => backgroundColor;
		set
		{
			if (backgroundColor == value)
				return;
			backgroundColor = value;
			SelectedTextBackColorChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public event EventHandler? SelectedFontChanged;

	public event EventHandler? SelectedFontSizeChanged;

	public event EventHandler? SelectedTextColorChanged;

	public event EventHandler? SelectedTextBackColorChanged;

	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
		using var dialog = new FontDialog
		{
			ShowColor = true,
			Color = textColor,
			Font = new Font(string.IsNullOrEmpty(selectedFont) ? Font.FontFamily.Name : selectedFont, fontSize),
		};
		if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
			return;
		FontSize = dialog.Font.SizeInPoints;
		SelectedFont = dialog.Font.Name;
		TextColor = dialog.Color;
	}
}
