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
}
