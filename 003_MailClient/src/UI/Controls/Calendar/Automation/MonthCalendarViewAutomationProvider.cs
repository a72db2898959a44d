/*
 * Adds scroll and selection support to the calendar root for the month view. Scroll values are
 * taken from the owner's WinForms HorizontalScroll and VerticalScroll, and focus and selection are
 * reported as day providers. GetSelection walks the owner's selected date range one day at a time.
 * It gets each day's provider through GetProviderForDay, which creates it or reuses a cached one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

#nullable enable
namespace MailClient.UI.Controls.Calendar.Automation
{
  internal class MonthCalendarViewAutomationProvider : CalendarViewAutomationProvider, IScrollProvider, ISelectionProvider
  {
    public MonthCalendarViewAutomationProvider(controlCalendar owner)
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
      // The day provider for SelectedDate, or null when that date is the default value or lies
      // outside the visible range.
      return (IRawElementProviderFragment) this.GetProviderForDay(((controlCalendar) this.Owner).SelectedDate);
    }

    public double HorizontalScrollPercent
    {
      get
      {
        if (!this.HorizontallyScrollable)
          return -1.0;
        int width = ((Control) this.Owner).ClientSize.Width;
        // For example, scroll Value 300 with width 1200 gives 0.25; a zero width gives 0, and -1
        // means not scrollable.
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
        // LargeChange over Maximum as a percentage, e.g. 100 / 400 * 100 = 25; 100 when not
        // scrollable.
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
        // Scrollable only when the bar is both visible and enabled.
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

    /// <summary>
    /// Several days can be selected at once, matching the range walk in GetSelection.
    /// </summary>
    public bool CanSelectMultiple => true;

    public bool IsSelectionRequired => false;

    public IRawElementProviderSimple[]? GetSelection()
    {
      // If either end of the selected range is the default DateTime, nothing is reported as
      // selected.
      if (!(((controlCalendar) this.Owner).SelectedDateStart != new DateTime()) || !(((controlCalendar) this.Owner).SelectedDateEnd != new DateTime()))
        return (IRawElementProviderSimple[]) null;
      List<IRawElementProviderSimple> elementProviderSimpleList = new List<IRawElementProviderSimple>();
      // Inclusive loop stepping one day at a time: a start and end three days apart yield four
      // entries, and a start after the end yields an empty array.
      for (DateTime dateTime = ((controlCalendar) this.Owner).SelectedDateStart; dateTime <= ((controlCalendar) this.Owner).SelectedDateEnd; dateTime = dateTime.AddDays(1.0))
      {
        CalendarDayAutomationProvider day = this.GetProviderForDay(dateTime);
        elementProviderSimpleList.Add((IRawElementProviderSimple) day);
      }
      return elementProviderSimpleList.ToArray();
    }
  }
}
