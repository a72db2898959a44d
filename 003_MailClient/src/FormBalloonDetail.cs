using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;
using MailClient.UI.Controls.DetailControls;

namespace MailClient;

/// <summary>
/// The borderless window of a detail balloon: it holds one detail control, in the popup colours
/// of the theme, and closes it when it is closed itself.
/// </summary>
public class FormBalloonDetail : System.Windows.Forms.Form
{
	public FormBalloonDetail(Control detail)
	{
		FormBorderStyle = FormBorderStyle.None;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.Manual;
		KeyPreview = true;
		Detail = detail;
		detail.Dock = DockStyle.Fill;
		Controls.Add(detail);
		UpdateColors();
		ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;
	}

	/// <summary>
	/// The detail control shown.
	/// </summary>
	public Control Detail { get; }

	/// <summary>
	/// Keep the theme's background away (the detail paints its own).
	/// </summary>
	public bool IgnoreThemeBackground { get; set; }

	/// <summary>
	/// Whether the balloon takes the focus when it is shown.
	/// </summary>
	public bool ActivateOnShow { get; set; }

	protected override bool ShowWithoutActivation => !ActivateOnShow;

	/// <summary>
	/// Takes the popup colours of the active theme.
	/// </summary>
	public void UpdateColors()
	{
		IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
		if (!IgnoreThemeBackground)
			BackColor = Detail.BackColor = theme.PopupBackground;
		ForeColor = Detail.ForeColor = theme.PopupText;
	}

	private void ThemeManager_ThemeChanged(object? sender, EventArgs e)
	{
		UpdateColors();
		Invalidate(true);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (e.KeyCode == Keys.Escape)
		{
			Hide();
			e.Handled = true;
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		using var pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).NotificationWindowBorder);
		e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		(Detail as ControlBalloonDetail)?.FormClosing(this, e);
		base.OnFormClosing(e);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		if (!Visible)
			(Detail as ControlBalloonDetail)?.FormHiding();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;
		base.Dispose(disposing);
	}
}
