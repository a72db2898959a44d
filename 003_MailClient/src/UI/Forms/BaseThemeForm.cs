using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Forms;

/// <summary>
/// Base of the plain (non-borderless) windows that follow the colour theme: popups and
/// notification windows. The active theme is applied when the window's handle is made and again
/// whenever the theme changes; derived windows change how the window itself
/// (<see cref="setTheme"/>) or each control (<see cref="setThemeForControl"/>) is coloured.
/// </summary>
public class BaseThemeForm : Form
{
	public BaseThemeForm()
	{
		if (!CommonUIUtils.DesignMode)
			ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;
	}

	/// <summary>Set when the window keeps its own colours and ignores the theme.</summary>
	[Browsable(false)]
	[DefaultValue(false)]
	public bool IgnoreTheme { get; set; }

	/// <summary>Applies the active theme again (after the window changed what it shows, for example).</summary>
	public void ApplyTheme()
	{
		if (!IgnoreTheme && !CommonUIUtils.DesignMode && !IsDisposed)
			setTheme(ThemeManager.Instance.GetActiveTheme(this));
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		ApplyTheme();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;
		base.Dispose(disposing);
	}

	/// <summary>
	/// Applies the theme to the window and all its controls.
	/// </summary>
	protected virtual void setTheme(IColorTheme theme)
	{
		BackColor = theme.FormBackground.EnsureOpaqueOnWindows();
		ForeColor = theme.FormForeground;
		setThemeForChildControl(this, theme);
		Invalidate(true);
	}

	/// <summary>
	/// Applies the theme to one control (its children are visited by <see cref="setThemeForChildControl"/>).
	/// </summary>
	protected virtual void setThemeForControl(Control control, IColorTheme theme)
	{
		CommonThemeSetter.SetThemeForControl(control, theme);
	}

	/// <summary>
	/// Applies the theme to every control inside <paramref name="parent"/>, at any depth (not to
	/// <paramref name="parent"/> itself).
	/// </summary>
	protected void setThemeForChildControl(Control parent, IColorTheme theme)
	{
		foreach (Control control in parent.Controls)
		{
			setThemeForControl(control, theme);
			setThemeForChildControl(control, theme);
		}
	}

	private void ThemeManager_ThemeChanged(object sender, EventArgs e)
	{
		if (IsHandleCreated && InvokeRequired)
			BeginInvoke(new Action(ApplyTheme));
		else
			ApplyTheme();
	}
}
