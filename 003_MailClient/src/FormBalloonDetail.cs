using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls.DetailControls;

namespace MailClient;

/// <summary>
/// The borderless window of a detail balloon: it shows one balloon content next to the thing it
/// describes, without taking the focus.
/// </summary>
public class FormBalloonDetail : System.Windows.Forms.Form
{
	public FormBalloonDetail(ControlBalloonDetail detail)
	{
		Detail = detail;
		FormBorderStyle = FormBorderStyle.None;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.Manual;
		TopMost = true;
		Padding = new Padding(1);
		detail.Dock = DockStyle.Fill;
		Controls.Add(detail);
	}

	/// <summary>
	/// The content shown.
	/// </summary>
	public ControlBalloonDetail Detail { get; }

	protected override bool ShowWithoutActivation => true;

	/// <summary>
	/// The size the balloon takes for its content (at most the given width).
	/// </summary>
	public Size GetBalloonSize(int maxWidth)
	{
		Size content = Detail.GetPreferredSize(new Size(maxWidth - Padding.Horizontal, 0));
		return new Size(Math.Min(maxWidth, content.Width + Padding.Horizontal), content.Height + Padding.Vertical);
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		Detail.FormClosing(this, e);
		base.OnFormClosing(e);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		if (!Visible)
			Detail.FormHiding();
		base.OnVisibleChanged(e);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
	}
}
