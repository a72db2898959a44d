using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// Text box that works together with another control (a suggestion list, a button): it reports
/// when it is first loaded and when the selection moves, and lets the derived box decide
/// whether the caret is hidden.
/// </summary>
public class ControlTextBoxWithControl : ControlTextBox
{
	private bool loaded;
	private int lastSelectionStart = -1;
	private int lastSelectionLength = -1;

	private Control? containedControl;

	/// <summary>
	/// The control shown inside the box at its start (an image, a button).
	/// </summary>
	public Control? ContainedControl
	{
		get => containedControl;
		set
		{
			containedControl = value;
			if (value != null)
			{
				if (value.Parent != this)
				{
					Controls.Add(value);
				}
				value.Dock = DockStyle.Left;
			}
		}
	}

	/// <summary>
	/// Called once, when the box's window is first created.
	/// </summary>
	protected virtual void OnLoad(EventArgs e)
	{
	}

	/// <summary>
	/// Called when the selection (or the caret) moves.
	/// </summary>
	protected virtual void OnSelectionChanged(EventArgs e)
	{
	}

	/// <summary>
	/// Whether the caret is hidden while the box has the focus.
	/// </summary>
	protected virtual bool shouldHideCaret()
	{
		return false;
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		if (!loaded)
		{
			loaded = true;
			OnLoad(EventArgs.Empty);
		}
	}

	private void CheckSelection()
	{
		if (SelectionStart == lastSelectionStart && SelectionLength == lastSelectionLength)
			return;
		lastSelectionStart = SelectionStart;
		lastSelectionLength = SelectionLength;
		OnSelectionChanged(EventArgs.Empty);
	}

	protected override void OnKeyUp(KeyEventArgs e)
	{
		base.OnKeyUp(e);
		CheckSelection();
	}

	protected override void OnMouseUp(MouseEventArgs mevent)
	{
		base.OnMouseUp(mevent);
		CheckSelection();
	}

	protected override void OnTextChanged(TextChangedEventArgs e)
	{
		base.OnTextChanged(e);
		CheckSelection();
	}
}
