namespace MailClient.QuickActions;

/// <summary>
/// One step of a quick action: what it does, and its data (addresses as string[], an address or
/// a quick text, signature or template id as string, an ActionAttachment, a
/// ClassificationQuickActionData...).
/// </summary>
public class Action
{
	public ActionType ActionType { get; init; }

	public object? ActionData { get; set; }
}
