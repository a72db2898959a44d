using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Forms;

/// <summary>
/// A form that follows the DPI of the monitor it is on: when Windows reports a new DPI the form
/// and its controls are scaled and OnDpiChanged is called.
/// </summary>
public class DPIScalableForm : Form
{
	private const int WM_DPICHANGED = 0x02E0;

	public class DpiChangedEventArgs : EventArgs
	{
		public int DeviceDpiOld { get; }

		public int DeviceDpiNew { get; }

		public DpiChangedEventArgs(int deviceDpiOld, int deviceDpiNew)
		{
			DeviceDpiOld = deviceDpiOld;
			DeviceDpiNew = deviceDpiNew;
		}
	}

	/// <summary>
	/// The DPI the form is shown at.
	/// </summary>
	internal int CurrentDpi { get; private set; }

	public DPIScalableForm()
	{
		CurrentDpi = (int)Math.Round(96 * ScaleUtils.OSScaleFactor.Width);
	}

	/// <summary>
	/// Called after the form was scaled to a new DPI.
	/// </summary>
	protected virtual void OnDpiChanged(DpiChangedEventArgs e)
	{
	}

	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		if (m.Msg == WM_DPICHANGED)
		{
			int newDpi = CommonUIUtils.SignedLoWord(m.WParam);
			int oldDpi = CurrentDpi;
			base.WndProc(ref m);
			if (newDpi > 0 && newDpi != oldDpi)
			{
				CurrentDpi = newDpi;
				float factor = (float)newDpi / oldDpi;
				SuspendLayout();
				Font = new Font(Font.FontFamily, Font.Size * factor, Font.Style, Font.Unit);
				Scale(new SizeF(factor, factor));
				ResumeLayout(true);
				OnDpiChanged(new DpiChangedEventArgs(oldDpi, newDpi));
			}
			return;
		}
		base.WndProc(ref m);
	}
}
