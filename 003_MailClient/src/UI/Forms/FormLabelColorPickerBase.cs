using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Base of the windows that pick a label colour from a server's fixed palette (Gmail, Exchange).
/// The window takes the size of its content each time its layout may have changed: when it is
/// loaded and when its DPI or font changes.
/// </summary>
public abstract class FormLabelColorPickerBase : Form
{
	protected FormLabelColorPickerBase()
	{
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
	}

	/// <summary>Sizes the window so that its content fits without clipping.</summary>
	protected abstract void AdjustSizeToContent();

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		AdjustSizeToContent();
	}

	protected override void OnDpiChanged(DpiChangedEventArgs e)
	{
		base.OnDpiChanged(e);
		AdjustSizeToContent();
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		if (IsHandleCreated)
			AdjustSizeToContent();
	}
}
