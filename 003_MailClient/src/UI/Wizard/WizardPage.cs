using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Wizard;

/// <summary>
/// One page of a <see cref="Wizard"/>. The wizard raises the Close events when the page is left
/// and the Show events when it is entered.
/// </summary>
public class WizardPage : Panel
{
	public WizardPage()
	{
		Dock = DockStyle.Fill;
	}

	/// <summary>The step this page belongs to (pages with the same description form one step).</summary>
	[DefaultValue("")]
	public string Description { get; set; } = string.Empty;

	/// <summary>When set, "Next" finishes the wizard on this page.</summary>
	[DefaultValue(false)]
	public bool IsFinishPage { get; set; }

	/// <summary>The page is left with "Next"; the handler may cancel or pick the next page.</summary>
	public event PageEventHandler? CloseFromNext;

	/// <summary>The page is left with "Back"; the handler may cancel or pick the previous page.</summary>
	public event PageEventHandler? CloseFromBack;

	/// <summary>The page is entered with "Next".</summary>
	public event EventHandler? ShowFromNext;

	/// <summary>The page is entered with "Back".</summary>
	public event EventHandler? ShowFromBack;

	internal void OnCloseFromNext(PageEventArgs e) => CloseFromNext?.Invoke(this, e);

	internal void OnCloseFromBack(PageEventArgs e) => CloseFromBack?.Invoke(this, e);

	internal void OnShowFromNext() => ShowFromNext?.Invoke(this, EventArgs.Empty);

	internal void OnShowFromBack() => ShowFromBack?.Invoke(this, EventArgs.Empty);
}
