/*
 * Collects a search text, a replacement text and a match-case flag, and passes them to the four
 * delegates the editor supplies. Each button forwards the current texts when clicked. Editing the
 * search text or the case option calls the reset delegate, so the editor can begin a fresh search.
 * SetReplaceMode shows or hides the replace row and its two buttons: first from the constructor
 * argument, then each time the options button is clicked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Find and replace dialog. The search itself is done by the editor through the delegates it
/// hands in; the dialog only collects the texts and options.
/// </summary>
public class FormFindAndReplace : Form
{
	/// <summary>
	/// Any of the four delegates may be null; every call site uses ?.Invoke, so a missing delegate
	/// turns its button or event into a no-op.
	/// </summary>
	private readonly FindReplaceResetDelegate resetDelegate;
	private readonly FindNextDelegate findNextDelegate;
	private readonly FindReplaceOneDelegate replaceOneDelegate;
	private readonly FindReplaceAllDelegate replaceAllDelegate;

	private readonly TextBox textFind;
	private readonly TextBox textReplace;
	private readonly Label labelReplace;
	private readonly CheckBox checkMatchCase;
	private readonly Button buttonReplace;
	private readonly Button buttonReplaceAll;
	private readonly Button buttonOptions;

	internal FormFindAndReplace(string initText, FindReplaceResetDelegate reset, FindNextDelegate findNext, FindReplaceOneDelegate replaceOne, FindReplaceAllDelegate replaceAll, bool replace)
	{
		this.resetDelegate = reset;
		this.findNextDelegate = findNext;
		this.replaceOneDelegate = replaceOne;
		this.replaceAllDelegate = replaceAll;

		var labelFind = new Label { Text = "Find what:", AutoSize = true, Location = new Point(12, 15) };
		// A null initial text is shown as an empty box.
		this.textFind = new TextBox { Location = new Point(100, 12), Width = 230, Text = initText ?? string.Empty };
		this.labelReplace = new Label { Text = "Replace with:", AutoSize = true, Location = new Point(12, 45) };
		this.textReplace = new TextBox { Location = new Point(100, 42), Width = 230 };
		this.checkMatchCase = new CheckBox { Text = "Match case", AutoSize = true, Location = new Point(12, 75) };

		var buttonFindNext = new Button { Text = "Find Next", Location = new Point(345, 10), Width = 95 };
		this.buttonReplace = new Button { Text = "Replace", Location = new Point(345, 40), Width = 95 };
		this.buttonReplaceAll = new Button { Text = "Replace All", Location = new Point(345, 70), Width = 95 };
		this.buttonOptions = new Button { Location = new Point(345, 100), Width = 95 };
		var buttonClose = new Button { Text = Resources.htmleditorcontrol_base.Close, DialogResult = DialogResult.Cancel, Location = new Point(345, 130), Width = 95 };

		buttonFindNext.Click += (s, e) => this.findNextDelegate?.Invoke(this.textFind.Text, this.checkMatchCase.Checked);
		this.buttonReplace.Click += (s, e) => this.replaceOneDelegate?.Invoke(this.textFind.Text, this.textReplace.Text, this.checkMatchCase.Checked);
		this.buttonReplaceAll.Click += (s, e) => this.replaceAllDelegate?.Invoke(this.textFind.Text, this.textReplace.Text, this.checkMatchCase.Checked);
		// Toggles from the replace box's current visibility, so each click flips between the
		// find-only layout and the full replace layout.
		this.buttonOptions.Click += (s, e) => this.SetReplaceMode(!this.textReplace.Visible);
		// A changed search text or option starts the search over from the top.
		this.textFind.TextChanged += (s, e) => this.resetDelegate?.Invoke();
		this.checkMatchCase.CheckedChanged += (s, e) => this.resetDelegate?.Invoke();

		this.Controls.AddRange(new Control[] { labelFind, this.textFind, this.labelReplace, this.textReplace, this.checkMatchCase, buttonFindNext, this.buttonReplace, this.buttonReplaceAll, this.buttonOptions, buttonClose });
		// Enter anywhere in the dialog runs Find Next, and Escape clicks Close.
		this.AcceptButton = buttonFindNext;
		this.CancelButton = buttonClose;
		this.ClientSize = new Size(452, 165);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.Text = Resources.htmleditorcontrol_base.FindAndReplace;

		// Runs after every control exists, because it sets their visibility and gives the options
		// button its first caption.
		this.SetReplaceMode(replace);
	}

	/// <summary>
	/// Hidden controls keep their fixed positions and the client size never changes. Only
	/// visibility and the options caption differ between the two modes.
	/// </summary>
	private void SetReplaceMode(bool replace)
	{
		this.labelReplace.Visible = replace;
		this.textReplace.Visible = replace;
		this.buttonReplace.Visible = replace;
		this.buttonReplaceAll.Visible = replace;
		this.buttonOptions.Text = replace ? Resources.htmleditorcontrol_base.LessOptions : Resources.htmleditorcontrol_base.MoreOptions;
	}
}
