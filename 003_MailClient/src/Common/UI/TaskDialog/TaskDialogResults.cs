namespace MailClient.Common.UI.TaskDialog;

/// <summary>
/// Ids of the answers of a task dialog (the standard dialog ids; Skip for a custom button).
/// </summary>
public static class TaskDialogResults
{
	public const int Ok = 1;
	public const int Cancel = 2;
	public const int Retry = 4;
	public const int Yes = 6;
	public const int No = 7;
	public const int Skip = 101;
}
