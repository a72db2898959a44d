namespace MailClient.UI.Shortcuts;

public enum CustomShortcutList
{
	CustomShortcuts,
	GroupOrder,
}
