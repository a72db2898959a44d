using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MailClient.Common.UI.Controls.Renderer;

/// <summary>
/// Draws check box glyphs in cells and images, at the size the control's scaling gives.
/// </summary>
public static class CheckBoxRenderer
{
	/// <summary>The size of the glyph at 100 %.</summary>
	private static readonly Size GlyphSize = new Size(13, 13);

	public static Size GetGlyphSize(Control control)
	{
		return ScaleUtils.Scale(control, GlyphSize);
	}

	public static void DrawCheckBox(Control control, Graphics graphics, Rectangle bounds, CheckBoxState state)
	{
		ButtonState buttonState = ButtonState.Flat;
		switch (state)
		{
			case CheckBoxState.CheckedNormal:
			case CheckBoxState.CheckedHot:
			case CheckBoxState.CheckedPressed:
				buttonState |= ButtonState.Checked;
				break;
			case CheckBoxState.CheckedDisabled:
				buttonState |= ButtonState.Checked | ButtonState.Inactive;
				break;
			case CheckBoxState.UncheckedDisabled:
			case CheckBoxState.MixedDisabled:
				buttonState |= ButtonState.Inactive;
				break;
		}
		if (state is CheckBoxState.MixedNormal or CheckBoxState.MixedHot or CheckBoxState.MixedPressed or CheckBoxState.MixedDisabled)
		{
			ControlPaint.DrawMixedCheckBox(graphics, bounds, buttonState | ButtonState.Checked);
		}
		else
		{
			ControlPaint.DrawCheckBox(graphics, bounds, buttonState);
		}
	}
}
