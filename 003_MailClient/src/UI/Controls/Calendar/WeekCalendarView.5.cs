/*
 * Paints the inside of the week view: the text, icons and category strip of one event block, the
 * current-time marker, the hour labels down the left panel, and the day backgrounds, selection
 * highlight and grid lines. The event painter builds parallel lists of detail strings and icons,
 * reserves room for the caption, then draws detail lines until one no longer fits and shows the
 * remaining icons as a strip. The hour labels and the grid both turn a row index into a pixel row
 * the same way, from the granularity, `virtualHeight` and the scroll offset. When `paintOptions`
 * is set, both rescale so that a chosen hour range fills the printable height, which keeps labels
 * level with their lines on the page.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Utils;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Schedule.Data;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using MailClient.Storage.Application.Schedule;

namespace MailClient.UI.Controls.Calendar
{
   public partial class WeekCalendarView : CalendarView, IDisposable {
    #region Drawing block
    private void DrawEventItemContent(Graphics ex, EventItem myevent, SizeF scaleFactor, DateTime earlierhour, DateTime laterhour, ref RectangleF rect, System.Windows.Forms.TextFormatFlags captionMoreLinesFormatFlags, System.Windows.Forms.TextFormatFlags formatFlags, bool paintToPrinter, string caption, Color contentTextColor, Color backColor, Font currentCaptionFont) {
      // Two pixels scaled by `scaleFactor`; used as the gap between stacked detail lines and in
      // every fit test below.
      int customMargin = ScaleUtils.Scale(scaleFactor, 2);
      // Narrow events shrink their side margin. For example, with width 40 and customMargin 2 the
      // result is max(4, 20 - 8) = 12, then capped by the field of the same name. It never drops
      // below 2 * customMargin unless the field itself is smaller.
      int eventRightLeftMargin = Math.Min((int)Math.Max(customMargin * 2, rect.Width / 2 - customMargin * 4), this.eventRightLeftMargin);
      // Height of one line in the regular caption font, measured on a short sample with no size
      // limit; it serves as the row height of every detail line.
      Size minimalSize = MeasureText(ex, "foo", fontCaptionRegular, new Size(int.MaxValue, int.MaxValue), formatFlags, paintToPrinter);
      int captionMaxWidth = (int)rect.Width - (2 * eventRightLeftMargin);
      // Starts as the full inner height; the blocks below take away the room reserved for the time
      // line and for the category or icon strip.
      int captionMaxHeght = (int)rect.Height - 2 * eventItemYAxisTopBottomMargin;
      Size minimalSizeCaptionFont = MeasureText(ex, "foo", currentCaptionFont, new Size(int.MaxValue, int.MaxValue), formatFlags, paintToPrinter);
      // Heights an event needs to show a caption plus one more row of icons, of categories or of
      // text.
      int minimalHeightCaptionMoreIcons = minEventHeight + eventItemYAxisMargin + eventIconsHeight;
      int minimalHeightCaptionMoreCategory = minEventHeight + eventItemYAxisMargin + eventCategoryHeight;
      int minimalHeightCaptionMore = minEventHeight + eventItemYAxisMargin + minimalSize.Height;
      // Counts categories only when `HasCategory` is set. Several checks below treat more than one
      // category as needing a strip of its own.
      int categoryForEvents =
        myevent != null && myevent.HasCategory
        ? (myevent as ScheduleItem<EventItem>).CategoryNames.Count
        : 0;
      // The two lists are filled in step, so index i of `additionalText` and index i of
      // `iconsList` describe the same detail. The icon lookup in `DrawAdditionalIcon` depends on
      // this pairing.
      List<string> additionalText = new();
      List<EventIconsManager.IconType> iconsList = new();
      // Adds the time range for every real event, and for a placeholder (null event) unless the
      // view is in InitialEditing. When it is added, the clock is always the first entry.
      if ((myevent == null && Mode != CalendarView.UserMode.InitialEditing) || myevent != null) {
        additionalText.Add(DateTimeUtils.DateTimeToShorterTime(earlierhour) + " - " + DateTimeUtils.DateTimeToShorterTime(laterhour));
        iconsList.Add(EventIconsManager.IconType.Clock);
      }

      if (myevent != null) {
        if (!myevent.Location.IsNullOrEmpty()) {
          additionalText.Add(myevent.Location);
          iconsList.Add(EventIconsManager.IconType.Location);
        }
        // Recurrence text is shown only when the parent has a frequency other than Never. The icon
        // differs depending on whether this item is an Instance of the series.
        if (myevent.ParentItem != null && myevent.ParentItem.Recurrence != null && myevent.ParentItem.Recurrence.Frequency != MailClient.Schedule.Recurrence.RecurrenceFrequency.Never) {
          additionalText.Add(BaseRecurrenceUtils.RecurrenceText(myevent.ParentItem.Recurrence.Frequency, myevent.ParentItem.Recurrence.Interval));
          iconsList.Add(myevent.Type == MailClient.Schedule.Recurrence.RecurringItemType.Instance ? EventIconsManager.IconType.Recurrent : EventIconsManager.IconType.Recurrence);
        }
        if (myevent.HasReminder) {
          additionalText.Add(ReminderUtils.ReminderInText(myevent.ReminderAdvance));
          iconsList.Add(EventIconsManager.IconType.Reminder);
        }
        if (myevent.HasAttachments) {
          additionalText.Add(AttachmentsUtils.AttachmentsCountText(myevent.Attachments.Count));
          iconsList.Add(EventIconsManager.IconType.Attachment);
        }
        if (myevent.Class != null && myevent.Class.Class == StandardScheduleClass.Private) {
          additionalText.Add(MailClient.Resources.UI.Forms.Private);
          iconsList.Add(EventIconsManager.IconType.Private);
        }
        if (myevent.Class != null && myevent.IsOnlineMeeting) {
          additionalText.Add(MailClient.Resources.UI.Controls_base.OnlineMeeting);
          iconsList.Add(EventIconsManager.IconType.OnlineMeeting);
        }
      }
      int positionInAdditionalString = 0;
      bool ignoreAdditionalString = false;
      int categoryPositionX = 0;
      float eventItemYPositionIfMoreLines = 0;
      // Whenever the time range is shown, one regular text line plus a gap is taken from the
      // caption height; each of the three branches takes the same amount.
      if (iconsList.Contains(EventIconsManager.IconType.Clock)) {
        if (categoryForEvents > 1 && rect.Height >= minimalHeightCaptionMoreCategory + minimalSize.Height + customMargin) {
          captionMaxHeght -= customMargin + minimalSize.Height;
        }
        else if (iconsList.Count > 1 && rect.Height >= minimalHeightCaptionMoreIcons + minimalSize.Height + customMargin) {
          captionMaxHeght -= customMargin + minimalSize.Height;
        }
        else {
          captionMaxHeght -= customMargin + minimalSize.Height;
        }
      }
      // With more than one category and more than one icon, the taller of the two strips is
      // reserved. The next block can then take off a strip height as well.
      if (categoryForEvents > 1 && iconsList.Count > 1 && rect.Height >= Math.Max(minimalHeightCaptionMoreCategory, minimalHeightCaptionMoreIcons)) {
        captionMaxHeght -= Math.Max(eventCategoryHeight, eventIconsHeight) + eventItemYAxisMargin;
      }
      // Otherwise the category strip is reserved when it fits; failing that, the icon strip is
      // reserved when there is more than one icon.
      if (categoryForEvents > 1 && rect.Height >= minimalHeightCaptionMoreCategory) {
        captionMaxHeght -= eventCategoryHeight + eventItemYAxisMargin;
      }
      else {
        if (iconsList.Count > 1 && rect.Height >= minimalHeightCaptionMoreIcons) {
          captionMaxHeght -= eventIconsHeight + eventItemYAxisMargin;
        }
      }
      int eventItemYPosition;
      bool measureIsBigger = false;
      // Measures the caption as multi-line text inside the reserved box. If it would overflow,
      // `eventItemYPosition` (the offset from the top of rect where detail lines start) is based
      // on the height that `CropHeightByLastLine` returns instead of the measured height.
      Size measureSizeOne = MeasureText(ex, caption, currentCaptionFont, new Size(captionMaxWidth, captionMaxHeght), captionMoreLinesFormatFlags, paintToPrinter);
      if (measureSizeOne.Height > captionMaxHeght) {
        measureIsBigger = true;
        eventItemYPosition = CropHeightByLastLine(captionMaxHeght, minimalSizeCaptionFont.Height) + eventItemYAxisMargin + customMargin;
      }
      else {
        eventItemYPosition = measureSizeOne.Height + eventItemYAxisMargin + customMargin;
      }
      // Keeps room for at least one caption line: if the detail lines would start above that, they
      // are pushed below one line and the caption is limited to one line.
      if (eventItemYPosition < minimalSizeCaptionFont.Height) {
        eventItemYPosition = minimalSizeCaptionFont.Height + eventItemYAxisMargin + customMargin;
        captionMaxHeght = minimalSizeCaptionFont.Height;
      }
      bool justCaptionAndTime = false;
      // True when rect is tall enough for the caption, a gap and one detail line, plus whichever
      // strip the event needs: categories if more than one, icons if more than one, or the taller
      // of both.
      if ((rect.Height >= minimalHeightCaptionMore && categoryForEvents < 2 && iconsList.Count < 2)
           || (rect.Height >= minimalHeightCaptionMore + customMargin + eventCategoryHeight + eventItemYAxisMargin && categoryForEvents > 1 && iconsList.Count < 2)
           || (rect.Height >= minimalHeightCaptionMore + customMargin + eventIconsHeight + eventItemYAxisMargin && iconsList.Count > 1 && categoryForEvents < 2)
           || (rect.Height >= minimalHeightCaptionMore + customMargin + Math.Max(eventIconsHeight, eventCategoryHeight) + eventItemYAxisMargin && iconsList.Count > 1 && categoryForEvents > 1)) {
        justCaptionAndTime = true;
      }
      // Draws the detail lines top to bottom. The first one that cannot be drawn instead triggers
      // the icon strip for the remaining entries and ends the loop.
      foreach (string shortText in additionalText) {
        // For example, with customMargin 2 and a line height of 15, the third line (position 2)
        // sits 2 * 17 = 34 px below `eventItemYPosition`.
        int realYPosition = eventItemYPosition + positionInAdditionalString * (customMargin + minimalSize.Height);
        bool lastItemFromAdditionalString = positionInAdditionalString + 1 == additionalText.Count;
        //if event for show time, caption and some additional data
        if (additionalText.Count > 0) {
          // Shifts the fit-test position down by the strip height reserved above, using the same
          // conditions as the caption reservation.
          if (categoryForEvents > 1 && iconsList.Count > 1 && rect.Height >= Math.Max(minimalHeightCaptionMoreCategory, minimalHeightCaptionMoreIcons)) {
            realYPosition += Math.Max(eventCategoryHeight, eventIconsHeight);
          }
          if (categoryForEvents > 1 && rect.Height >= minimalHeightCaptionMoreCategory) {
            realYPosition += eventCategoryHeight;
          }
          else {
            if (iconsList.Count > 1 && rect.Height >= minimalHeightCaptionMoreIcons) {
              realYPosition += eventIconsHeight;
            }
          }
        }
        // `ignoreAdditionalString` is never cleared once set. It is set when another line plus a
        // strip would not fit, when the caption was cropped and this is not the first line, or
        // when justCaptionAndTime is false.
        if (categoryForEvents > 1 && !lastItemFromAdditionalString && rect.Height < realYPosition + customMargin + minimalSize.Height + eventCategoryHeight) {
          ignoreAdditionalString = true;
        }
        if (iconsList.Count > 1 && !lastItemFromAdditionalString && rect.Height < realYPosition + customMargin + minimalSize.Height + eventIconsHeight) {
          ignoreAdditionalString = true;
        }
        if (measureIsBigger && positionInAdditionalString > 0) {
          ignoreAdditionalString = true;
        }
        if (!justCaptionAndTime) {
          ignoreAdditionalString = true;
        }
        // When justCaptionAndTime is true, the first line is always drawn. Later lines are drawn
        // only if not ignored and if they fit. The counter is incremented before drawing, so
        // positionInAdditionalString - 1 is the zero-based index of the line being drawn.
        if ((justCaptionAndTime && positionInAdditionalString == 0) || (!ignoreAdditionalString && rect.Height >= minimalHeightCaptionMore && rect.Height >= realYPosition + customMargin + minimalSize.Height)) {          
          positionInAdditionalString += 1;
          var eventCaptionRect = rect;
          // For a short event, where the caption plus top and bottom margins fit within
          // minEventHeight, detail lines start right after one caption line.
          if (measureSizeOne.Height + eventItemYAxisTopBottomMargin * 2 <= minEventHeight) {
            eventItemYPosition = minimalSizeCaptionFont.Height + eventItemYAxisMargin;
          }
          eventCaptionRect.Y += eventItemYPosition;
          var iconCaptionRect = eventCaptionRect;
          // The icon is drawn one scaled pixel higher than its text.
          iconCaptionRect.Y -= ScaleUtils.Scale(scaleFactor, 1);
          // Stores the Y of the first drawn detail line; the caption drawn later is limited to the
          // space above it.
          if (positionInAdditionalString == 1) {
            eventItemYPositionIfMoreLines = eventCaptionRect.Y;
          }
          // A wide block gets an icon and text, with the text moved right by the icon's width. A
          // narrower one gets text only if it is wider than minWidthForAdditionalText. Anything
          // narrower gets nothing.
          if (iconCaptionRect.Width > minWidthForAdditionalTextWithIcon) {
            // The same index selects the icon paired with this text and sets its vertical offset.
            Image image = DrawAdditionalIcon(ex, scaleFactor, ref iconCaptionRect, paintToPrinter, contentTextColor, ref minimalSize, iconsList, positionInAdditionalString - 1, positionInAdditionalString - 1);
            DrawEventItemAdditionalText(ex, shortText, ref eventCaptionRect, formatFlags, paintToPrinter, contentTextColor, ref minimalSize, positionInAdditionalString - 1, image);
          }
          else {
            if (eventCaptionRect.Width > minWidthForAdditionalText) {
              DrawEventItemAdditionalText(ex, shortText, ref eventCaptionRect, formatFlags, paintToPrinter, contentTextColor, ref minimalSize, positionInAdditionalString - 1);
            }
          }
        }
        else {
          // Icons whose one-based index is greater than the number of lines already drawn are
          // collected and drawn bottom-aligned. categoryPositionX becomes twice the margin plus
          // the width that `DrawIcons` returns, so categories start after the icons. On a shorter
          // rect it stays 0.
          if (rect.Height >= minimalHeightCaptionMoreIcons) {
            var additionalIconsList = new List<EventIconsManager.IconType>();
            int indexextendIconsList = 0;
            foreach (var icon in iconsList) {
              indexextendIconsList++;
              if (indexextendIconsList > positionInAdditionalString) {
                additionalIconsList.Add(icon);
              }
            }
            categoryPositionX = eventRightLeftMargin * 2;
            categoryPositionX += EventIconsManager.DrawIcons(additionalIconsList, null, ex, rect, new Padding(eventRightLeftMargin - customMargin, eventItemYAxisTopBottomMargin, eventRightLeftMargin, eventItemYAxisTopBottomMargin), contentTextColor, backColor, scaleFactor, false, VerticalAlignment.Bottom);
          }
          break;
        }
      }


      // The caption uses the same condition as the time range above, so a placeholder in
      // InitialEditing gets no caption here.
      if ((myevent == null && Mode != CalendarView.UserMode.InitialEditing) || myevent != null) {
        if (justCaptionAndTime) {
          // With more than one category and a rect shorter than the category strip, the strip's
          // reserved height is given back to the caption.
          if (categoryForEvents > 1 && rect.Height < eventCategoryHeight) {
            captionMaxHeght += eventCategoryHeight + eventItemYAxisMargin;
          }
          // The caption box ends at the first detail line if one was drawn, otherwise at
          // captionMaxHeght.
          DrawText(ex, caption, currentCaptionFont, new RectangleF(rect.X + eventRightLeftMargin, rect.Y + eventItemYAxisTopBottomMargin, captionMaxWidth, eventItemYPositionIfMoreLines != 0 ? eventItemYPositionIfMoreLines - rect.Y : captionMaxHeght), contentTextColor, captionMoreLinesFormatFlags, paintToPrinter);
        }
        else {
          // Single-row layout: the start time on the right, the caption on the left. For example,
          // with width 120, margin 6, minWidthForCaption 40 and a time width of 30: 120 - 52 - 36
          // = 32 > 0, so the time is drawn at Right - 36.
          string timeInShortDateFormat = DateTimeUtils.DateTimeToShorterTime(earlierhour);
          Size timeInShortDateFormatSize = MeasureText(ex, timeInShortDateFormat, fontHours, new Size(int.MaxValue, int.MaxValue), formatFlags, paintToPrinter);
          int minimalWidthOneEvent = 2 * eventRightLeftMargin + minWidthForCaption;
          int minimalWidthButTime = eventRightLeftMargin + timeInShortDateFormatSize.Width;
          if (rect.Width - minimalWidthOneEvent - minimalWidthButTime > 0) {
            float indentRight = rect.Right - eventRightLeftMargin - timeInShortDateFormatSize.Width;
            var timeRect = new RectangleF(indentRight, rect.Y + eventItemYAxisTopBottomMargin, timeInShortDateFormatSize.Width, minimalSize.Height);
            DrawText(ex, timeInShortDateFormat, fontHours, timeRect, contentTextColor, formatFlags, paintToPrinter);
          }
          // The caption width shrinks by the time width and middleTextMargin only when the time
          // was drawn, using the same width test.
          float captionToTimeMargin = rect.Width - eventRightLeftMargin * 2;
          if (rect.Width - minimalWidthOneEvent - minimalWidthButTime > 0) {
            captionToTimeMargin -= timeInShortDateFormatSize.Width + middleTextMargin;
          }
          var captionRect = new RectangleF(rect.X + eventRightLeftMargin, rect.Y + eventItemYAxisTopBottomMargin, captionToTimeMargin, minimalSizeCaptionFont.Height);
          DrawText(ex, caption, currentCaptionFont, captionRect, contentTextColor, formatFlags, paintToPrinter);
        }
      }
      if (myevent != null) {
        // Categories are drawn only for real events, starting after the icon strip when one was
        // drawn.
        DrawCategoryList(ex, myevent, rect, contentTextColor, backColor, (int)rect.X + categoryPositionX);
      }
    }
    /// <summary>
    /// Returns null when rect is narrower than the 16-pixel scaled icon plus both side margins.
    /// Otherwise it draws the icon at `iconPosition` in a square shifted down by the line index
    /// times (line height + gap). Printing uses a scale of 1.
    /// </summary>
    private Image? DrawAdditionalIcon(Graphics ex, SizeF scaleFactor, ref RectangleF rect, bool paintToPrinter, Color contentTextColor, ref Size labelSize, List<EventIconsManager.IconType> additionalIconsList, int iconPosition, int positionOfAdditionalString) {
      int iconMargin = ScaleUtils.Scale(scaleFactor, 16);
      int customMargin = ScaleUtils.Scale(scaleFactor, 2);
      //too small
      if (rect.Width < iconMargin + (2 * eventRightLeftMargin)) {
        return null;
      }
      return EventIconsManager.DrawIcon(ex, additionalIconsList[iconPosition], new Rectangle((int)rect.X + eventRightLeftMargin - customMargin, (int)rect.Y + eventItemYAxisMargin + positionOfAdditionalString * (labelSize.Height + customMargin), iconMargin, iconMargin), contentTextColor, paintToPrinter ? new SizeF(1, 1) : scaleFactor);
    }
    /// <summary>
    /// Places text in the same row formula as the icon, but the gap is scaled by ParentControl
    /// rather than by a passed factor. A preceding icon moves x right and narrows the width by its
    /// width plus additionalIconAndTextMarginBetween.
    /// </summary>
    private void DrawEventItemAdditionalText(Graphics ex, string text, ref RectangleF rect, System.Windows.Forms.TextFormatFlags formatFlags, bool paintToPrinter, Color contentTextColor, ref Size labelSize, int positionOfAdditionalString, Image iconBefore = null) {
      int x = (int)rect.X + eventRightLeftMargin;
      float width = rect.Width - 2 * eventRightLeftMargin;
      if (iconBefore != null) {
        x = x + iconBefore.Width + additionalIconAndTextMarginBetween;
        width = width - (iconBefore.Width + additionalIconAndTextMarginBetween);
      }
      DrawText(ex,
          text,
          fontCaptionRegular,
          new RectangleF(x, rect.Y + eventItemYAxisMargin + positionOfAdditionalString * (labelSize.Height + ScaleUtils.Scale(ParentControl, 2)), width, labelSize.Height),
          contentTextColor,
          formatFlags,
          paintToPrinter);
    }
    /// <summary>
    /// Finds the first visible day with day &lt; now &lt; day + 1 day and marks the current time in
    /// that column. A dot is drawn on the left edge and a line runs to one pixel short of the next
    /// column's X. Selecting a column ends the loop.
    /// </summary>
    private void DrawNowLine(Graphics ex) {
      for (int i = 0; i < VisibleDays.Count; i++) {
        if (DateTime.Now > VisibleDays[i]) {
            if (DateTime.Now < VisibleDays[i].AddDays(1)) {
              int X = GetColumnX(i);
              int width = GetColumnX(i + 1);
              int GetHourYtop = GetHourY(DateTime.Now, false, WeekCalendarView.SnapToGridMode.Minute);
              //draw a circle, at the start of day(collumn)
              using (Brush myBrush = new SolidBrush(ParentControl.CalendarColors.CurrentTimeLine)) {
                ex.SmoothingMode = SmoothingMode.AntiAlias;
                ex.FillEllipse(myBrush, X - nowLineCircleDiameter / 2, GetHourYtop - nowLineCircleDiameter / 2, nowLineCircleDiameter, nowLineCircleDiameter);
                ex.SmoothingMode = SmoothingMode.Default;
              }

              //Draw line
              using (Pen NowTime = new Pen(ParentControl.CalendarColors.CurrentTimeLine)) {
                ex.DrawLine(NowTime, X, GetHourYtop, width - 1, GetHourYtop);
              }
              // The selected event, or the selection being created, is drawn again after the line
              // so that it appears on top of it. This happens only for single-day items, using the
              // spanning painter when they cross local midnight.
              if (Mode == CalendarView.UserMode.Editing) {
                EventItem myevent = ParentControl.SelectedEvent;
                if (!(myevent is null) && myevent.IsMultiday() == false) {
                  if (myevent.SpansLocalMidnight()) {
                    DrawSpanningEvent(ex, myevent);
                  }
                  else {
                    DrawOneDayEvent(ex, myevent);
                  }
                }
              }
              else if (Mode == CalendarView.UserMode.InitialEditing) {
                DateTime selectedDateStart;
                DateTime selectedDateEnd;
                // The start and end can be stored in either order, so they are put in ascending
                // order before the multiday and midnight tests.
                if (internalSelectedStartDate <= internalSelectedEndDate) {
                  selectedDateStart = internalSelectedStartDate;
                  selectedDateEnd = internalSelectedEndDate;
                }
                else {
                  selectedDateStart = internalSelectedEndDate;
                  selectedDateEnd = internalSelectedStartDate;
                }
                if (selectedDateStart.IsMultiday(selectedDateEnd) == false) {
                  if (selectedDateStart.SpansLocalMidnight(selectedDateEnd)) {
                    DrawSpanningEvent(ex, null);
                  }
                  else {
                    DrawOneDayEvent(ex, null);
                  }
                }
              }
              break;
            }
        }
      }
    }
    private void DrawLeftHoursSection(Graphics ex, bool paintToPrinter) {
      // Clips painting to the area below the header; the clip is left in place when this method
      // returns.
      Region region = new Region(new Rectangle(0, WeekMainVerticalPosition, ClipRectangle.Width, ClipRectangle.Height - WeekMainVerticalPosition));
      try {
        ex.Clip = region;
      }
      finally {
        if (region != null) {
          ((IDisposable)region).Dispose();
        }
      }
      if (!paintToPrinter) {
        ex.FillRectangle(brushBackgroundHoursPanel, 0, WeekMainVerticalPosition, hoursPanelWidth, PaintRectangle.Height - WeekMainVerticalPosition);
      }
      //Draw hours panel
      DateTime indentTime = new DateTime(1, 1, 1, 0, 0, 0);
      // Granularity is minutes per grid row. For example, 30 gives 1440 / 30 = 48 rows of
      // virtualHeight / 48 pixels each. hourIndentPixel is the scroll offset plus one.
      int Granularity = paintOptions == null ? ParentControl.GridHeight : paintOptions.Granularity;
      int minutesPerDay = 1440;
      int labelCount = minutesPerDay / Granularity;
      int hourIndentPixel = ScrollBar.Value + 1;
      float WeekHeightRate = (float)virtualHeight / (float)labelCount;
      if (paintOptions != null) {
        // Printing the calendar range: MaxHourLabelHeightRate is how many hours fit on screen, and
        // rate is page pixels per hour. The indent is WeekStartHour times rate. For example, rate
        // 40 with 48 rows gives 24 * 40 / 48 = 20 px per row.
        if (paintOptions.UseCalendarRange) {
          float MaxHourLabelHeightRate = (InnerHeight - WeekMainVerticalPosition) / (WeekHeightRate * 60f / Granularity);
          double rate = (PaintRectangle.Height - WeekMainVerticalPosition) / MaxHourLabelHeightRate;
          hourIndentPixel = (int)(ParentControl.WeekStartHour.TotalHours * rate);
          WeekHeightRate = (float)(24 * rate) / labelCount;
        }
        else {
          // Printing a fixed span: PaintFrom to PaintTo fills the printable height. For example,
          // 8:00 to 18:00 over 600 px gives rate 60 and an indent of 480 px, so 8:00 lands at the
          // top.
          TimeSpan paintTimeSpan = paintOptions.PaintTo.TimeOfDay - paintOptions.PaintFrom.TimeOfDay;
          double rate = (PaintRectangle.Height - WeekMainVerticalPosition) / paintTimeSpan.TotalHours;
          hourIndentPixel = (int)(paintOptions.PaintFrom.TimeOfDay.TotalHours * rate);
          WeekHeightRate = (float)(24 * rate) / labelCount;
        }
      }
      int timeFontHeightSize = fontLabelHours.Height;
      // Only every Nth row gets a label; row 0 (midnight at the very top) is skipped.
      int skippingHourLabelRate = paintToPrinter ? GetSkippingHourLabelRate(paintOptions) : this.skippingHourLabelRate;
      for (int i = 0; i < labelCount + 1; i++) {
        if (i % skippingHourLabelRate == 0 && i != 0) {
          int roundLabelIndent = (int)(WeekHeightRate * i) + WeekMainVerticalPosition - hourIndentPixel;
          // A label is drawn only if its row lies between one row above the header and the bottom
          // of the paint area.
          if (roundLabelIndent >= WeekMainVerticalPosition - WeekHeightRate && roundLabelIndent <= PaintRectangle.Height) {
            string hour;
            string minutes;
            // In 12-hour mode, an exact hour of 0 or 12 shows the AM/PM designator where the
            // minutes would go.
            if (indentTime.Hour == 0 || indentTime.Hour == 12) {
              if (indentTime.Minute == 0 && ParentControl.Use12HoursMode) {
                minutes = indentTime.ToString("tt");
                hour = indentTime.ToString("hh");
              }
              else {
                minutes = indentTime.ToString("mm");
                hour = indentTime.ToString(ParentControl.Use12HoursMode ? "hh" : "HH");
              }
            }
            else {
              minutes = indentTime.ToString("mm");
              hour = indentTime.ToString(ParentControl.Use12HoursMode ? "hh" : "HH");
            }

            var labelRight = System.Windows.Forms.TextFormatFlags.NoPadding | System.Windows.Forms.TextFormatFlags.PreserveGraphicsClipping;
            var labelLeft = System.Windows.Forms.TextFormatFlags.NoPadding | System.Windows.Forms.TextFormatFlags.PreserveGraphicsClipping;
            Size hourLabelSize = MeasureText(ex, hour, fontLabelHours, new Size(hoursPanelWidth, timeFontHeightSize), labelRight, paintToPrinter);

            // The hour is placed so that it ends 2 scaled pixels right of the panel's centre, and
            // the minutes start 5 scaled pixels right of it.
            int hourX = hoursPanelWidth / 2;
            int topX = hourX + ScaleUtils.Scale(ParentControl, 2) - hourLabelSize.Width;
            int minuteX = hourX + ScaleUtils.Scale(ParentControl, 5);

            Color labelColor = paintToPrinter ? Color.Black : ParentControl.CalendarColors.HoursFontColor;
            DrawText(ex, hour, fontLabelHours, new Point(topX, roundLabelIndent), labelColor, labelRight, paintToPrinter);
            DrawText(ex, minutes, fontLabelMinutes, new Point(minuteX, roundLabelIndent + 1), labelColor, labelLeft, paintToPrinter);
          }
        }
        // The time advances on every row, labelled or not, so it stays in step with i.
        indentTime += new TimeSpan(0, Granularity, 0);
      }
    }
    private void DrawBackgroundAndGrid(Graphics ex, bool paintToPrinter) {
      // The clip starts one pixel left of the hours panel so that the first vertical line, drawn
      // at X - 1, is kept.
      Region region = new Region(new Rectangle(hoursPanelWidth - 1, WeekMainVerticalPosition, ClipRectangle.Width - hoursPanelWidth + 1, ClipRectangle.Height - WeekMainVerticalPosition));
      try {
        ex.Clip = region;
      }
      finally {
        if (region != null) {
          ((IDisposable)region).Dispose();
        }
      }
      int indexVisibleDay = 0;
      int workTimeStartPosition = GetHourY(ParentControl.WorkTimeStart, false, WeekCalendarView.SnapToGridMode.Minute);
      int workTimeEndPosition = GetHourY(ParentControl.WorkTimeEnd, false, WeekCalendarView.SnapToGridMode.Minute);
      if (!paintToPrinter) {
        // Non-working days, looked up by DayOfWeek with Sunday as 0, get the off-hours brush for
        // the whole column. Working days get off-hours above WorkTimeStart, the working brush
        // between start and end, and off-hours below WorkTimeEnd, each clamped to the paint area.
        float weekColumnWidth = (float)Math.Ceiling(WeekColumnWidth);
        foreach (DateTime date in internalVisibleDays) {
          int X = GetColumnX(indexVisibleDay) - 1;

          if (!ParentControl.WorkDays[(int)date.DayOfWeek]) {
            ex.FillRectangle(brushBackgroundOffHours, X, WeekMainVerticalPosition, weekColumnWidth, PaintRectangle.Height - WeekMainVerticalPosition);
          }
          else {
            if (workTimeStartPosition >= WeekMainVerticalPosition) {
              ex.FillRectangle(brushBackgroundOffHours, X, WeekMainVerticalPosition, weekColumnWidth, Math.Min(workTimeStartPosition - WeekMainVerticalPosition, PaintRectangle.Height - WeekMainVerticalPosition));
            }
            if (workTimeEndPosition >= weekMainVerticalPosition && workTimeStartPosition <= PaintRectangle.Height) {
              ex.FillRectangle(brushBackgroundHours, X, workTimeStartPosition, weekColumnWidth, Math.Min(workTimeEndPosition - workTimeStartPosition, PaintRectangle.Height - workTimeStartPosition));
            }
            if (workTimeEndPosition < PaintRectangle.Height) {
              ex.FillRectangle(brushBackgroundOffHours, X, workTimeEndPosition, weekColumnWidth, PaintRectangle.Height - workTimeEndPosition);
            }
          }
          indexVisibleDay++;
        }
      }
      // Used only when printing, and disposed at the end of the method.
      Pen whitePen = paintToPrinter ? new Pen(Color.FromArgb(194, 194, 194)) : null;
      // The same row mapping as the hours section, so the grid lines match the labels.
      int Granularity = paintOptions == null ? ParentControl.GridHeight : paintOptions.Granularity;
      int minutesPerDay = 1440;
      int labelCount = minutesPerDay / Granularity;
      float WeekHeightRate = (float)virtualHeight / (float)labelCount;
      int hourIndentPixel = ScrollBar.Value + 1;
      // max HourLabelHeight is for 24hour
      if (paintOptions != null) {
        if (paintOptions.UseCalendarRange) {
          float MaxHourLabelHeightRate = (InnerHeight - WeekMainVerticalPosition) / (WeekHeightRate * 60f / Granularity);
          double rate = (PaintRectangle.Height - WeekMainVerticalPosition) / MaxHourLabelHeightRate;
          hourIndentPixel = (int)(ParentControl.WeekStartHour.TotalHours * rate);
          WeekHeightRate = (float)(24 * rate) / labelCount;
        }
        else {
          TimeSpan paintTimeSpan = paintOptions.PaintTo.TimeOfDay - paintOptions.PaintFrom.TimeOfDay;
          double rate = (PaintRectangle.Height - WeekMainVerticalPosition) / paintTimeSpan.TotalHours;
          hourIndentPixel = (int)(paintOptions.PaintFrom.TimeOfDay.TotalHours * rate);
          WeekHeightRate = (float)(24 * rate) / labelCount;
        }
      }
      Pen greyPen = new Pen(Color.FromArgb(214, 214, 214));
      if (!paintToPrinter && ParentControl.PaintSelection) {
        if (Mode == CalendarView.UserMode.Browsing || Mode == CalendarView.UserMode.ClickedInCorrectArea
                    || Mode == CalendarView.UserMode.DraggedInCorrectArea || Mode == CalendarView.UserMode.Creating
                    || Mode == CalendarView.UserMode.InitialEditing) {
          // Each visible day is walked in Granularity steps from its date. A cell is highlighted
          // when its start lies in [SelectedDateStart, SelectedDateEnd).
          for (int dayIndex = 0; dayIndex < internalVisibleDays.Count; dayIndex++) {
            DateTime indentTime = internalVisibleDays[dayIndex];
            for (int hourIndex = 0; hourIndex < labelCount; hourIndex++) {
              int GetHourYtop = (int)(WeekHeightRate * hourIndex) + WeekMainVerticalPosition - hourIndentPixel;
              if (indentTime >= ParentControl.SelectedDateStart && indentTime < ParentControl.SelectedDateEnd) {
                ex.FillRectangle(brushBackgroundActive, GetColumnX(dayIndex), GetHourYtop, (float)Math.Floor(WeekColumnWidth), WeekHeightRate);
              }
              indentTime += new TimeSpan(0, Granularity, 0);
            }
          }
        }
      }
      DateTime indentTime2 = new DateTime(1, 1, 1, 0, 0, 0);
      for (int i = 0; i < labelCount + 1; i++) {
        int GetHourYtop = (int)(WeekHeightRate * i) + WeekMainVerticalPosition - hourIndentPixel;
        if (GetHourYtop >= WeekMainVerticalPosition - WeekHeightRate && GetHourYtop <= PaintRectangle.Height) {
          Pen p;
          // Rows on a whole hour get the stronger pen and the others the lighter one; printing
          // uses the grey pens instead.
          if (indentTime2.Minute != 0)
            p = paintToPrinter ? greyPen : penLighterLine;
          else
            p = paintToPrinter ? whitePen : penStrongerLine;

          // Rows inside the band but above the header are not drawn.
          if (GetHourYtop >= WeekMainVerticalPosition)
            ex.DrawLine(p, hoursPanelWidth, GetHourYtop, paintToPrinter ? PaintRectangle.Width : InnerWidth, GetHourYtop);
        }
        indentTime2 += new TimeSpan(0, Granularity, 0);
      }
      if (ParentControl.DisplayVerticalLines) {
        // On screen this draws one more vertical line than there are days, the extra one closing
        // the right edge; printing draws one per day. The first line uses the darker pen.
        for (int dayIndex = paintToPrinter ? internalVisibleDays.Count : internalVisibleDays.Count + 1, k = 0; k < dayIndex; k++) {
          int X = GetColumnX(k) - 1;
          Pen p;
          if (k == 0) {
            p = paintToPrinter ? blackPen : penDarkerLine;
          }
          else {
            p = whitePen ?? penStrongerLine;
          }
          ex.DrawLine(p, X, WeekMainVerticalPosition - 1, X, PaintRectangle.Height);
        }
      }
      whitePen?.Dispose();
      ex.ResetClip();
    }
    #endregion Drawing block
   }
}
