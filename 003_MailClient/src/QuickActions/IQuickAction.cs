namespace MailClient.QuickActions;

/// <summary>A named series of steps the user runs at once (from a button, menu or shortcut).</summary>
public interface IQuickAction
{
	Guid Id { get; }

	string Name { get; set; }

	/// <summary>The shortcut, as key and modifiers (System.Windows.Forms.Keys); 0 for none.</summary>
	int Shortcut { get; set; }

	List<Action> Actions { get; set; }

	/// <summary>The steps in blocks, one for each message the action composes; throws QuickActionDependencyException when a step lacks what it needs.</summary>
	IReadOnlyList<ActionBlock> ActionBlocks { get; }
}
