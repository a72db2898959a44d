/*
 * A tool window that holds the text to find and a case option and turns edits and button presses
 * into events. It does no searching itself: a subscriber reads SearchText and MatchCase when
 * SearchChanged, NextClick or PreviousClick fire.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// The find box of the message view: the text to find, whether case matters, and buttons that
/// go to the next and the previous match.
/// </summary>
public class FormWebBrowserSearch : System.Windows.Forms.Form
{
	private readonly System.Windows.Forms.TextBox textSearch = new System.Windows.Forms.TextBox { Width = 220 };
	private readonly CheckBox checkMatchCase = new CheckBox { Text = "Match case", AutoSize = true };

	public FormWebBrowserSearch()
	{
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		// KeyPreview lets the form's KeyDown handler see Enter before the focused control, so
		// Enter works while typing in the box.
		KeyPreview = true;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var buttonPrevious = new Button { Text = "<", Width = 32 };
		var buttonNext = new Button { Text = ">", Width = 32 };
		// Its Cancel result, together with CancelButton below, lets Escape close the window.
		var buttonClose = new Button { Text = Resources.UI.Forms.Close, AutoSize = true, DialogResult = DialogResult.Cancel };
		var panel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(6), WrapContents = false };
		panel.Controls.AddRange(new Control[] { textSearch, checkMatchCase, buttonPrevious, buttonNext, buttonClose });
		Controls.Add(panel);
		CancelButton = buttonClose;

		textSearch.TextChanged += (s, e) => SearchChanged?.Invoke(this, EventArgs.Empty);
		checkMatchCase.CheckedChanged += (s, e) => SearchChanged?.Invoke(this, EventArgs.Empty);
		buttonNext.Click += (s, e) => NextClick?.Invoke(this, EventArgs.Empty);
		buttonPrevious.Click += (s, e) => PreviousClick?.Invoke(this, EventArgs.Empty);
		KeyDown += (s, e) =>
		{
			// Enter goes to the next match and Shift+Enter to the previous one.
			if (e.KeyCode == Keys.Enter)
			{
				(e.Shift ? PreviousClick : NextClick)?.Invoke(this, EventArgs.Empty);
				// SuppressKeyPress keeps the Enter key from reaching the focused control as well.
				e.Handled = e.SuppressKeyPress = true;
			}
		};
	}

	/// <summary>The text or the case option changed.</summary>
	public event EventHandler? SearchChanged;

	public event EventHandler? NextClick;

	public event EventHandler? PreviousClick;

	public string SearchText => textSearch.Text;

	public bool MatchCase => checkMatchCase.Checked;
}
