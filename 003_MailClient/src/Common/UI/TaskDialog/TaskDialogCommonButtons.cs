namespace MailClient.Common.UI.TaskDialog;

public enum TaskDialogCommonButtons
{
	Abort,
	Cancel,
	Close,
	Ignore,
	No,
	Ok,
	Retry,
	Yes,
	YesNo,
	YesNoCancel,
}
