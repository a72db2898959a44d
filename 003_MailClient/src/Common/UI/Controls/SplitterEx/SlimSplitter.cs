using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.SplitterEx;

/// <summary>
/// Splitter drawn as a single thin line in the middle of its (wider) grab area.
/// </summary>
public class SlimSplitter : SplitterEx
{
	protected override void OnPaint(PaintEventArgs e)
	{
		using (SolidBrush brush = new SolidBrush(Parent?.BackColor ?? BackColor))
			e.Graphics.FillRectangle(brush, ClientRectangle);
		if (SplitterMode != SplitterModes.Hidden)
		{
			using (Pen pen = new Pen(SystemColors.ControlDark))
			{
				if (Dock == DockStyle.Left || Dock == DockStyle.Right)
					e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
				else
					e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
			}
		}
		// The Paint event still runs, so owners can draw their own line over it.
		base.OnPaint(e);
	}
}
