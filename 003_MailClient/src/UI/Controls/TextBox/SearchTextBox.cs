namespace MailClient.UI.Controls.TextBox;

public enum SearchTextBox
{
	Bottom,
	ContainsFocus,
	IsFiltered,
	Left,
	Top,
}
