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
	private const int WM_IME_STARTCOMPOSITION = 0x010D;
	private const int WM_IME_ENDCOMPOSITION = 0x010E;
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
	/// Whether the box holds plain text only (no blocks for contacts, addresses or links).
	/// </summary>
	[DefaultValue(true)]
	public bool IsPlainTextBox { get; set; } = true;

	/// <summary>
	/// True while a selectable block (an address, a link) is being edited in place.
	/// </summary>
	protected bool EditingSelectableTextBlock { get; set; }

	/// <summary>
	/// True while an input method is composing text in the box.
	/// </summary>
	protected bool IsComposing { get; private set; }

	/// <summary>
	/// True while the input method shows its composition window.
	/// </summary>
	protected bool ImeCompositionWindowShown { get; private set; }

	/// <summary>
	/// True while the text is being set by code rather than typed.
	/// </summary>
	protected bool InsideTextOperation { get; private set; }

	public override string Text
	{
		get => base.Text;
		set
		{
			bool wasInside = InsideTextOperation;
			InsideTextOperation = true;
			try
			{
				base.Text = value;
			}
			finally
			{
				InsideTextOperation = wasInside;
			}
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
		if (m.Msg == WM_IME_STARTCOMPOSITION)
		{
			IsComposing = true;
			ImeCompositionWindowShown = true;
		}
		else if (m.Msg == WM_IME_ENDCOMPOSITION)
		{
			IsComposing = false;
			ImeCompositionWindowShown = false;
		}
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

	private List<TextBlock> textBlocks = new List<TextBlock>();

	/// <summary>
	/// The content of the box as blocks (plain text, addresses, links...); setting them sets the
	/// text the blocks show. Text typed since is read back as plain blocks.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public List<TextBlock> TextBlocks
	{
		get
		{
			if (JoinTextBlocks(textBlocks) != Text)
				textBlocks = SplitIntoTextBlocks(Text);
			return textBlocks;
		}
		set
		{
			textBlocks = value?.ToList() ?? new List<TextBlock>();
			Text = JoinTextBlocks(textBlocks);
		}
	}

	/// <summary>The text that the blocks show together.</summary>
	protected virtual string JoinTextBlocks(IEnumerable<TextBlock> blocks)
	{
		return string.Concat(blocks.Select(b => b.Text));
	}

	/// <summary>Typed text as blocks.</summary>
	protected virtual List<TextBlock> SplitIntoTextBlocks(string text)
	{
		var blocks = new List<TextBlock>();
		if (!string.IsNullOrEmpty(text))
			blocks.Add(new TextBlock { Text = text });
		return blocks;
	}

	/// <summary>How the selectable blocks of the box (addresses, links) look and react.</summary>
	[DefaultValue(TextBlockStyle.Normal)]
	public TextBlockStyle SelectableTextBlockStyle { get; set; } = TextBlockStyle.Normal;

	/// <summary>The context-menu item (of the box this one belongs to) that brings up this display-as box, if any.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public System.Windows.Forms.ToolStripMenuItem? MenuItemAddDisplayAs { get; set; }
}
