namespace MailClient.Common.UI.TaskDialog;

/// <summary>
/// A custom button of a task dialog: Show returns its id when it is pressed.
/// </summary>
public class TaskDialogButton
{
	public int ButtonId { get; set; }

	public string ButtonText { get; set; }

	public TaskDialogButton(int buttonId, string buttonText)
	{
		ButtonId = buttonId;
		ButtonText = buttonText;
	}

	/// <summary>
	/// A button with a menu of further choices (id and text each): picking one of them returns its id.
	/// </summary>
	public TaskDialogButton(int buttonId, string buttonText, IList<Tuple<int, string>>? subButtons, bool elevationRequired)
		: this(buttonId, buttonText)
	{
		SubButtons = subButtons?.Select(b => new TaskDialogButton(b.Item1, b.Item2)).ToArray();
		ElevationRequired = elevationRequired;
	}

	/// <summary>The further choices of the button's menu; null for a plain button.</summary>
	public TaskDialogButton[]? SubButtons { get; set; }

	/// <summary>Whether the button shows that pressing it needs administrator rights.</summary>
	public bool ElevationRequired { get; set; }

	/// <summary>A button written as (id, text).</summary>
	public static implicit operator TaskDialogButton((int ButtonId, string ButtonText) button) => new TaskDialogButton(button.ButtonId, button.ButtonText);
}
