using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls.DetailControls;

namespace MailClient.UI.BalloonDetail;

/// <summary>
/// Shows the detail balloons of a control: one balloon at a time, placed next to the area it
/// describes. A balloon is hidden when the mouse leaves that area, unless the mouse went onto
/// the balloon (it is then hidden when the mouse leaves the balloon).
/// </summary>
public class BalloonManager : IDisposable
{
	private const int MaxBalloonWidth = 400;
	private const int Gap = 4;

	private readonly Control owner;
	private readonly System.Windows.Forms.Timer leaveTimer = new System.Windows.Forms.Timer { Interval = 300 };
	private FormBalloonDetail? balloon;

	public BalloonManager(Control owner)
	{
		this.owner = owner;
		leaveTimer.Tick += LeaveTimer_Tick;
	}

	/// <summary>
	/// The screen bounds of the balloon shown; empty when none is shown.
	/// </summary>
	public Rectangle CurrentBalloonBounds => balloon != null && !balloon.IsDisposed && balloon.Visible ? balloon.Bounds : Rectangle.Empty;

	/// <summary>
	/// Whether a balloon is shown.
	/// </summary>
	public bool IsBalloonShown => CurrentBalloonBounds != Rectangle.Empty;

	/// <summary>
	/// Shows a balloon of the content type T with the value, next to the bounds (in the
	/// coordinates of parent) on the side given. The other arguments go to the constructor of T
	/// when it takes them; otherwise (one argument) they are the additional information of the
	/// balloon. Nothing is shown when T does not support the value.
	/// </summary>
	public void ShowBalloon<T>(object value, Control parent, Rectangle bounds, BalloonAlignment alignment, params object?[] args) where T : ControlBalloonDetail
	{
		ForceHideBalloon();
		if (value == null || parent.IsDisposed)
			return;

		T detail = CreateDetail<T>(args);
		if (!detail.IsValueSupported(value))
		{
			detail.Dispose();
			return;
		}
		detail.SetValue(value);

		balloon = new FormBalloonDetail(detail);
		Size size = balloon.GetBalloonSize(MaxBalloonWidth);
		Rectangle target = new Rectangle(parent.PointToScreen(bounds.Location), bounds.Size);
		Rectangle screen = Screen.FromRectangle(target).WorkingArea;
		Point location = alignment switch
		{
			BalloonAlignment.Top => new Point(target.Left, target.Top - size.Height - Gap),
			BalloonAlignment.Left => new Point(target.Left - size.Width - Gap, target.Top),
			BalloonAlignment.Right => new Point(target.Right + Gap, target.Top),
			_ => new Point(target.Left, target.Bottom + Gap),
		};
		location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - size.Width));
		location.Y = Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - size.Height));
		balloon.Bounds = new Rectangle(location, size);
		balloon.Show(owner.FindForm());
	}

	/// <summary>
	/// Hides the balloon once the mouse is neither on it nor on the control that owns it.
	/// </summary>
	public void HideBalloon()
	{
		if (balloon == null)
			return;
		if (balloon.Bounds.Contains(Control.MousePosition))
			leaveTimer.Start();
		else
			ForceHideBalloon();
	}

	/// <summary>
	/// Hides the balloon now.
	/// </summary>
	public void ForceHideBalloon()
	{
		leaveTimer.Stop();
		FormBalloonDetail? shown = balloon;
		balloon = null;
		if (shown != null && !shown.IsDisposed)
		{
			shown.Hide();
			shown.Dispose();
		}
	}

	public void Dispose()
	{
		ForceHideBalloon();
		leaveTimer.Dispose();
	}

	private void LeaveTimer_Tick(object? sender, EventArgs e)
	{
		if (balloon == null || !balloon.Bounds.Contains(Control.MousePosition))
			ForceHideBalloon();
	}

	private static T CreateDetail<T>(object?[] args) where T : ControlBalloonDetail
	{
		if (args.Length > 0 && typeof(T).GetConstructors().Any(c => Fits(c.GetParameters(), args)))
			return (T)Activator.CreateInstance(typeof(T), args)!;
		T detail = Activator.CreateInstance<T>();
		if (args.Length > 0)
			detail.AdditionalInfo = args.Length == 1 ? args[0] : args;
		return detail;
	}

	private static bool Fits(System.Reflection.ParameterInfo[] parameters, object?[] args)
	{
		if (parameters.Length != args.Length)
			return false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == null ? parameters[i].ParameterType.IsValueType && Nullable.GetUnderlyingType(parameters[i].ParameterType) == null : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
				return false;
		}
		return true;
	}
}
