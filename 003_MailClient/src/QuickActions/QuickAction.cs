namespace MailClient.QuickActions;

/// <summary>A quick action; a change of its name, shortcut or steps is reported (and saved by the manager).</summary>
public class QuickAction : IQuickAction
{
	private string name;
	private int shortcut;
	private List<Action> actions;

	public QuickAction(Guid id, string name, int shortcut, List<Action> actions)
	{
		Id = id;
		this.name = name;
		this.shortcut = shortcut;
		this.actions = actions;
	}

	public Guid Id { get; }

	public string Name
	{
		get => name;
		set
		{
			name = value;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	public int Shortcut
	{
		get => shortcut;
		set
		{
			shortcut = value;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	public List<Action> Actions
	{
		get => actions;
		set
		{
			actions = value ?? new List<Action>();
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	public event EventHandler? Changed;

	public IReadOnlyList<ActionBlock> ActionBlocks
	{
		get
		{
			string? error = VerifyActions(actions);
			if (error != null)
				throw new QuickActionDependencyException(error);
			var blocks = new List<ActionBlock>();
			var current = new List<Action>();
			foreach (var action in actions)
			{
				if (IsComposeAction(action.ActionType) && current.Count > 0)
				{
					blocks.Add(new ActionBlock(current));
					current = new List<Action>();
				}
				current.Add(action);
			}
			if (current.Count > 0)
				blocks.Add(new ActionBlock(current));
			return blocks;
		}
	}

	/// <summary>Whether the step composes a message (a new message, a reply or a forward).</summary>
	public static bool IsComposeAction(ActionType type) => type is ActionType.NewMessage or ActionType.Reply or ActionType.ReplyAll or ActionType.Forward or ActionType.ForwardAsAttachment or ActionType.ForwardAsOriginal;

	/// <summary>Steps that act on a message being composed, so a composing step must come before them.</summary>
	public static bool NeedsComposedMessage(ActionType type) => type is ActionType.SetTo or ActionType.SetCc or ActionType.SetBcc or ActionType.SetReplyTo or ActionType.InsertQuickText or ActionType.InsertSignature or ActionType.AddAttachment or ActionType.Send or ActionType.SaveSendAsDraft or ActionType.SetSendLaterOption;

	/// <summary>Null when the steps can run in this order; else what is wrong.</summary>
	public static string? VerifyActions(IReadOnlyList<Action> actions)
	{
		bool composing = false;
		bool sent = false;
		foreach (var action in actions)
		{
			if (IsComposeAction(action.ActionType))
			{
				composing = true;
				sent = false;
				continue;
			}
			if (NeedsComposedMessage(action.ActionType))
			{
				if (!composing)
					return action.ActionType + ": no message is composed before this step.";
				if (sent)
					return action.ActionType + ": the message is already sent or saved.";
				if (action.ActionType is ActionType.Send or ActionType.SaveSendAsDraft)
					sent = true;
			}
		}
		return null;
	}
}
