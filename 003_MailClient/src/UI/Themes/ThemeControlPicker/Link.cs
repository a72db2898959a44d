/*
 * An empty class that declares no members, state or behaviour.
 */
namespace MailClient.UI.Themes.ThemeControlPicker;

public class Link
{
}
