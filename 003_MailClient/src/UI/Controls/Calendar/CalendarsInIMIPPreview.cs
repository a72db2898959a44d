/*
 * Declares an enumeration with one value, PreferedAccountInMailFolderTree, and no behaviour.
 */
namespace MailClient.UI.Controls.Calendar;

public enum CalendarsInIMIPPreview
{
	PreferedAccountInMailFolderTree,
}
