namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The object selected in the application that the right spines show details of.
/// </summary>
public static class Sidebar
{
	private static object? boundObject;

	/// <summary>
	/// Raised when BoundObject changed.
	/// </summary>
	public static event EventHandler? BoundObjectChanged;

	/// <summary>
	/// The selected object (a contact, a mail, a task...).
	/// </summary>
	public static object? BoundObject
	{
		get => boundObject;
		set
		{
			if (Equals(boundObject, value))
				return;
			boundObject = value;
			BoundObjectChanged?.Invoke(null, EventArgs.Empty);
		}
	}
}
