/*
 * Forms the UI Automation root of the calendar control, whose children are per-day providers. It
 * reads the owner's WeekView when ActualViewType is Week or WorkWeek and its MonthView otherwise.
 * GetProviderForDay creates day providers on demand, caches them under the date's short-date
 * string and numbers them from idCounter. It only does so for dates within the range from
 * GetStartDateTime to GetEndDateTime. Hit testing maps a screen point to a date, then checks that
 * day's events against their rectangles and returns an event provider or else the day provider.
 */
using MailClient.Collections;
using MailClient.Common.UI.Automation;
using MailClient.Schedule.Event;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

#nullable enable
namespace MailClient.UI.Controls.Calendar.Automation
{
  internal class CalendarViewAutomationProvider : 
    UiaRootControlBase<controlCalendar>
  {
    private int idCounter;
    /// <summary>
    /// Keyed by ToShortDateString, so all times on the same calendar day share one provider; the
    /// keys follow the current culture's short date format.
    /// </summary>
    private readonly WeakDictionary<string, CalendarDayAutomationProvider> cachedDays = new WeakDictionary<string, CalendarDayAutomationProvider>();

    public CalendarViewAutomationProvider(controlCalendar owner)
      : base(owner, 50008)
    {
    }

    public override IRawElementProviderFragment? Navigate(
      NavigateDirection direction)
    {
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

    public override object? GetPropertyValue(int propertyId)
    {
      return propertyId != 30005 ? base.GetPropertyValue(propertyId) : (object) MailClient.Resources.UI.Forms.Calendar;
    }

    public bool IsActualViewTypeWeek(controlCalendar.ViewType actualViewType)
    {
      // Week and WorkWeek use WeekView; every other view type falls back to MonthView in the
      // helpers below.
      return actualViewType == controlCalendar.ViewType.Week || actualViewType == controlCalendar.ViewType.WorkWeek;
    }

    public DateTime GetStartDateTime()
    {
      return !this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType) ? ((controlCalendar) this.Owner).MonthView.MonthStartDate : ((controlCalendar) this.Owner).WeekView.WeekStartDate;
    }

    private bool IsWholeMonth()
    {
      // Takes the first day of the month that contains the date 14 days after VisiblePartStart,
      // then checks that the visible range covers that whole month. For example, a start on the
      // 28th of one month lands in the next month, whose 1st through last day must then lie inside
      // the range.
      DateTime dateTime = ((controlCalendar) this.Owner).VisiblePartStart.AddDays(14.0);
      dateTime = new DateTime(dateTime.Year, dateTime.Month, 1);
      try
      {
        if (((controlCalendar) this.Owner).VisiblePartStart <= dateTime && ((controlCalendar) this.Owner).VisiblePartEnd >= dateTime.AddMonths(1).AddDays(-1.0))
          return true;
      }
      catch (ArgumentOutOfRangeException)
      {
      }
      // Reached both when the range does not cover the month and when AddMonths or AddDays
      // overflow near DateTime.MaxValue.
      return false;
    }

    public void ScrollIntoView()
    {
    }

    public DateTime GetEndDateTime()
    {
      return !this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType) ? ((controlCalendar) this.Owner).MonthView.MonthEndDate : ((controlCalendar) this.Owner).WeekView.WeekEndDate;
    }

    public DateTime GetDateTimeAt(Point point)
    {
      if (this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType))
      {
        bool out_isLargerPart;
        // Only the returned date is used; the extra output flag is discarded.
        return ((controlCalendar) this.Owner).WeekView.GetDateTimeAt(point, true, out out_isLargerPart);
      }
      bool out_isHeaderDate;
      return ((controlCalendar) this.Owner).MonthView.GetDateTimeAt(point, out out_isHeaderDate);
    }

    public override IRawElementProviderFragment? ElementProviderFromPoint(
      double x,
      double y)
    {
      Point client = ((Control) this.Owner).PointToClient(new Point((int) x, (int) y));
      DateTime dateAt = this.GetDateTimeAt(client);
      // A default DateTime from GetDateTimeAt is treated as no day, so no provider is returned.
      if (!(dateAt != new DateTime()))
        return (IRawElementProviderFragment) null;
      // Events are tested in the order GetEventItemsInDay yields them, and the first one whose
      // rectangle contains the point wins; a point on no event returns the day itself.
      foreach (EventItem eventItem in this.GetEventItemsInDay(dateAt))
      {
        if (this.GetEventItemRectangle(eventItem, dateAt).Contains(client))
          return (IRawElementProviderFragment) this.GetProviderForDay(dateAt)?.getProviderForEventItem(eventItem);
      }
      return (IRawElementProviderFragment) this.GetProviderForDay(dateAt);
    }

    public Rectangle GetEventItemRectangle(EventItem eventItem, DateTime dateTime)
    {
      if (this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType))
      {
        int day = dateTime.Day;
        DateTime startLocal = ((ScheduleItem<EventItem>) eventItem).StartLocal;
        // Compared by day of month only.
        bool isNotStartDay = day != startLocal.Day;
        bool out_isStart;
        bool out_isEnd;
        bool out_isStarting;
        bool ofSingleDayEvent;
        bool is_up_to_date;
        Rectangle out_rectangle;
        // Multiday events get a rectangle for the given date from WeekView; single-day events get
        // a float rectangle that is rounded to the nearest integer rectangle.
        if (CalendarUtils.IsMultiday((IEvent) eventItem))
        {
          ((controlCalendar) this.Owner).WeekView.GetMultiDayEventRectangle(eventItem, out out_isStart, out out_isEnd, out out_isStarting, out ofSingleDayEvent, out is_up_to_date, out out_rectangle, new DateTime?(dateTime));
          return out_rectangle;
        }
        ((controlCalendar) this.Owner).WeekView.GetEventRectangle((IEvent) eventItem, false, isNotStartDay, out DateTime _, out DateTime _, out bool _, out int _, out RectangleF eventRectangle);
        return Rectangle.Round(eventRectangle);
      }
      // Month view rectangles are computed relative to the start of the week that contains the
      // date.
      DateTime startOfTheWeek = ((controlCalendar) this.Owner).MonthView.getStartOfTheWeek(dateTime);
      return ((controlCalendar) this.Owner).MonthView.GetEventItemRectangle(eventItem, startOfTheWeek, new DateTime?(dateTime), false);
    }

    public void ScrollOnEvent(EventItem eventItem)
    {
      if (this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType))
        ((controlCalendar) this.Owner).WeekView.ScrollToEventItem(eventItem);
      else
        ((controlCalendar) this.Owner).MonthView.ScrollToEventItem(eventItem);
    }

    public Rectangle GetDayRectangle(DateTime dateTime)
    {
      return this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType) ? ((controlCalendar) this.Owner).WeekView.GetDayRectangle(dateTime) : ((controlCalendar) this.Owner).MonthView.GetDayRectangle(dateTime);
    }

    public bool IsDateTimeValid(DateTime dateTime)
    {
      // Inclusive at both ends of the range from GetStartDateTime to GetEndDateTime.
      return !(dateTime < this.GetStartDateTime()) && !(dateTime > this.GetEndDateTime());
    }

    internal CalendarDayAutomationProvider? GetProviderForDay(DateTime dateTime)
    {
      // Default dates and dates outside the visible range give null, so callers must handle a
      // missing day.
      if (dateTime == new DateTime())
        return (CalendarDayAutomationProvider) null;
      if (!this.IsDateTimeValid(dateTime))
        return (CalendarDayAutomationProvider) null;
      string providerIdentifierForDay = this.GetProviderIdentifierForDay(dateTime);
      CalendarDayAutomationProvider day;
      if (this.cachedDays.TryGetValue(providerIdentifierForDay, out day))
        return day;
      // Incremented before use, so the first day provider gets id 1; the assignment expression
      // both caches the new provider and returns it.
      ++this.idCounter;
      return this.cachedDays[providerIdentifierForDay] = new CalendarDayAutomationProvider(this, dateTime, this.idCounter);
    }

    public string GetProviderIdentifierForDay(DateTime dateTime)
    {
      return dateTime.ToShortDateString();
    }

    public EventItem? GetEventAtLocation(Point point)
    {
      EventItem? eventAtLocation;
      if (this.IsActualViewTypeWeek(((controlCalendar) this.Owner).ActualViewType))
      {
        eventAtLocation = ((controlCalendar) this.Owner).WeekView.GetEventAtLocation(point);
      }
      else
      {
        eventAtLocation = ((controlCalendar) this.Owner).MonthView.GetEventAtLocation(point);
      }
      return eventAtLocation;
    }

    public IEnumerable<EventItem> GetEventItemsInDaySorted(DateTime dateTime)
    {
      // Earlier starts come first, and among equal starts the longer event comes first.
      return this.GetEventItemsInDay(dateTime).OrderBy<EventItem, DateTime>((Func<EventItem, DateTime>) (o => ((ScheduleItem<EventItem>) o).Start)).ThenByDescending<EventItem, TimeSpan>((Func<EventItem, TimeSpan>) (o => ((ScheduleItem<EventItem>) o).Duration));
    }

    public IEnumerable<EventItem> GetEventItemsInDay(DateTime dateTime)
    {
      // A null EventsToShow gives an empty sequence. The filter is a deferred LINQ query and is
      // evaluated again on each enumeration.
      return ((controlCalendar) this.Owner).EventsToShow?.Where<EventItem>((Func<EventItem, bool>) (e => CalendarUtils.IsInDay((IEvent) e, dateTime))) ?? Array.Empty<EventItem>();
    }
  }
}
