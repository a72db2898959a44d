using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// The progress dialog of a long operation: its name, a running bar and, when the operation can
/// be cancelled, a cancel button.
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
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(360, cancellable ? 110 : 80);

		var label = new Label { Text = name, AutoEllipsis = true, Location = new Point(12, 12), Size = new Size(336, 20) };
		var progress = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 40), Size = new Size(336, 18) };
		Controls.Add(label);
		Controls.Add(progress);
		if (cancellable)
		{
			var cancel = new Button { Text = Resources.UI.Controls_base.Cancel, Location = new Point(273, 72), Size = new Size(75, 26) };
			cancel.Click += (s, e) =>
			{
				cancel.Enabled = false;
				CancelButtonClick?.Invoke(this, EventArgs.Empty);
			};
			Controls.Add(cancel);
		}
	}

	/// <summary>
	/// Raised when the user asks to cancel the operation.
	/// </summary>
	public event EventHandler? CancelButtonClick;

	protected override bool ShowWithoutActivation => noActivate;

	/// <summary>
	/// Runs the operation (see LongOperationService).
	/// </summary>
	public static void InitOperation(string name, Action operation) => new LongOperationService().InitOperation(name, operation);

	/// <summary>
	/// Runs the cancellable operation; false when the user cancelled it.
	/// </summary>
	public static bool InitOperation(string name, Action<CancellationToken> operation) => new LongOperationService().InitOperation(name, operation);

	public static bool InitOperation(string name, Func<CancellationToken, Task<bool>> operation) => new LongOperationService().InitOperation(name, operation);
}
