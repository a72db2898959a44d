namespace MailClient.Common.UI.TaskDialog;

/// <summary>
/// Ids of the standard answers of a task dialog, as Show returns them.
/// </summary>
public static class TaskDialogResult
{
	public const int Cancel = 2;
	public const int Retry = 4;
	public const int Yes = 6;
	public const int No = 7;
}
