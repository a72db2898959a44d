using System.Runtime.InteropServices;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace MailClient.Common.UI.Automation;

/// <summary>
/// The UI Automation provider of a control: it answers the common properties from the control and
/// leaves the patterns to the derived providers.
/// </summary>
public abstract class UiaSimpleControlBase<TOwner> : IRawElementProviderSimple where TOwner : Control
{
	private const int ControlTypeProperty = 30003;
	private const int NameProperty = 30005;
	private const int AutomationIdProperty = 30011;
	private const int HasKeyboardFocusProperty = 30008;
	private const int IsKeyboardFocusableProperty = 30009;
	private const int IsEnabledProperty = 30010;
	private const int IsOffscreenProperty = 30022;

	protected UiaSimpleControlBase(TOwner owner, int controlType)
	{
		Owner = owner;
		ControlType = controlType;
	}

	/// <summary>
	/// The control that the provider stands for.
	/// </summary>
	public TOwner Owner { get; }

	/// <summary>
	/// The UI Automation control type id of the control.
	/// </summary>
	public int ControlType { get; }

	public bool IsDisposed => Owner.IsDisposed;

	public virtual ProviderOptions ProviderOptions => ProviderOptions.ServerSideProvider | ProviderOptions.UseComThreading;

	public virtual IRawElementProviderSimple? HostRawElementProvider => null;

	[return: MarshalAs(UnmanagedType.IUnknown)]
	public virtual object? GetPatternProvider(int patternId) => null;

	public virtual object? GetPropertyValue(int propertyId)
	{
		switch (propertyId)
		{
			case ControlTypeProperty:
				return ControlType;
			case NameProperty:
				return Owner.AccessibleName ?? Owner.Text;
			case AutomationIdProperty:
				return Owner.Name;
			case HasKeyboardFocusProperty:
				return Owner.Focused;
			case IsKeyboardFocusableProperty:
				return Owner.CanFocus;
			case IsEnabledProperty:
				return Owner.Enabled;
			case IsOffscreenProperty:
				return !Owner.Visible;
			default:
				return null;
		}
	}
}
