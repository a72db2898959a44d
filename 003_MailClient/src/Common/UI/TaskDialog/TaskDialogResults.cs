namespace MailClient.Common.UI.TaskDialog;

public enum TaskDialogResults
{
	Cancel,
	No,
	Ok,
	Retry,
	Skip,
	Yes,
}
