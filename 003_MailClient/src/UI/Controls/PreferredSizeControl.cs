using System.Drawing;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A control whose preferred size is computed by GetPreferredSizeInternal (and used when it is
/// AutoSize); ResetPreferredSize tells the control and its parent that the size changed.
/// </summary>
public class PreferredSizeControl : Control
{
	public override Size GetPreferredSize(Size proposedSize)
	{
		return GetPreferredSizeInternal(proposedSize);
	}

	/// <summary>
	/// The preferred size for the proposed size; by default the control's current size.
	/// </summary>
	protected virtual Size GetPreferredSizeInternal(Size proposedSize)
	{
		return Size;
	}

	/// <summary>
	/// Called when what the preferred size depends on (text, font, scale) changed: an AutoSize
	/// control takes its new size and the parent lays out again.
	/// </summary>
	protected void ResetPreferredSize()
	{
		if (AutoSize)
			Size = GetPreferredSize(Size.Empty);
		Parent?.PerformLayout(this, "PreferredSize");
		Invalidate();
	}

	/// <summary>
	/// The automation provider of the control; null leaves the control to the platform's default.
	/// </summary>
	protected virtual IRawElementProviderSimple GetUIAutomationProvider()
	{
		return null!;
	}
}
