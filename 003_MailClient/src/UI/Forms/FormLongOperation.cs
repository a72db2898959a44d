using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// The "please wait" window of a long operation: its name, a running progress bar and, when the
/// operation can be cancelled, a Cancel button.
/// </summary>
public class FormLongOperation : Form
{
	private readonly bool noActivate;
	private readonly Button buttonCancel;

	public FormLongOperation(string name, bool cancellable, bool noActivate)
	{
		this.noActivate = noActivate;

		Text = name;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ControlBox = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(360, 100);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(12) };
		layout.Controls.Add(new Label { Text = name, AutoSize = false, Dock = DockStyle.Fill, AutoEllipsis = true });
		layout.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill, Height = 18 });
		buttonCancel = new Button { Text = "Cancel", AutoSize = true, Anchor = AnchorStyles.Right, Visible = cancellable };
		buttonCancel.Click += (s, e) =>
		{
			buttonCancel.Enabled = false;
			CancelButtonClick?.Invoke(this, EventArgs.Empty);
		};
		layout.Controls.Add(buttonCancel);
		Controls.Add(layout);
	}

	/// <summary>Raised when the user asks to cancel the operation.</summary>
	public event EventHandler? CancelButtonClick;

	protected override bool ShowWithoutActivation => noActivate;

	/// <summary>
	/// Runs the action as a long operation of the program's service (the window shows when it
	/// does not end quickly).
	/// </summary>
	public static void InitOperation(string name, Action operation)
	{
		Program.LongOperationService.InitOperation(name, operation);
	}

	/// <summary>
	/// Runs the cancellable action as a long operation; false when it was cancelled.
	/// </summary>
	public static bool InitOperation(string name, Action<CancellationToken> operation)
	{
		return Program.LongOperationService.InitOperation(name, operation);
	}
}
