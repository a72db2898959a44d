/*
 * Wraps a ControlDisplayContact for UI Automation on top of UiaSimpleControlBase. It answers one
 * pattern id with itself as a read-only value provider and one property id with the control's
 * DisplayString. Every other id is passed to the base class, and the value text is read from
 * PartStatus.
 */
using MailClient.Common.UI.Automation;
using System.Runtime.InteropServices;
using System.Windows.Automation.Provider;

#nullable enable
namespace MailClient.UI.Controls.Automation
{
  public class ControlDisplayContactAutomationProvider : 
    UiaSimpleControlBase<ControlDisplayContact>,
    IValueProvider
  {
    public ControlDisplayContactAutomationProvider(ControlDisplayContact control)
      : base(control, 50033)
    {
    }

    [return: MarshalAs(UnmanagedType.IUnknown)]
    public override object? GetPatternProvider(int patternId)
    {
      return patternId != 10002 ? base.GetPatternProvider(patternId) : (object) this;
    }

    public override object? GetPropertyValue(int propertyId)
    {
      return propertyId != 30005 ? base.GetPropertyValue(propertyId) : (object) ((ControlDisplayContact) this.Owner).DisplayString;
    }

    public void SetValue(
      [MarshalAs(UnmanagedType.LPWStr)][In] string? value)
    {
    }

    public string Value => ((ControlDisplayContact) this.Owner).PartStatus;

    public bool IsReadOnly => true;
  }
}
