namespace MailClient.UI.Controls.MainViewControls;

/// <summary>
/// Something that happened in a view of the main window ("SelectedItemsChanged",
/// "ContactChange", ...) with its value.
/// </summary>
public class MainViewControlEventArgs : EventArgs
{
	public MainViewControlEventArgs(string eventType, object? value = null)
	{
		EventType = eventType;
		Value = value;
	}

	public string EventType { get; }

	public object? Value { get; }
}
