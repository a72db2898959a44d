using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using MailClient.Common.UI.Themes;
using MailClient.UI.Controls.DetailControls;

namespace MailClient.UI.BalloonDetail;

/// <summary>
/// Shows detail balloons next to an area of a control: a borderless popup window that hosts a
/// detail control of the requested type and gives it the value to show. One balloon is shown at
/// a time; the detail controls are kept per type and reused.
/// </summary>
public class BalloonManager : IDisposable
{
	private readonly Control owner;

	private readonly Dictionary<Type, Control> details = new();

	private readonly Timer showTimer = new Timer();

	private readonly Timer hideTimer = new Timer();

	private BalloonForm? form;

	private Control? currentDetail;

	private object? currentValue;

	private Action? pendingShow;

	private bool disposed;

	public BalloonManager(Control owner)
	{
		this.owner = owner;
		showTimer.Tick += (s, e) =>
		{
			showTimer.Stop();
			var show = pendingShow;
			pendingShow = null;
			show?.Invoke();
		};
		hideTimer.Interval = 300;
		hideTimer.Tick += (s, e) =>
		{
			hideTimer.Stop();
			HideBalloon();
		};
	}

	/// <summary>Raised when a balloon appears.</summary>
	public event EventHandler? BalloonShown;

	/// <summary>Raised when the balloon disappears.</summary>
	public event EventHandler? BalloonHidden;

	/// <summary>False turns balloons off: ShowBalloon then does nothing.</summary>
	public bool ShowBalloons { get; set; } = true;

	/// <summary>Delay in milliseconds before a requested balloon appears (0: at once).</summary>
	public int ShowInterval { get; set; }

	/// <summary>Space between the balloon's edge and its detail control.</summary>
	public Padding DetailPadding { get; set; } = new Padding(1);

	/// <summary>When set, the balloon keeps the detail control's own background.</summary>
	public bool IgnoreThemeBackground { get; set; }

	/// <summary>When set, the balloon takes the focus when it appears.</summary>
	public bool FocusBalloon { get; set; }

	/// <summary>When set, the balloon hides as soon as the pointer leaves it.</summary>
	public bool HideBalloonOnMouseLeave { get; set; } = true;

	/// <summary>True while a balloon is visible.</summary>
	public bool IsBalloonShown => form != null && !form.IsDisposed && form.Visible;

	/// <summary>Screen bounds of the visible balloon, or an empty rectangle.</summary>
	public Rectangle CurrentBalloonBounds => IsBalloonShown ? form!.Bounds : Rectangle.Empty;

	/// <summary>
	/// Shows a balloon with a detail control of type <typeparamref name="T"/> for
	/// <paramref name="value"/> next to <paramref name="bounds"/> (client coordinates of
	/// <paramref name="parent"/>). <paramref name="args"/> go to the detail control's constructor
	/// when it takes them.
	/// </summary>
	public void ShowBalloon<T>(object value, Control parent, Rectangle bounds, BalloonAlignment alignment, params object[] args)
	{
		if (disposed || !ShowBalloons || parent == null || parent.IsDisposed)
			return;

		hideTimer.Stop();

		// The same value in the same kind of balloon stays as it is.
		if (IsBalloonShown && currentDetail?.GetType() == typeof(T) && Equals(currentValue, value))
			return;

		Rectangle screenBounds = parent.RectangleToScreen(bounds);
		void Show() => ShowNow(typeof(T), value, parent, screenBounds, alignment, args);

		if (ShowInterval > 0 && !IsBalloonShown)
		{
			pendingShow = Show;
			showTimer.Stop();
			showTimer.Interval = ShowInterval;
			showTimer.Start();
		}
		else
		{
			Show();
		}
	}

	/// <summary>
	/// Hides the balloon unless the pointer is over it; a balloon that stays open because of that
	/// hides when the pointer leaves it.
	/// </summary>
	public void HideBalloon()
	{
		CancelPendingShow();
		if (!IsBalloonShown)
			return;
		if (form!.Bounds.Contains(Control.MousePosition))
		{
			form.HideOnLeave = true;
			return;
		}
		Hide();
	}

	/// <summary>
	/// Hides the balloon a moment later, so that the pointer can move into it first.
	/// </summary>
	public void HideBalloonWithTimeout()
	{
		CancelPendingShow();
		if (!IsBalloonShown)
			return;
		hideTimer.Stop();
		hideTimer.Start();
	}

	/// <summary>
	/// Hides the balloon at once.
	/// </summary>
	public void ForceHideBalloon()
	{
		CancelPendingShow();
		hideTimer.Stop();
		if (IsBalloonShown)
			Hide();
	}

	public void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		CancelPendingShow();
		showTimer.Dispose();
		hideTimer.Dispose();
		if (form != null && !form.IsDisposed)
		{
			form.Controls.Clear();
			form.Dispose();
		}
		foreach (var detail in details.Values)
			detail.Dispose();
		details.Clear();
		form = null;
		currentDetail = null;
	}

	private void CancelPendingShow()
	{
		pendingShow = null;
		showTimer.Stop();
	}

	private void ShowNow(Type detailType, object value, Control parent, Rectangle target, BalloonAlignment alignment, object[] args)
	{
		if (disposed || parent.IsDisposed)
			return;

		var detail = GetDetail(detailType, args);
		if (detail is ControlBalloonDetail balloonDetail)
		{
			if (!balloonDetail.IsValueSupported(value))
				return;
			balloonDetail.SetValue(value);
		}

		if (form == null || form.IsDisposed)
		{
			form = new BalloonForm(this);
			form.FormClosing += (s, e) => (currentDetail as ControlBalloonDetail)?.FormClosing(s, e);
		}

		if (currentDetail != detail)
		{
			form.Controls.Clear();
			if (detail is Form detailForm)
			{
				detailForm.TopLevel = false;
				detailForm.FormBorderStyle = FormBorderStyle.None;
			}
			detail.Dock = DockStyle.Fill;
			form.Controls.Add(detail);
			detail.Visible = true;
			currentDetail = detail;
		}
		currentValue = value;

		form.HideOnLeave = false;
		form.Padding = DetailPadding;
		form.BackColor = IgnoreThemeBackground ? detail.BackColor : ThemeManager.Instance.GetActiveTheme(owner).FormBackground;

		Size detailSize = detail.GetPreferredSize(Size.Empty);
		if (detailSize.Width <= 0 || detailSize.Height <= 0)
			detailSize = detail.Size;
		var size = new Size(detailSize.Width + DetailPadding.Horizontal, detailSize.Height + DetailPadding.Vertical);
		form.Bounds = Place(target, size, alignment);

		bool wasShown = form.Visible;
		form.ShowWithActivation = FocusBalloon;
		if (!wasShown)
		{
			form.Show(owner.FindForm());
			if (FocusBalloon)
				form.Activate();
			BalloonShown?.Invoke(this, EventArgs.Empty);
		}
	}

	private Control GetDetail(Type detailType, object[] args)
	{
		if (details.TryGetValue(detailType, out var existing) && !existing.IsDisposed)
			return existing;

		object? instance = null;
		if (args != null && args.Length > 0)
		{
			// A constructor that takes the extra arguments is used when there is one.
			var ctor = detailType.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(c => ParametersMatch(c.GetParameters(), args));
			if (ctor != null)
				instance = ctor.Invoke(args);
		}
		instance ??= Activator.CreateInstance(detailType, true);

		var control = (Control)instance!;
		details[detailType] = control;
		return control;
	}

	private static bool ParametersMatch(ParameterInfo[] parameters, object[] args)
	{
		if (parameters.Length != args.Length)
			return false;
		for (int i = 0; i < args.Length; i++)
		{
			var type = parameters[i].ParameterType;
			if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(args[i]))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Bounds of a balloon of <paramref name="size"/> on the given side of
	/// <paramref name="target"/>, moved to the other side or into the screen where it does not fit.
	/// </summary>
	private static Rectangle Place(Rectangle target, Size size, BalloonAlignment alignment)
	{
		Rectangle screen = Screen.FromRectangle(target).WorkingArea;
		int x, y;
		switch (alignment)
		{
			case BalloonAlignment.Top:
				x = target.Left + (target.Width - size.Width) / 2;
				y = target.Top - size.Height;
				if (y < screen.Top)
					y = target.Bottom;
				break;
			case BalloonAlignment.Bottom:
				x = target.Left + (target.Width - size.Width) / 2;
				y = target.Bottom;
				if (y + size.Height > screen.Bottom)
					y = target.Top - size.Height;
				break;
			case BalloonAlignment.Left:
				x = target.Left - size.Width;
				y = target.Top + (target.Height - size.Height) / 2;
				if (x < screen.Left)
					x = target.Right;
				break;
			default:
				x = target.Right;
				y = target.Top + (target.Height - size.Height) / 2;
				if (x + size.Width > screen.Right)
					x = target.Left - size.Width;
				break;
		}
		x = Math.Max(screen.Left, Math.Min(x, screen.Right - size.Width));
		y = Math.Max(screen.Top, Math.Min(y, screen.Bottom - size.Height));
		return new Rectangle(new Point(x, y), size);
	}

	private void Hide()
	{
		(currentDetail as ControlBalloonDetail)?.FormHiding();
		form!.Hide();
		currentValue = null;
		BalloonHidden?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// The popup window of a balloon.
	/// </summary>
	private sealed class BalloonForm : Form
	{
		private readonly BalloonManager manager;

		private readonly Timer leaveTimer = new Timer { Interval = 200 };

		public BalloonForm(BalloonManager manager)
		{
			this.manager = manager;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			KeyPreview = true;
			// The pointer is polled, because leaving the form over a child raises no MouseLeave
			// on the form itself.
			leaveTimer.Tick += (s, e) =>
			{
				if (!Visible || Bounds.Contains(MousePosition))
					return;
				if (HideOnLeave || manager.HideBalloonOnMouseLeave)
					manager.ForceHideBalloon();
			};
		}

		/// <summary>Set when a hide was asked for while the pointer was over the balloon.</summary>
		public bool HideOnLeave { get; set; }

		public bool ShowWithActivation { get; set; }

		protected override bool ShowWithoutActivation => !ShowWithActivation;

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				leaveTimer.Start();
			else
				leaveTimer.Stop();
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// A focused balloon closes when the user turns to another window.
			if (ShowWithActivation && Visible)
				manager.ForceHideBalloon();
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				manager.ForceHideBalloon();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				leaveTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
