using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// The window shown while a long operation runs: its name, a progress bar and (for operations
/// that can be cancelled) a cancel button.
/// </summary>
public class FormLongOperation : System.Windows.Forms.Form
{
	private readonly bool noActivate;

	/// <summary>
	/// Raised when the user asks to cancel the operation.
	/// </summary>
	public event EventHandler? CancelButtonClick;

	public FormLongOperation(string name, bool cancellable, bool noActivate)
	{
		this.noActivate = noActivate;
		Text = Application.ProductName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ControlBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new System.Drawing.Size(360, cancellable ? 110 : 76);
		var label = new Label { Text = name, AutoSize = false, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(336, 20) };
		var progress = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new System.Drawing.Point(12, 40), Size = new System.Drawing.Size(336, 18) };
		Controls.Add(label);
		Controls.Add(progress);
		if (cancellable)
		{
			var cancel = new Button { Text = Resources.UI.Forms.Cancel, Location = new System.Drawing.Point(273, 72), Size = new System.Drawing.Size(75, 26) };
			cancel.Click += (s, e) =>
			{
				cancel.Enabled = false;
				CancelButtonClick?.Invoke(this, EventArgs.Empty);
			};
			Controls.Add(cancel);
		}
	}

	protected override bool ShowWithoutActivation => noActivate;

	/// <summary>
	/// Runs the operation (it cannot be cancelled), with the window shown when it takes a while.
	/// </summary>
	public static void InitOperation(string name, Action operation)
	{
		new LongOperationService().InitOperation(name, operation);
	}

	/// <summary>
	/// Runs the cancellable operation, with the window shown when it takes a while; false when
	/// it was cancelled.
	/// </summary>
	public static bool InitOperation(string name, Action<CancellationToken> operation)
	{
		return new LongOperationService().InitOperation(name, operation);
	}
}
