using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls.DetailControls;
using Timer = System.Windows.Forms.Timer;

namespace MailClient.UI.BalloonDetail;

/// <summary>
/// Shows the detail balloon of a control: a small window beside a part of the control (an event,
/// an attachment, a contact...) with the details of the value shown there. One balloon is shown at
/// a time; it goes when the mouse leaves it, on Escape, or when the control asks.
/// </summary>
public class BalloonManager : IDisposable
{
	private const int HideTimeout = 400;

	private readonly Control owner;
	private readonly Timer showTimer = new Timer();
	private readonly Timer hideTimer = new Timer { Interval = HideTimeout };
	private FormBalloonDetail? form;
	private object? shownValue;
	private Type? shownType;
	private bool disposed;

	public BalloonManager(Control owner)
	{
		this.owner = owner;
		showTimer.Tick += ShowTimer_Tick;
		hideTimer.Tick += HideTimer_Tick;
	}

	/// <summary>
	/// Raised when a balloon has been shown.
	/// </summary>
	public event EventHandler? BalloonShown;

	/// <summary>
	/// Raised when the balloon has been hidden.
	/// </summary>
	public event EventHandler? BalloonHidden;

	/// <summary>
	/// Whether balloons are shown at all.
	/// </summary>
	public bool ShowBalloons { get; set; } = true;

	/// <summary>
	/// How long (in milliseconds) the mouse has to rest before the balloon is shown.
	/// </summary>
	public int ShowInterval { get; set; }

	/// <summary>
	/// Whether the balloon goes when the mouse leaves it.
	/// </summary>
	public bool HideBalloonOnMouseLeave { get; set; } = true;

	/// <summary>
	/// Whether the balloon takes the focus when it is shown.
	/// </summary>
	public bool FocusBalloon { get; set; }

	/// <summary>
	/// The space around the detail inside the balloon.
	/// </summary>
	public Padding DetailPadding { get; set; } = new Padding(10);

	/// <summary>
	/// Keep the theme's background away from the balloon (the detail paints its own).
	/// </summary>
	public bool IgnoreThemeBackground { get; set; }

	/// <summary>
	/// Whether a balloon is shown (or about to be shown).
	/// </summary>
	public bool IsBalloonShown => form != null && !form.IsDisposed && (form.Visible || showTimer.Enabled);

	/// <summary>
	/// The screen bounds of the balloon shown, or an empty rectangle.
	/// </summary>
	public Rectangle CurrentBalloonBounds => form != null && !form.IsDisposed && form.Visible ? form.Bounds : Rectangle.Empty;

	/// <summary>
	/// Shows a balloon of type <typeparamref name="T"/> with the value, beside the bounds (in
	/// client coordinates of <paramref name="parent"/>). The arguments go to the constructor of
	/// the detail when it has one that takes them, else they are its additional information.
	/// </summary>
	public void ShowBalloon<T>(object value, Control parent, Rectangle bounds, BalloonAlignment alignment, params object?[] args) where T : class
	{
		if (disposed || !ShowBalloons || value == null || parent.IsDisposed)
			return;

		hideTimer.Stop();
		if (form != null && !form.IsDisposed && shownType == typeof(T) && Equals(shownValue, value))
			return;
		ForceHideBalloon();

		Control? detail = CreateDetail(typeof(T), args);
		if (detail == null)
			return;
		if (detail is ControlBalloonDetail balloonDetail)
		{
			if (!balloonDetail.IsValueSupported(value))
			{
				detail.Dispose();
				return;
			}
			balloonDetail.SetValue(value);
		}

		detail.Padding = DetailPadding;
		form = new FormBalloonDetail(detail)
		{
			IgnoreThemeBackground = IgnoreThemeBackground,
			ActivateOnShow = FocusBalloon,
		};
		form.UpdateColors();
		form.MouseLeave += Form_MouseLeave;
		detail.MouseLeave += Form_MouseLeave;
		form.VisibleChanged += Form_VisibleChanged;
		shownValue = value;
		shownType = typeof(T);

		Size size = detail.GetPreferredSize(Size.Empty);
		if (size.Width <= 0 || size.Height <= 0)
			size = detail.Size;
		form.ClientSize = size;
		form.Bounds = Place(parent.RectangleToScreen(bounds), form.Size, alignment);

		if (ShowInterval > 0)
		{
			showTimer.Interval = ShowInterval;
			showTimer.Start();
		}
		else
		{
			ShowForm();
		}
	}

	/// <summary>
	/// Hides the balloon, unless the mouse is over it (it then goes when the mouse leaves it).
	/// </summary>
	public void HideBalloon()
	{
		showTimer.Stop();
		if (form == null || form.IsDisposed)
			return;
		if (form.Visible && form.Bounds.Contains(Control.MousePosition))
			return;
		ForceHideBalloon();
	}

	/// <summary>
	/// Hides the balloon after a moment, unless the mouse has moved onto it by then.
	/// </summary>
	public void HideBalloonWithTimeout()
	{
		showTimer.Stop();
		if (form != null && !form.IsDisposed)
			hideTimer.Start();
	}

	/// <summary>
	/// Hides the balloon at once.
	/// </summary>
	public void ForceHideBalloon()
	{
		showTimer.Stop();
		hideTimer.Stop();
		FormBalloonDetail? old = form;
		form = null;
		shownValue = null;
		shownType = null;
		if (old != null && !old.IsDisposed)
		{
			bool wasVisible = old.Visible;
			old.VisibleChanged -= Form_VisibleChanged;
			old.Close();
			old.Dispose();
			if (wasVisible)
				BalloonHidden?.Invoke(this, EventArgs.Empty);
		}
	}

	private static Control? CreateDetail(Type type, object?[] args)
	{
		if (args.Length > 0)
		{
			try
			{
				return Activator.CreateInstance(type, args) as Control;
			}
			catch (MissingMethodException)
			{
			}
		}
		if (Activator.CreateInstance(type) is not Control control)
			return null;
		if (control is ControlBalloonDetail detail && args.Length > 0)
			detail.AdditionalInfo = args[0];
		return control;
	}

	/// <summary>
	/// The bounds of a balloon of the given size beside the target, kept on the target's screen.
	/// </summary>
	private static Rectangle Place(Rectangle target, Size size, BalloonAlignment alignment)
	{
		Point location = alignment switch
		{
			BalloonAlignment.Top => new Point(target.Left + (target.Width - size.Width) / 2, target.Top - size.Height),
			BalloonAlignment.Bottom => new Point(target.Left + (target.Width - size.Width) / 2, target.Bottom),
			BalloonAlignment.Left => new Point(target.Left - size.Width, target.Top + (target.Height - size.Height) / 2),
			_ => new Point(target.Right, target.Top + (target.Height - size.Height) / 2),
		};
		Rectangle area = Screen.FromRectangle(target).WorkingArea;
		// A balloon that does not fit on its side goes to the opposite one.
		if (alignment == BalloonAlignment.Top && location.Y < area.Top)
			location.Y = target.Bottom;
		else if (alignment == BalloonAlignment.Bottom && location.Y + size.Height > area.Bottom)
			location.Y = target.Top - size.Height;
		else if (alignment == BalloonAlignment.Left && location.X < area.Left)
			location.X = target.Right;
		else if (alignment == BalloonAlignment.Right && location.X + size.Width > area.Right)
			location.X = target.Left - size.Width;
		location.X = Math.Max(area.Left, Math.Min(location.X, area.Right - size.Width));
		location.Y = Math.Max(area.Top, Math.Min(location.Y, area.Bottom - size.Height));
		return new Rectangle(location, size);
	}

	private void ShowForm()
	{
		if (form == null || form.IsDisposed || owner.IsDisposed)
			return;
		form.Show(owner.FindForm());
		if (FocusBalloon)
			form.Activate();
		BalloonShown?.Invoke(this, EventArgs.Empty);
	}

	private void ShowTimer_Tick(object? sender, EventArgs e)
	{
		showTimer.Stop();
		ShowForm();
	}

	private void HideTimer_Tick(object? sender, EventArgs e)
	{
		hideTimer.Stop();
		HideBalloon();
	}

	private void Form_MouseLeave(object? sender, EventArgs e)
	{
		if (HideBalloonOnMouseLeave && form != null && !form.IsDisposed && !form.Bounds.Contains(Control.MousePosition))
			ForceHideBalloon();
	}

	private void Form_VisibleChanged(object? sender, EventArgs e)
	{
		// The balloon hid itself (Escape): it is dropped once its event is over.
		if (sender is FormBalloonDetail hidden && !hidden.Visible && hidden == form)
		{
			form = null;
			shownValue = null;
			shownType = null;
			hidden.VisibleChanged -= Form_VisibleChanged;
			hidden.BeginInvoke(new Action(hidden.Dispose));
			BalloonHidden?.Invoke(this, EventArgs.Empty);
		}
	}

	public void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		ForceHideBalloon();
		showTimer.Dispose();
		hideTimer.Dispose();
	}
}
