using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// The "please wait" dialog of a long operation: its name over a running bar, and a Cancel
/// button when the operation can be cancelled.
/// </summary>
public class FormLongOperation : System.Windows.Forms.Form
{
	private readonly bool noActivate;

	public FormLongOperation(string name, bool cancellable, bool noActivate)
	{
		this.noActivate = noActivate;
		Text = Application.ProductName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ControlBox = false;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(360, cancellable ? 104 : 70);
		Padding = new Padding(12);
		var bar = new ProgressBar { Dock = DockStyle.Top, Height = 16, Style = ProgressBarStyle.Marquee };
		var label = new Label { Dock = DockStyle.Top, Height = 30, Text = name, TextAlign = ContentAlignment.MiddleLeft };
		Controls.Add(bar);
		Controls.Add(label);
		if (cancellable)
		{
			var cancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			cancel.Location = new Point(ClientSize.Width - cancel.Width - 12, ClientSize.Height - cancel.Height - 10);
			cancel.Click += (s, e) =>
			{
				cancel.Enabled = false;
				CancelButtonClick?.Invoke(this, EventArgs.Empty);
			};
			Controls.Add(cancel);
		}
	}

	/// <summary>Raised when the user asks to cancel the operation.</summary>
	public event EventHandler? CancelButtonClick;

	protected override bool ShowWithoutActivation => noActivate;

	/// <summary>Runs the operation, showing this dialog over the active window while it takes long.</summary>
	public static void InitOperation(string name, Action operation)
	{
		new LongOperationService().InitOperation(name, operation);
	}
}
