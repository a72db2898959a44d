/*
 * Shows placeholder text as the box's real content, in PlaceholderTextColor, while the box is
 * empty, and swaps it out for typed input. Focus, key and mouse handling all check the public
 * IsPlaceholderActive flag. They put the placeholder back when the box empties and keep the caret
 * at its start. If the base type has a non-public ShouldChangeTextsInRanges property, edits go
 * through a callback so the first input replaces the placeholder instead of merging with it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.TextBoxEx;

namespace MailClient.UI.Controls.Calendar;

public class TextBoxExCalendar : TextBoxEx
{
    public event KeyEventHandler OnKeyDownHandler;
    public bool IsPlaceholderActive;

    public Color PlaceholderTextColor { get; set; }

    private Color TextColor { get; set; }

    public string TextWithoutPlaceholder =>
        IsPlaceholderActive ? string.Empty : Text;

    public TextBoxExCalendar()
    {
        // The null-conditional means that when no such property exists, nothing is set and edits
        // are not intercepted.
        GetType().GetProperty(
            "ShouldChangeTextsInRanges",
            BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(
            this,
            new Func<int[], string[], bool>(
                OnShouldChangeTextsInRanges));
    }

    protected override void WndProc(ref Message m)
    {
        // Disable rearrangement of text when clicked on one part of text before the placeholder
        const int WM_MOUSEACTIVATE = 0x0021;
        const int WM_LBUTTONDOWN = 0x0201;
        const int MA_ACTIVATEANDEAT = 2;
        const int MA_NOACTIVATEANDEAT = 4;

        // The high word of LParam carries the mouse message that caused activation, so only a left
        // click while the placeholder shows is handled here.
        if (m.Msg == WM_MOUSEACTIVATE && 
            ((int)m.LParam >> 16) == WM_LBUTTONDOWN && 
            IsPlaceholderActive)
        {
            var parent = Focus();
            // Whether or not Focus succeeds, the click is eaten, so the caret cannot land inside
            // the placeholder text.
            m.Result = (IntPtr)(parent 
                ? MA_ACTIVATEANDEAT 
                : MA_NOACTIVATEANDEAT);

            return;
        }

        base.WndProc(ref m);
    }

    protected override void OnGotFocus(EventArgs e)
    {
        if (Text.IsNullOrEmpty())
        {
            SetUpTextBoxPlaceholder();
        }
        else
        {
            if (IsPlaceholderActive)
            {
                SetUpTextBoxPlaceholder();
            }
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
        {
            // This compares the text itself rather than the flag.
            if (Text == PlaceholderText)
            {
                e.Handled = true;
            }
            else if (Text.Length <= 1)
            {
                SetUpTextBoxPlaceholder();
                e.Handled = true;
            }
        }
        else
        {
            if (IsPlaceholderActive)
                RemoveTextBoxPlaceholder();
        }

        OnKeyDownHandler?.Invoke(this, e);
    }

    protected virtual bool OnShouldChangeTextsInRanges(
        int[] ranges,
        string[] texts)
    {
        if (IsPlaceholderActive)
        {
            // Returning false rejects the edit. The deferred call then sets the typed text alone,
            // so typing "5" yields "5".
            BeginInvoke(new Action(() =>
            {
                RemoveTextBoxPlaceholder(
                    string.Join(string.Empty, texts));
            }));
            return false;
        }

        return true;
    }

    private void SetUpTextBoxPlaceholder()
    {
        Text = PlaceholderText;
        // This saves the current colour for RemoveTextBoxPlaceholder to restore.
        TextColor = ForeColor;
        ForeColor = PlaceholderTextColor;
        SelectionStart = 0;
        SelectionLength = 0;
        IsPlaceholderActive = true;
    }

    private void RemoveTextBoxPlaceholder(
        string newText = "")
    {
        Text = newText;
        ForeColor = TextColor;
        IsPlaceholderActive = false;
    }
}
