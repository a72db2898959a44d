/*
 * Names eight placements or modes a mail panel can take.
 */
namespace MailClient.UI.Controls;

public enum MailPanelPosition
{
	Bottom,
	Condensed,
	Hide,
	None,
	Off,
	Preview,
	Right,
	Side,
}
