using System.Windows.Forms;

namespace MailClient;

/// <summary>A form of the application's look; the reason it is being closed can be set before it is closed.</summary>
public class ThemeForm : Form
{
	/// <summary>Why the form is being closed (set by whoever closes it).</summary>
	public CloseReason CloseReason { get; set; }

	/// <summary>A tag naming the part of the form a control belongs to, for usage statistics.</summary>
	public virtual string GetTelemetryTag(Control control)
	{
		string name = string.IsNullOrEmpty(control?.Name) ? control?.GetType().Name ?? string.Empty : control!.Name;
		return GetType().Name + "." + name;
	}
}
