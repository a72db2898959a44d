using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls.TextBox;

namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// Themed text box: placeholder text, disabled background, optional Enter key, and a
/// TextChanged event that tells what kind of change it was.
/// </summary>
public class ControlTextBox : System.Windows.Forms.TextBox, IInputControl, IRoundedCornersControl
{
	private const int WM_PAINT = 0x000F;
	private string placeholderText = string.Empty;
	private Color disabledBackColor = SystemColors.Control;
	private Color enabledBackColor = SystemColors.Window;
	private bool applyingBackColor;

	[DefaultValue("")]
	public string PlaceholderText
	{
		get => placeholderText;
		set
		{
			placeholderText = value ?? string.Empty;
			Invalidate();
		}
	}

	/// <summary>
	/// Whether Enter goes to the text box instead of the form's default button.
	/// </summary>
	[DefaultValue(false)]
	public bool AllowEnterKey { get; set; }

	[DefaultValue(true)]
	public bool AllowRoundedCorners { get; set; } = true;

	/// <summary>
	/// Whether text that does not fit ends with an ellipsis while the box is not being edited.
	/// </summary>
	[DefaultValue(false)]
	public bool ShowEllipsis
	{
		get => showEllipsis;
		set { showEllipsis = value; Invalidate(); }
	}
	private bool showEllipsis;

	/// <summary>
	/// The icon drawn at the start of the box.
	/// </summary>
	[DefaultValue(null)]
	public ImageList.ImageList ImageList
	{
		get => imageList;
		set { imageList = value; Invalidate(); }
	}
	private ImageList.ImageList imageList;

	/// <summary>
	/// The single color the icon is drawn in; null keeps its own colors.
	/// </summary>
	[DefaultValue(null)]
	public Color? ImageListTint
	{
		get => imageListTint;
		set { imageListTint = value; Invalidate(); }
	}
	private Color? imageListTint;

	/// <summary>
	/// The background while the box is disabled.
	/// </summary>
	public Color DisabledBackColor
	{
		get => disabledBackColor;
		set
		{
			disabledBackColor = value;
			ApplyBackColor();
		}
	}

	/// <summary>
	/// Raised when the text changes.
	/// </summary>
	public new event EventHandler<TextChangedEventArgs> TextChanged;

	/// <summary>
	/// Selects the text between two positions.
	/// </summary>
	public void SetSelection(int start, int end)
	{
		start = Math.Max(0, Math.Min(start, TextLength));
		end = Math.Max(start, Math.Min(end, TextLength));
		Select(start, end - start);
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		OnTextChanged(new TextChangedEventArgs(default(TextChangeType)));
		Invalidate();
	}

	protected virtual void OnTextChanged(TextChangedEventArgs e)
	{
		TextChanged?.Invoke(this, e);
	}

	protected override bool IsInputKey(Keys keyData)
	{
		if (AllowEnterKey && (keyData & Keys.KeyCode) == Keys.Enter)
			return true;
		return base.IsInputKey(keyData);
	}

	protected override void OnBackColorChanged(EventArgs e)
	{
		if (Enabled && !applyingBackColor)
			enabledBackColor = BackColor;
		base.OnBackColorChanged(e);
	}

	protected override void OnEnabledChanged(EventArgs e)
	{
		base.OnEnabledChanged(e);
		ApplyBackColor();
	}

	private void ApplyBackColor()
	{
		applyingBackColor = true;
		try
		{
			BackColor = Enabled ? enabledBackColor : disabledBackColor;
		}
		finally
		{
			applyingBackColor = false;
		}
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

	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		base.WndProc(ref m);
		// The placeholder is drawn over the empty box after the box has painted itself.
		if (m.Msg == WM_PAINT && TextLength == 0 && !string.IsNullOrEmpty(placeholderText) && !Focused)
		{
			using (Graphics graphics = CreateGraphics())
			{
				TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | (Multiline ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
				flags |= TextAlign switch
				{
					HorizontalAlignment.Center => TextFormatFlags.HorizontalCenter,
					HorizontalAlignment.Right => TextFormatFlags.Right,
					_ => TextFormatFlags.Left,
				};
				TextRenderer.DrawText(graphics, placeholderText, Font, ClientRectangle, SystemColors.GrayText, flags);
			}
		}
	}
}
