using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.Common.UI.Controls.ToolStripButtons;

/// <summary>
/// A tool strip button that picks a colour (the colour dialog opens on a click).
/// </summary>
public class ControlToolStripButtonFontColorSelector : ControlToolStripButton
{
	private Color color = Color.Black;

	/// <summary>The colour picked.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color Color
	{
		get => color;
		set
		{
			if (color == value)
				return;
			color = value;
			Invalidate();
			ColorChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>Raised when another colour was picked.</summary>
	public event EventHandler? ColorChanged;

	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
		using var dialog = new ColorDialog { Color = color, FullOpen = true };
		if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
			Color = dialog.Color;
	}
}
