namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// What can be done with the selection where the context menu was opened (the bits of the
/// browser's edit state).
/// </summary>
[Flags]
public enum EditStateFlags
{
	None = 0,
	Undo = 1 << 0,
	Redo = 1 << 1,
	Cut = 1 << 2,
	Copy = 1 << 3,
	Paste = 1 << 4,
	Delete = 1 << 5,
	SelectAll = 1 << 6,
}
