using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ToolStripMenuItems;

/// <summary>
/// A text box at the top of a drop-down menu that filters the menu's items. While the user has
/// typed nothing it shows <see cref="SearchText"/> in grey as a cue; <see cref="ToolStripItem.Text"/>
/// stays empty then.
/// </summary>
public class ToolStripSearchTextBox : ToolStripTextBox
{
	private string searchText = string.Empty;
	private bool showingCue;
	private Color textColor;

	public ToolStripSearchTextBox()
	{
		textColor = TextBox.ForeColor;
		TextBox.GotFocus += (_, _) => HideCue();
		TextBox.LostFocus += (_, _) => ShowCueIfEmpty();
	}

	/// <summary>
	/// The cue shown while the box is empty. Read, it gives what the box shows: the typed text, or
	/// the cue while nothing is typed.
	/// </summary>
	public string SearchText
	{
		get => showingCue || string.IsNullOrEmpty(base.Text) ? searchText : base.Text;
		set
		{
			searchText = value ?? string.Empty;
			if (showingCue)
				TextBox.Text = searchText;
			else
				ShowCueIfEmpty();
		}
	}

	/// <summary>
	/// The typed text; empty while the cue shows.
	/// </summary>
	public override string Text
	{
		get => showingCue ? string.Empty : base.Text;
		set
		{
			HideCue();
			base.Text = value;
			if (!TextBox.Focused)
				ShowCueIfEmpty();
		}
	}

	/// <summary>
	/// The tool strip (menu) the box is shown in; null while it is in none.
	/// </summary>
	public new ToolStrip? Parent => GetCurrentParent();

	/// <summary>
	/// The drop-down menu the box sits in; null while it is not in one.
	/// </summary>
	public ToolStripDropDown? Dropdown => Owner as ToolStripDropDown ?? GetCurrentParent() as ToolStripDropDown;

	/// <summary>
	/// Leaves only the given menu items of the drop-down shown (the others are hidden, the search
	/// box and separators stay).
	/// </summary>
	public void FillDropDown(IEnumerable<ToolStripItem> items)
	{
		ToolStripDropDown? dropDown = Dropdown;
		if (dropDown == null)
			return;
		var shown = new HashSet<ToolStripItem>(items);
		dropDown.SuspendLayout();
		foreach (ToolStripItem item in dropDown.Items)
		{
			if (item is ToolStripMenuItem)
				item.Available = shown.Contains(item);
		}
		dropDown.ResumeLayout(true);
	}

	/// <summary>
	/// Shows the drop-down (when it is closed) and puts the caret back at the end of the typed
	/// text, so typing goes on in the box.
	/// </summary>
	public void ShowDropdownAndFocus()
	{
		ToolStripDropDown? dropDown = Dropdown;
		if (dropDown != null && !dropDown.Visible)
			dropDown.Show();
		TextBox.Focus();
		TextBox.SelectionStart = TextBox.TextLength;
	}

	private void ShowCueIfEmpty()
	{
		if (showingCue || !string.IsNullOrEmpty(base.Text) || string.IsNullOrEmpty(searchText))
			return;
		showingCue = true;
		textColor = TextBox.ForeColor;
		TextBox.ForeColor = SystemColors.GrayText;
		TextBox.Text = searchText;
	}

	private void HideCue()
	{
		if (!showingCue)
			return;
		showingCue = false;
		TextBox.Text = string.Empty;
		TextBox.ForeColor = textColor;
	}
}
