namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A zoom change about to happen; a handler that sets Handled keeps the zoom as it is.
/// </summary>
public class ZoomChangingEventArgs : EventArgs
{
	public ZoomChangingEventArgs(int oldValue, int newValue)
	{
		OldValue = oldValue;
		NewValue = newValue;
	}

	public int OldValue { get; }

	public int NewValue { get; }

	public bool Handled { get; set; }
}
