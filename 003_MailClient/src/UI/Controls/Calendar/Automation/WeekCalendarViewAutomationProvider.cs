/*
 * Week and work-week counterpart of the month calendar root. It answers the same two pattern ids
 * with itself, reports focus as the day provider for SelectedDate and reads scroll values from the
 * owner's WinForms scroll bars. Unlike the month root, it allows no multiple selection and reports
 * no selected days.
 */
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

#nullable enable
namespace MailClient.UI.Controls.Calendar.Automation
{
  internal class WeekCalendarViewAutomationProvider : CalendarViewAutomationProvider, IScrollProvider, ISelectionProvider
  {
    public WeekCalendarViewAutomationProvider(controlCalendar owner)
      : base(owner)
    {
    }

    [return: MarshalAs(UnmanagedType.IUnknown)]
    public override object? GetPatternProvider(int patternId)
    {
      return patternId != 10004 && patternId != 10001 ? base.GetPatternProvider(patternId) : (object) this;
    }

    public override IRawElementProviderFragment? GetFocus()
    {
      // Null when SelectedDate is the default value or falls outside the week range.
      return (IRawElementProviderFragment) this.GetProviderForDay(((controlCalendar) this.Owner).SelectedDate);
    }

    public override IRawElementProviderFragment? Navigate(
      NavigateDirection direction)
    {
      // Children run from GetStartDateTime to GetEndDateTime, which in week views come from
      // WeekView's start and end dates; other directions return null.
      switch (direction)
      {
        case NavigateDirection.FirstChild:
          return (IRawElementProviderFragment) this.GetProviderForDay(this.GetStartDateTime());
        case NavigateDirection.LastChild:
          return (IRawElementProviderFragment) this.GetProviderForDay(this.GetEndDateTime());
        default:
          return (IRawElementProviderFragment) null;
      }
    }

    public double HorizontalScrollPercent
    {
      get
      {
        if (!this.HorizontallyScrollable)
          return -1.0;
        int width = ((Control) this.Owner).ClientSize.Width;
        // For example, Value 90 with width 360 gives 0.25; a zero width gives 0, and -1 when the
        // bar is hidden or disabled.
        return width > 0 ? (double) ((ScrollableControl) this.Owner).HorizontalScroll.Value / (double) width : 0.0;
      }
    }

    public double VerticalScrollPercent
    {
      get
      {
        if (!this.VerticallyScrollable)
          return -1.0;
        int height = ((Control) this.Owner).ClientSize.Height;
        return height > 0 ? (double) ((ScrollableControl) this.Owner).VerticalScroll.Value / (double) height : 0.0;
      }
    }

    public double HorizontalViewSize
    {
      get
      {
        // For example, LargeChange 50 over Maximum 200 gives 25; 100 when not scrollable.
        return this.HorizontallyScrollable ? (double) ((ScrollableControl) this.Owner).HorizontalScroll.LargeChange / (double) ((ScrollableControl) this.Owner).HorizontalScroll.Maximum * 100.0 : 100.0;
      }
    }

    public double VerticalViewSize
    {
      get
      {
        return this.VerticallyScrollable ? (double) ((ScrollableControl) this.Owner).VerticalScroll.LargeChange / (double) ((ScrollableControl) this.Owner).VerticalScroll.Maximum * 100.0 : 100.0;
      }
    }

    public bool HorizontallyScrollable
    {
      get
      {
        // Requires the bar to be both visible and enabled.
        return ((ScrollableControl) this.Owner).HorizontalScroll.Visible && ((ScrollableControl) this.Owner).HorizontalScroll.Enabled;
      }
    }

    public bool VerticallyScrollable
    {
      get
      {
        return ((ScrollableControl) this.Owner).VerticalScroll.Visible && ((ScrollableControl) this.Owner).VerticalScroll.Enabled;
      }
    }

    public void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
    {
    }

    public void SetScrollPercent(double horizontalPercent, double verticalPercent)
    {
    }

    public bool CanSelectMultiple => false;

    public bool IsSelectionRequired => false;

    /// <summary>
    /// Always null, so clients see no selected day in this view.
    /// </summary>
    public IRawElementProviderSimple[]? GetSelection() => (IRawElementProviderSimple[]) null;
  }
}
