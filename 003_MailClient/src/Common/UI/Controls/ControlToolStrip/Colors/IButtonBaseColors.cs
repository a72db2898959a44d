using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlToolStrip.Colors;

/// <summary>
/// The colors of a button in its normal and hovered states.
/// </summary>
public interface IButtonBaseColors
{
	Color ButtonBackColor { get; }
	Color ButtonTextColor { get; }
	Color ButtonBorderColor { get; }
	Color ButtonHoverBackColor { get; }
	Color ButtonHoverTextColor { get; }
	Color ButtonBorderHoverColor { get; }
}
