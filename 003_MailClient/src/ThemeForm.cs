using System.Windows.Forms;

namespace MailClient;

/// <summary>A form of the application's look; the reason it is being closed can be set before it is closed.</summary>
public class ThemeForm : Form
{
	/// <summary>Why the form is being closed (set by whoever closes it).</summary>
	public CloseReason CloseReason { get; set; }
}
