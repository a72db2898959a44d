using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace MailClient.Common.UI.Automation;

/// <summary>
/// The UI Automation provider of a control whose parts are fragments of their own (days, cards...):
/// the control is the root of the fragments.
/// </summary>
public abstract class UiaRootControlBase<TOwner> : UiaSimpleControlBase<TOwner>, IRawElementProviderFragmentRoot where TOwner : Control
{
	protected UiaRootControlBase(TOwner owner, int controlType)
		: base(owner, controlType)
	{
	}

	/// <summary>
	/// The control's client area on the screen.
	/// </summary>
	public virtual UiaRect BoundingRectangle =>
		Owner.IsHandleCreated && !Owner.IsDisposed ? Owner.RectangleToScreen(Owner.ClientRectangle).ToUiaRect() : UiaRect.Empty;

	public IRawElementProviderFragmentRoot FragmentRoot => this;

	public virtual IRawElementProviderSimple[]? GetEmbeddedFragmentRoots() => null;

	/// <summary>
	/// The root takes its id from its window.
	/// </summary>
	public virtual int[]? GetRuntimeId() => null;

	public virtual IRawElementProviderFragment? Navigate(NavigateDirection direction) => null;

	public virtual void SetFocus() => Owner.Focus();

	public virtual IRawElementProviderFragment? ElementProviderFromPoint(double x, double y) => null;

	public virtual IRawElementProviderFragment? GetFocus() => null;
}
