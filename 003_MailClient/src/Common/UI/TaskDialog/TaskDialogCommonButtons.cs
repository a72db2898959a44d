namespace MailClient.Common.UI.TaskDialog;

/// <summary>
/// The standard buttons a task dialog shows.
/// </summary>
[Flags]
public enum TaskDialogCommonButtons
{
	None = 0,
	Ok = 0x0001,
	Yes = 0x0002,
	No = 0x0004,
	Cancel = 0x0008,
	Retry = 0x0010,
	Close = 0x0020,
	Abort = 0x0040,
	Ignore = 0x0080,
	YesNo = Yes | No,
	YesNoCancel = Yes | No | Cancel,
}
