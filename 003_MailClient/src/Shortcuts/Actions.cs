namespace MailClient.Shortcuts;

/// <summary>
/// Identifiers of the main window's custom shortcuts (those that are not menu items); the name of
/// each is the key under which its keys are kept in the settings and in CustomShortcutList.
/// </summary>
public enum Actions
{
	FollowUp,
}
