using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlTextBox;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The search field of the quick select popup: the suggestions for the typed text come from
/// <see cref="SuggestionProvider"/>; until the user types, <see cref="PreselectedValue"/> is the
/// value Enter takes.
/// </summary>
public class ControlQuickSelectSuggestionTextBox : ControlSuggestionTextBox<Suggestion>
{
	private const int WM_PAINT = 0x000F;

	/// <summary>Gives the suggestions for a text.</summary>
	[Browsable(false)]
	[DefaultValue(null)]
	public Func<string, Suggestion[]>? SuggestionProvider { get; set; }

	/// <summary>The value taken when Enter is pressed before anything is typed; typing drops it.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? PreselectedValue { get; set; }

	/// <summary>The color of the line around the box while it has the focus; transparent draws none.</summary>
	public Color FocusedBorderColor
	{
		get => focusedBorderColor;
		set
		{
			focusedBorderColor = value;
			Invalidate();
		}
	}
	private Color focusedBorderColor = SystemColors.Highlight;

	protected override void OnSuggestionNeeded(SuggestionNeededEventArgs e)
	{
		base.OnSuggestionNeeded(e);
		if (e.Handled || SuggestionProvider == null)
			return;
		SetSuggestions(SuggestionProvider(e.Text ?? string.Empty) ?? Array.Empty<Suggestion>());
		e.Handled = true;
	}

	protected override void OnTextChanged(TextChangedEventArgs e)
	{
		// What the user typed replaces the preselected value.
		if (!InsideTextOperation && e.Type != TextChangeType.None)
			PreselectedValue = null;
		base.OnTextChanged(e);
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

	protected override void WndProc(ref Message m)
	{
		base.WndProc(ref m);
		if (m.Msg == WM_PAINT && Focused && focusedBorderColor.A > 0)
		{
			using Graphics g = CreateGraphics();
			using var pen = new Pen(focusedBorderColor);
			g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}
}
