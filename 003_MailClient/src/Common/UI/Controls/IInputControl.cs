namespace MailClient.Common.UI.Controls;

/// <summary>
/// An input control that shows a placeholder text while it is empty.
/// </summary>
public interface IInputControl
{
	string PlaceholderText { get; set; }
}
