using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Suspends the layout of a control (and of any control added later) until it is disposed.
/// </summary>
public class LayoutSuspender : IDisposable
{
	private readonly List<Control> controls = new List<Control>();
	private readonly bool performLayout;
	private bool disposed;

	public LayoutSuspender(Control control, bool performLayout)
	{
		this.performLayout = performLayout;
		Add(control);
	}

	public void Add(Control control)
	{
		if (control == null || disposed || controls.Contains(control))
			return;
		control.SuspendLayout();
		controls.Add(control);
	}

	public void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		// Resumed in reverse order, so children added later resume before their parent.
		for (int i = controls.Count - 1; i >= 0; i--)
		{
			if (!controls[i].IsDisposed)
				controls[i].ResumeLayout(performLayout);
		}
		controls.Clear();
	}
}
