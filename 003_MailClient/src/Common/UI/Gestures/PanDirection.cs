/*
 * The axis along which a pan gesture moves: horizontal or vertical.
 */
namespace MailClient.Common.UI.Gestures;

public enum PanDirection
{
	Horizontal,
	Vertical,
}
