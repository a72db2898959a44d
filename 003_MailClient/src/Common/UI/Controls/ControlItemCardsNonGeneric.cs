using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// The part of the card views (contacts, attachments, wizard choices) that does not depend on
/// the item type: the themed card colors.
/// </summary>
public class ControlItemCardsNonGeneric : UserControl
{
	private Color cardBackground = SystemColors.Window;
	private Color cardSelectedBackground = SystemColors.Highlight;
	private Color cardSelectedInactiveBackground = SystemColors.ControlLight;
	private Color cardBorder = SystemColors.ControlDark;
	private Color cardSelectedBorder = SystemColors.Highlight;
	private Color horizontalLine = SystemColors.ControlLight;

	public Color CardBackground { get => cardBackground; set { cardBackground = value; Invalidate(); } }

	public Color CardSelectedBackground { get => cardSelectedBackground; set { cardSelectedBackground = value; Invalidate(); } }

	/// <summary>
	/// The background of a selected card while the view does not have the focus.
	/// </summary>
	public Color CardSelectedInactiveBackground { get => cardSelectedInactiveBackground; set { cardSelectedInactiveBackground = value; Invalidate(); } }

	public Color CardBorder { get => cardBorder; set { cardBorder = value; Invalidate(); } }

	public Color CardSelectedBorder { get => cardSelectedBorder; set { cardSelectedBorder = value; Invalidate(); } }

	/// <summary>
	/// The color of the lines between the rows of a card.
	/// </summary>
	public Color HorizontalLine { get => horizontalLine; set { horizontalLine = value; Invalidate(); } }
}
