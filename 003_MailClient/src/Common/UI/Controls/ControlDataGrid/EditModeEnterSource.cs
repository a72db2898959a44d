namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// What started the editing of a cell.
/// </summary>
public enum EditModeEnterSource
{
	MouseClickOnCell,
	MouseDoubleClick,
	Keyboard,
}
