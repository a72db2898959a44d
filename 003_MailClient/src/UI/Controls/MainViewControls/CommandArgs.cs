namespace MailClient.UI.Controls.MainViewControls;

/// <summary>
/// The state of a command of the main window in a view: whether it can be performed now.
/// </summary>
public class CommandArgs
{
	/// <summary>
	/// The state of a command the view does not handle: disabled.
	/// </summary>
	public static CommandArgs Default => new CommandArgs();

	/// <summary>
	/// Whether the command can be performed.
	/// </summary>
	public bool Enabled { get; set; }
}
