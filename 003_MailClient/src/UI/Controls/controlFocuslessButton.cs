using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A windowless button drawn by its owner control (e.g. the "more events" buttons of the month
/// view): the owner forwards its mouse events and paints it; the button raises Click and asks for
/// a repaint through NeedRefresh when its state changes.
/// </summary>
public class controlFocuslessButton
{
	/// <summary>
	/// The state of the button under the mouse.
	/// </summary>
	public enum ButtonState
	{
		None,
		Hover,
		Pressed,
	}

	/// <summary>
	/// How the button reacts to the mouse.
	/// </summary>
	public enum ButtonType
	{
		Push,
		HighlightOnly,
		PushAndHighlight,
	}

	private readonly Image? image;
	private ButtonState state = ButtonState.None;

	public controlFocuslessButton(Image? image)
	{
		this.image = image;
	}

	public bool Visible { get; set; } = true;

	public Point Location { get; set; }

	public Size Size { get; set; }

	public Rectangle Bounds => new Rectangle(Location, Size);

	public ButtonType Type { get; set; } = ButtonType.PushAndHighlight;

	public object? Tag { get; set; }

	public string Text { get; set; } = string.Empty;

	public Font? TextFont { get; set; }

	public Color TextColor { get; set; } = SystemColors.HotTrack;

	public TextFormatFlags TextFormatFlags { get; set; } = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

	/// <summary>
	/// The state of the button (None when the mouse is elsewhere).
	/// </summary>
	public ButtonState ActualButtonState => state;

	/// <summary>
	/// Raised when the button was clicked.
	/// </summary>
	public event EventHandler? Click;

	/// <summary>
	/// Raised when the button needs to be painted again.
	/// </summary>
	public event EventHandler? NeedRefresh;

	public void MouseDown(object sender, MouseEventArgs e)
	{
		if (Visible && e.Button == MouseButtons.Left && Bounds.Contains(e.Location))
			SetState(ButtonState.Pressed);
	}

	public void MouseMove(object sender, MouseEventArgs e)
	{
		if (!Visible)
			return;
		bool inside = Bounds.Contains(e.Location);
		if (state == ButtonState.Pressed)
			return;
		SetState(inside && Type != ButtonType.Push ? ButtonState.Hover : ButtonState.None);
	}

	public void MouseUp(object sender, MouseEventArgs e)
	{
		bool click = state == ButtonState.Pressed && Visible && Bounds.Contains(e.Location);
		SetState(Visible && Bounds.Contains(e.Location) && Type != ButtonType.Push ? ButtonState.Hover : ButtonState.None);
		if (click)
			Click?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Forgets the mouse state (e.g. when the owner's layout changed).
	/// </summary>
	public void Reset()
	{
		SetState(ButtonState.None);
	}

	/// <summary>
	/// Paints the button (without the hover and pressed look when painting to a printer).
	/// </summary>
	public void Paint(Graphics graphics, bool toPrinter)
	{
		if (!Visible || Size.Width <= 0 || Size.Height <= 0)
			return;
		Rectangle bounds = Bounds;
		if (!toPrinter && state != ButtonState.None)
		{
			using (var brush = new SolidBrush(Color.FromArgb(state == ButtonState.Pressed ? 60 : 30, TextColor)))
				graphics.FillRectangle(brush, bounds);
		}
		if (!string.IsNullOrEmpty(Text))
		{
			TextRenderer.DrawText(graphics, Text, TextFont ?? SystemFonts.DefaultFont, bounds, TextColor, TextFormatFlags);
		}
		else if (image != null)
		{
			graphics.DrawImage(image, bounds.Left + (bounds.Width - image.Width) / 2, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
		}
	}

	private void SetState(ButtonState newState)
	{
		if (state == newState)
			return;
		state = newState;
		NeedRefresh?.Invoke(this, EventArgs.Empty);
	}
}
