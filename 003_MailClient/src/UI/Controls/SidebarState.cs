/*
 * Declares six sidebar states; Disabled, as the zero value, is the default.
 */
namespace MailClient.UI.Controls;

public enum SidebarState
{
	Disabled,
	Expanded,
	Hidden,
	Minimize,
	Minimized,
	RegularSized,
}
