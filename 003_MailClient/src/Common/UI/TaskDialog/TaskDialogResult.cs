namespace MailClient.Common.UI.TaskDialog;

public enum TaskDialogResult
{
	Cancel,
	No,
	Retry,
	Yes,
}
