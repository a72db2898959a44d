/*
 * Names three scroll bar styles: Auto, Narrow and OverlayStyle.
 */
namespace MailClient.UI;

public enum ScrollbarsStyleOptions
{
	Auto,
	Narrow,
	OverlayStyle,
}
