using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Read-only label whose text the user can copy: it takes the focus on a click, Ctrl+C
/// and its context menu copy the text.
/// </summary>
public class SelectableLabel : Label
{
	private bool showCaret = true;

	public SelectableLabel()
	{
		SetStyle(ControlStyles.Selectable, true);
		TabStop = true;
		ContextMenuStrip = new ContextMenuStrip();
		ToolStripMenuItem copyItem = new ToolStripMenuItem("Copy", null, (s, e) => CopyText());
		ContextMenuStrip.Items.Add(copyItem);
		ContextMenuStrip.Opening += (s, e) => copyItem.Enabled = !string.IsNullOrEmpty(Text);
	}

	/// <summary>
	/// Whether a caret is drawn after the text while the label has the focus.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowCaret
	{
		get => showCaret;
		set
		{
			showCaret = value;
			Invalidate();
		}
	}

	public void CopyText()
	{
		if (!string.IsNullOrEmpty(Text))
			Clipboard.SetText(Text);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		Focus();
	}

	protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
	{
		Keys key = keyData & Keys.KeyCode;
		Keys modifiers = keyData & Keys.Modifiers;
		if (key == Keys.C && modifiers == Keys.Control)
		{
			CopyText();
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		Invalidate();
	}

	protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		if (showCaret && Focused)
		{
			Size textSize = TextRenderer.MeasureText(e.Graphics, Text, Font, ClientSize, TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			int x = Math.Min(ClientSize.Width - 1, Padding.Left + textSize.Width);
			using (Pen pen = new Pen(ForeColor))
				e.Graphics.DrawLine(pen, x, Padding.Top + 1, x, Padding.Top + Font.Height - 1);
		}
	}
}
