namespace MailClient.UI.Commands;

/// <summary>
/// The base of the item commands: runs the work (as a long operation when a service is given)
/// and records the undo action the work produced.
/// </summary>
public abstract class ItemsCommand : ICommandWithUndo
{
	private readonly ILongOperationService longOperationService;
	private readonly bool waitForCompletion;

	protected ItemsCommand(ILongOperationService longOperationService, bool waitForCompletion)
	{
		this.longOperationService = longOperationService;
		this.waitForCompletion = waitForCompletion;
	}

	public abstract bool CanUndo { get; }

	/// <summary>The name of the work, shown while it runs and in the undo history.</summary>
	protected abstract string Name { get; }

	/// <summary>Does the work and returns how to take it back (or null).</summary>
	protected abstract UndoManager.IUndoAction Run();

	public void Execute() => Start(record: false);

	public void SetUndoIfPossibleAndExecute() => Start(record: CanUndo);

	private void Start(bool record)
	{
		void Work()
		{
			var undo = Run();
			if (record && undo != null)
				UndoManager.UndoManager.Instance.Add(undo);
		}

		// Without a service, or when the caller needs the result at once, the work runs here.
		if (longOperationService == null || waitForCompletion)
			Work();
		else
			longOperationService.InitOperation(Name, Work);
	}
}
