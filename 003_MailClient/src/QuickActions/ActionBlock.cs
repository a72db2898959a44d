namespace MailClient.QuickActions;

/// <summary>
/// The steps of a quick action from one message-composing step (new message, reply, forward) up
/// to the next; the steps before the first such one form a block of their own, which acts on the
/// selected messages. A block also carries the template, signature, subject and body its
/// messages are composed with.
/// </summary>
public class ActionBlock
{
	public ActionBlock(IReadOnlyList<Action> actions)
	{
		Actions = actions;
		var compose = actions.FirstOrDefault();
		IsNewMailBlock = compose != null && QuickAction.IsComposeAction(compose.ActionType);
		if (IsNewMailBlock && TryGetGuid(compose!.ActionData, out Guid templateId))
			TemplateId = templateId;
		var signature = actions.FirstOrDefault(a => a.ActionType == ActionType.InsertSignature);
		if (signature != null && TryGetGuid(signature.ActionData, out Guid signatureId))
			SignatureId = signatureId;
	}

	public IReadOnlyList<Action> Actions { get; }

	/// <summary>Whether the block starts by composing a message (its steps act on that message).</summary>
	public bool IsNewMailBlock { get; }

	/// <summary>The template the block's messages are composed with, if any.</summary>
	public Guid? TemplateId { get; }

	/// <summary>The signature the block's messages get, if any.</summary>
	public Guid? SignatureId { get; }

	/// <summary>The subject that replaces the composed message's, or null.</summary>
	public string? Subject { get; set; }

	/// <summary>The body that replaces the template's, or null.</summary>
	public string? Body { get; set; }

	private static bool TryGetGuid(object? data, out Guid guid)
	{
		if (data is Guid g)
		{
			guid = g;
			return true;
		}
		return Guid.TryParse(data as string, out guid);
	}
}
