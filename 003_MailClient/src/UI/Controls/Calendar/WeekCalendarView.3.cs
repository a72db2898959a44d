/*
 * Paints a week view of the calendar, for the screen or for a printer. Draw is the entry point: it
 * rebuilds graphic objects when flagged, updates unit scaling and WeekMainVerticalPosition, then
 * paints hours, top header, grid, events and the now line in that order, so later layers cover
 * earlier ones. DrawExistingEvents paints multi-day events in the strip under the header, then
 * single-day events clipped to the main area, then selected events, then any event being created.
 * Before each event is drawn, UpdateColorSettings sets the shared currentColors. Multi-day blocks
 * are placed by GetMultiDayEventRectangle, which maps times to x through GetXByDateTime and rows
 * through multidayEventOrders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar
{
	public partial class WeekCalendarView : CalendarView, IDisposable
	{
        /// <summary>
        /// Paints the day header row, the splitter and the all-day strip beneath it. On screen it
        /// uses themed brushes, the weather icon and today's highlight; on a printer it uses black
        /// lines and black text.
        /// </summary>
        private void DrawTopHeader(Graphics ex, bool paintToPrinter)
        {
            // Restricts drawing to a rectangle at the origin with the size of ClipRectangle. The
            // clip is reset at the end of the method.
            using (Region regionTemp = new Region(new Rectangle(0, 0, this.ClipRectangle.Width, this.ClipRectangle.Height)))
            {
                ex.Clip = regionTemp;
            }
            SizeF scaleFactor = MailClient.Common.UI.ScaleUtils.GetScaleFactor(this.ParentControl);
            if (this.ParentControl.DisplayWeekHeader)
            {
                if (!paintToPrinter)
                {
                    ex.FillRectangle(this.brushHeader, 0, 0, PaintRectangle.Width, this.weekHeaderHeight);
                    if (this.ParentControl.DisplayWeekHeaderTopLine)
                    {
                        ex.DrawLine(this.penHeaderBorder, 0, 0, PaintRectangle.Width, 0);
                    }
                    // The splitter band is filled only when it is taller than 2 pixels, and one
                    // pixel short so the line drawn later at WeekMainVerticalPosition - 1 stays
                    // visible.
                    if (this.splitterBarHeight > 2)
                    {
                        ex.FillRectangle(this.brushSplitterLine, 0, this.WeekMainVerticalPosition - this.splitterBarHeight, PaintRectangle.Width, this.splitterBarHeight - 1);
                    }
                }
                else
                {
                    // On a printer the whole page gets a frame from the blackPen field, and a
                    // 2-pixel black rule marks where the header area ends and the time grid
                    // begins.
                    ex.DrawRectangle(blackPen, 0, 0, PaintRectangle.Width, PaintRectangle.Height);
                    using (Pen blackPen = new Pen(Color.Black))
                    {
                        blackPen.Width = 2f;
                        ex.DrawLine(blackPen, 0, this.WeekMainVerticalPosition, PaintRectangle.Width, this.WeekMainVerticalPosition);
                    }
                }
            }
            int firstColumnX = this.GetColumnX(0);
            if (!paintToPrinter)
            {
                // When the week header is hidden, a strip 10 units wide (scaled) at the left is
                // painted with the hours panel background, and the two horizontal rules start
                // after it.
                int leftOffset = this.ParentControl.DisplayWeekHeader ? 0 : MailClient.Common.UI.ScaleUtils.Scale(this.ParentControl, 10);
                if (leftOffset > 0)
                {
                    ex.FillRectangle(this.brushBackgroundHoursPanel, 0, this.WeekMainVerticalPosition - this.splitterBarHeight, leftOffset, 2);
                }
                ex.DrawLine(this.penVeryLightLine, leftOffset, this.WeekMainVerticalPosition - this.splitterBarHeight, PaintRectangle.Width, this.WeekMainVerticalPosition - this.splitterBarHeight);
                ex.DrawLine(this.penStrongerLine, leftOffset, this.WeekMainVerticalPosition - 1, PaintRectangle.Width, this.WeekMainVerticalPosition - 1);
                // Background of the all-day strip, from the first day column to the right edge,
                // between the header border and the splitter.
                ex.FillRectangle(this.brushBackgroundSubheader, firstColumnX, this.weekHeaderHeight + this.penHeaderBorder.Width, PaintRectangle.Width - firstColumnX, this.WeekMainVerticalPosition - this.weekHeaderHeight - this.penHeaderBorder.Width - this.splitterBarHeight);
            }
            if (this.ParentControl.DisplayWeekHeader)
            {
                float columnWidth = WeekColumnWidth;
                Dictionary<DateTime, Size> dayNumberSizes = new Dictionary<DateTime, Size>();
                Dictionary<DateTime, Size> weekDaySizes = new Dictionary<DateTime, Size>();
                Dictionary<DateTime, Size> shortWeekDaySizes = new Dictionary<DateTime, Size>();
                // These flags start true and can only be turned off. A single day that is too
                // narrow lowers the style for every column, so all columns share one header
                // layout.
                bool showLongWeekDay = true;
                bool showShortWeekDay = true;
                bool showWeather = true;
                TextFormatFlags dayNumberFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
                TextFormatFlags weekDayFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
                int padding = MailClient.Common.UI.ScaleUtils.Scale(scaleFactor, 8);
                // Each day is tried against three widths in turn: long weekday name (plus weather
                // room), short name with weather, and short name without weather. If a column
                // fails the last one, no weekday name is shown. Dictionary.Add throws if the same
                // DateTime appears twice in internalVisibleDays.
                foreach (DateTime internalVisibleDay in this.internalVisibleDays)
                {
                    string dayNumberText = internalVisibleDay.Day.ToString();
                    Size dayNumberSize = MeasureText(ex, dayNumberText, this.fontHeader, new Size(int.MaxValue, int.MaxValue), dayNumberFlags, paintToPrinter);
                    string weekDaySymbol = MailClient.Utils.DateTimeUtils.GetWeekDaySymbol(internalVisibleDay);
                    Size weekDaySize = MeasureText(ex, weekDaySymbol, this.fontHeader, new Size(int.MaxValue, int.MaxValue), weekDayFlags, paintToPrinter);
                    dayNumberSizes.Add(internalVisibleDay, dayNumberSize);
                    weekDaySizes.Add(internalVisibleDay, weekDaySize);
                    // Long layout width: four paddings, 36 scaled units and the name. With padding
                    // 8 at 100% and a 60-pixel name this is 32 + 36 + 60 = 128, or 152 with
                    // weather on screen. A 140-pixel column then fails and drops to the short
                    // name.
                    int longHeaderWidth = 4 * padding + MailClient.Common.UI.ScaleUtils.Scale(this.ParentControl, 36) + weekDaySize.Width;
                    if (this.ParentControl.IsWeatherEnabled && !paintToPrinter)
                    {
                        longHeaderWidth += 3 * padding;
                    }
                    if (columnWidth >= (float)longHeaderWidth)
                    {
                        continue;
                    }
                    showLongWeekDay = false;
                    weekDaySymbol = MailClient.Utils.DateTimeUtils.GetWeekDaySymbolShort(internalVisibleDay);
                    weekDaySize = MeasureText(ex, weekDaySymbol, this.fontHeader, new Size(int.MaxValue, int.MaxValue), weekDayFlags, paintToPrinter);
                    shortWeekDaySizes.Add(internalVisibleDay, weekDaySize);
                    // Short name with weather: 52 scaled units + name + seven paddings. A 25-pixel
                    // short name needs 52 + 25 + 56 = 133 pixels.
                    int weatherHeaderWidth = MailClient.Common.UI.ScaleUtils.Scale(this.ParentControl, 52) + weekDaySize.Width + 7 * padding;
                    if (columnWidth >= (float)weatherHeaderWidth)
                    {
                        continue;
                    }
                    showWeather = false;
                    // On a printer the 52-unit allowance is left out. The same 25-pixel name then
                    // needs 25 + 40 = 65 pixels, against 117 on screen.
                    int shortHeaderWidth = ((!paintToPrinter) ? MailClient.Common.UI.ScaleUtils.Scale(this.ParentControl, 52) : 0) + weekDaySize.Width + 5 * padding;
                    if (columnWidth < (float)shortHeaderWidth)
                    {
                        showShortWeekDay = false;
                    }
                }
                // In single-day mode one long date string is drawn across the header instead of
                // per-column content.
                if (this.SingleDayOnlyHeader)
                {
                    this.DrawText(ex, MailClient.Utils.DateTimeUtils.ToLongDateString(this.internalVisibleDays[0]), this.fontHeader, new Rectangle((int)Math.Round((float)WeekColumnWidth - (float)firstColumnX) / 2, 0, this.ParentControl.Width, this.weekHeaderHeight), paintToPrinter ? Color.Black : this.ParentControl.CalendarColors.HeaderFontColor, weekDayFlags, paintToPrinter);
                }
                else
                {
                    // On screen the loop runs once more than there are days. That extra pass has
                    // no day to draw and only paints the vertical line at the right edge,
                    // InnerWidth - 1.
                    int columnCount = paintToPrinter ? this.internalVisibleDays.Count : (this.internalVisibleDays.Count + 1);
                    for (int i = 0; i < columnCount; i++)
                    {
                        int columnLeft = ((i >= columnCount - 1 && !paintToPrinter) ? (this.InnerWidth - 1) : (GetColumnX(i) - 1));
                        // The leftmost column line uses the darker pen; the others use the
                        // stronger pen.
                        Pen linePen = ((i == 0) ? this.penDarkerLine : this.penStrongerLine);
                        if (i < this.internalVisibleDays.Count)
                        {
                            DateTime day = this.internalVisibleDays[i];
                            string dayText = day.Day.ToString();
                            int columnRight = ((i >= columnCount - 1) ? (this.InnerWidth - 1) : (this.GetColumnX(i + 1) - 1));
                            string weekDayText = null;
                            // Every visible day was measured in the loop above, so this lookup
                            // finds a size. The short sizes below were stored only for days that
                            // reached the short-name test, and the rest are measured here.
                            dayNumberSizes.TryGetValue(day, out var numberSize);
                            Size weekDayTextSize = new Size(0, 0);
                            if (showLongWeekDay)
                            {
                                weekDayText = MailClient.Utils.DateTimeUtils.GetWeekDaySymbol(day);
                                weekDaySizes.TryGetValue(day, out weekDayTextSize);
                            }
                            else if (showShortWeekDay)
                            {
                                weekDayText = MailClient.Utils.DateTimeUtils.GetWeekDaySymbolShort(day);
                                if (!shortWeekDaySizes.TryGetValue(day, out weekDayTextSize))
                                {
                                    weekDayTextSize = MeasureText(ex, weekDayText, this.fontHeader, new Size(int.MaxValue, int.MaxValue), weekDayFlags, paintToPrinter);
                                }
                            }
                            // The day number sits at the left and the weekday name at the right of
                            // a block that is centred in the column. With column 140 at x 100,
                            // number 20, name 60 and padding 8: content 96, numberX = 100 + 70 -
                            // 48 = 122, weekDayX = 100 + 70 + 48 - 60 = 158.
                            int contentWidth = numberSize.Width + ((showLongWeekDay || showShortWeekDay) ? (2 * padding + weekDayTextSize.Width) : 0);
                            int numberX = columnLeft + (int)Math.Round(this.WeekColumnWidth) / 2 - contentWidth / 2;
                            int weekDayX = columnLeft + (int)Math.Round(this.WeekColumnWidth) / 2 + contentWidth / 2 - weekDayTextSize.Width;
                            // Centres the today circle horizontally on the day number.
                            float ellipseX = numberX + numberSize.Width / 2f - (float)this.ellipseTopHeaderDiameter / 2f;
                            // The day number, today highlight and weather icon are drawn only when
                            // the column is at least as wide as the circle plus padding on both
                            // sides.
                            if (!(columnWidth < (float)(padding + this.ellipseTopHeaderDiameter + padding)))
                            {
                                if (!paintToPrinter)
                                {
                                    if (DateTime.Now.Date == day)
                                    {
                                        ex.FillRectangle(this.brushBackgroundToday, columnLeft, this.penHeaderBorder.Width, columnRight - columnLeft + 1, this.weekHeaderHeight - this.penHeaderBorder.Width);
                                        if (columnWidth >= (float)(padding + this.ellipseTopHeaderDiameter + padding))
                                        {
                                            // Anti-aliasing is switched on only for the circle and
                                            // set back to Default, so the header's straight lines
                                            // and fills keep their default rendering.
                                            ex.SmoothingMode = SmoothingMode.AntiAlias;
                                            ex.FillEllipse(this.brushBackgroundDayEllipse, new RectangleF((float)ellipseX - 0.5f, this.weekHeaderHeight / 2 - this.ellipseTopHeaderDiameter / 2 - 0.5f, this.ellipseTopHeaderDiameter, this.ellipseTopHeaderDiameter));
                                            ex.SmoothingMode = SmoothingMode.Default;
                                        }
                                    }
                                }
                                // The number is drawn over today's circle in its own font colour;
                                // printer output is always black.
                                this.DrawText(ex, dayText, this.fontHeader, new Rectangle(numberX, 0, numberSize.Width + padding, this.weekHeaderHeight), paintToPrinter ? Color.Black : ((day.Date == DateTime.Today) ? this.ParentControl.CalendarColors.HeaderTodayCircleFontColor : this.ParentControl.CalendarColors.HeaderFontColor), dayNumberFlags, paintToPrinter);
                                DateOnly forecastDate = DateOnly.FromDateTime(day);
                                // Weather is shown only on screen, when every column passed the
                                // weather-width test, weather is on and a forecast exists for the
                                // date.
                                if (!paintToPrinter && showWeather && this.ParentControl.IsWeatherEnabled && this.ParentControl.DayForecasts.ContainsKey(forecastDate))
                                {
                                    MailClient.Weather.Objects.WeatherForecastDayRecord weatherForecastDayRecord = this.ParentControl.DayForecasts[forecastDate];
                                    if (weatherForecastDayRecord != (MailClient.Weather.Objects.WeatherForecastDayRecord)null)
                                    {
                                        Size iconSize = MailClient.Common.UI.ScaleUtils.Scale(this.ParentControl, new Size(16, 16));
                                        Image iconImage;
                                        bool isInverted = false;
                                        // The icon lookup can yield null, so the image and the
                                        // later drawing are guarded.
                                        Image sourceImage = CalendarView.GetWeatherIconImage(MailClient.Program.WeatherProvider.GetWeatherIconForCode(weatherForecastDayRecord.Day.Icon))?.GetSuitableImageForSize(ex, iconSize, false);
                                        // When the applicable header font colour (today's or the
                                        // normal one) has brightness above 0.85, an inverted copy
                                        // of the icon is used.
                                        if ((DateTime.Now.Date == day && this.ParentControl.CalendarColors.TodayHeaderFontColor.GetBrightness() > 0.85f) || (DateTime.Now.Date != day && this.ParentControl.CalendarColors.HeaderFontColor.GetBrightness() > 0.85f))
                                        {
                                            iconImage = MailClient.Common.UI.CommonPaintUtils.MakeInvertedImage(sourceImage);
                                            isInverted = true;
                                        }
                                        else
                                        {
                                            iconImage = sourceImage;
                                        }
                                        if (iconImage != null)
                                        {
                                            // The icon is right-aligned within the column, one
                                            // padding from its right edge, and centred vertically
                                            // in the header.
                                            ex.DrawImage(iconImage, new Rectangle(columnRight - iconSize.Width - padding, (this.weekHeaderHeight - iconSize.Height) / 2, iconSize.Width, iconSize.Height), new Rectangle(0, 0, iconImage.Width, iconImage.Height), GraphicsUnit.Pixel);
                                        }
                                        // Only the inverted copy made here is disposed. The source
                                        // image from GetWeatherIconImage is left alone.
                                        if (isInverted)
                                        {
                                            iconImage?.Dispose();
                                        }
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(weekDayText))
                            {
                                // The bounds are 16 scaled units wider than the measured name,
                                // giving the text room to render without clipping.
                                Rectangle bounds = new Rectangle(weekDayX, 0, weekDayTextSize.Width + MailClient.Common.UI.ScaleUtils.Scale(this.ParentControl, 16), this.weekHeaderHeight);
                                this.DrawText(ex, weekDayText, this.fontHeader, bounds, paintToPrinter ? Color.Black : this.ParentControl.CalendarColors.HeaderFontColor, weekDayFlags, paintToPrinter);
                            }
                        }
                        if (this.ParentControl.DisplayVerticalLines)
                        {
                            // Column separators run from the header's bottom down to the splitter
                            // on screen, or down to the main area's top edge on a printer.
                            ex.DrawLine(paintToPrinter ? blackPen : linePen, columnLeft, this.weekHeaderHeight, columnLeft, paintToPrinter ? this.WeekMainVerticalPosition : (this.WeekMainVerticalPosition - this.splitterBarHeight));
                        }
                    }
                }
            }
            if (this.ParentControl.DrawWeekHeaderBottomLine)
            {
                Pen bottomLinePen = (paintToPrinter ? this.blackPen : this.penHeaderBorder);
                // On a printer the bottom rule starts at the hours panel's edge rather than at x =
                // 0.
                ex.DrawLine(bottomLinePen, paintToPrinter ? (this.hoursPanelWidth - 1) : 0, this.weekHeaderHeight, PaintRectangle.Width, this.weekHeaderHeight);
            }
            if (!paintToPrinter)
            {
                // All-day label background to the left of the first column, made narrower by the
                // darker pen's width so the first column line is not covered.
                ex.FillRectangle(this.brushBackgroundAllDay, 0f, this.weekHeaderHeight + this.penHeaderBorder.Width, (float)firstColumnX - this.penDarkerLine.Width, this.WeekMainVerticalPosition - this.weekHeaderHeight - this.penHeaderBorder.Width - this.splitterBarHeight);
            }
            this.DrawText(ex, MailClient.Resources.UI.Forms.AllDay, this.fontAllDayInHeader, new Rectangle(0, this.weekHeaderHeight, firstColumnX, this.WeekMainVerticalPosition - this.weekHeaderHeight), paintToPrinter ? Color.Black : this.ParentControl.CalendarColors.AllDayFontColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter, paintToPrinter);
            // Removes the clip set at the start so the sections painted next are not limited by
            // it.
            ex.ResetClip();
        }

        /// <summary>
        /// Paints events in three layers: multi-day events in the all-day strip, then single-day
        /// events in the main grid, then, on screen, selected single-day events on top. In creation
        /// modes it finally paints the event being created.
        /// </summary>
        private void DrawExistingEvents(Graphics ex, CalendarPaintType paintType)
        {
            // Both grayscale and colour printing count as printing here.
            bool isPrinting = paintType != CalendarPaintType.Normal;
            // Colours are recomputed only when the folder or the shared state changes between
            // consecutive events, unless category colours are on; in that case every event sets
            // its own colours.
            MailClient.Storage.Application.Folder lastFolder = null;
            bool lastShared = false;
            // The clip covers the whole paint rectangle, so multi-day events can be drawn in the
            // strip above WeekMainVerticalPosition.
            MailClient.Common.UI.CommonPaintUtils.SetClipToGraphicsAndWinapi(ex, new Rectangle(0, 0, this.PaintRectangle.Width, this.PaintRectangle.Height));
            if (this.ParentControl.EventsToShow != null)
            {
                foreach (MailClient.Storage.Application.Event.EventItem item in this.ParentControl.EventsToShow)
                {
                    if (!MailClient.Utils.CalendarUtils.IsMultiday(item))
                    {
                        continue;
                    }
                    if (this.ParentControl.UseCategoryColors)
                    {
                        this.UpdateColorSettings(item);
                    }
                    else
                    {
                        bool isShared = item.Flags.HasFlag(MailClient.Storage.Application.Schedule.ScheduleFlags.Shared);
                        if (!item.Folder.Equals(lastFolder) || lastShared != isShared)
                        {
                            lastFolder = item.Folder;
                            lastShared = isShared;
                            if (isShared)
                            {
                                this.UpdateColorSettings(item);
                            }
                            else
                            {
                                this.UpdateColorSettings(lastFolder);
                            }
                        }
                    }
                    this.DrawMultiDayEvent(ex, item);
                }
            }
            // Single-day events are clipped to the area below WeekMainVerticalPosition, so they
            // cannot paint over the header or the all-day strip.
            MailClient.Common.UI.CommonPaintUtils.SetClipToGraphicsAndWinapi(ex, new Rectangle(0, this.WeekMainVerticalPosition, this.PaintRectangle.Width, this.PaintRectangle.Height - this.WeekMainVerticalPosition));
            if (this.ParentControl.EventsToShow != null)
            {
                // Clearing lastFolder makes the first single-day event pick its colours rather
                // than reuse those of the last multi-day event.
                lastFolder = null;
                foreach (MailClient.Storage.Application.Event.EventItem item2 in this.ParentControl.EventsToShow)
                {
                    if (MailClient.Utils.CalendarUtils.IsMultiday(item2))
                    {
                        continue;
                    }
                    if (this.ParentControl.UseCategoryColors)
                    {
                        this.UpdateColorSettings(item2);
                    }
                    else
                    {
                        bool isShared = item2.Flags.HasFlag(MailClient.Storage.Application.Schedule.ScheduleFlags.Shared);
                        if (!item2.Folder.Equals(lastFolder) || isShared != lastShared)
                        {
                            lastFolder = item2.Folder;
                            lastShared = isShared;
                            if (isShared)
                            {
                                this.UpdateColorSettings(item2);
                            }
                            else
                            {
                                this.UpdateColorSettings(lastFolder);
                            }
                            this.SetEventRelativePositions();
                            this.SetMultidayEventsOrders();
                        }
                    }
                    // On screen, selected events are skipped here and drawn in the next loop, so
                    // they end up above overlapping events. When printing, every event is drawn in
                    // this pass.
                    if (!isPrinting)
                    {
                        if (!this.ParentControl.SelectedEventsContainsItem(item2))
                        {
                            this.DrawIEventItem(ex, item2);
                        }
                    }
                    else
                    {
                        this.DrawIEventItem(ex, item2);
                    }
                }
            }
            if (!isPrinting)
            {
                foreach (MailClient.Storage.Application.Event.EventItem selectedEvent in this.ParentControl.SelectedEvents)
                {
                    // Only selected single-day events that are also in EventsToShow are redrawn.
                    // Colours are set for each one, because the folder cache is not used in this
                    // loop.
                    if (!MailClient.Utils.CalendarUtils.IsMultiday(selectedEvent) && this.ParentControl.EventsToShow.Contains(selectedEvent))
                    {
                        if (this.ParentControl.UseCategoryColors ||
                            selectedEvent.Flags.HasFlag(MailClient.Storage.Application.Schedule.ScheduleFlags.Shared))
                        {
                            this.UpdateColorSettings(selectedEvent);
                        }
                        else
                        {
                            this.UpdateColorSettings(selectedEvent.Folder);
                        }
                        this.DrawIEventItem(ex, selectedEvent);
                    }
                }
            }
            // The new event under construction is drawn only in the Creating and InitialEditing
            // modes, using the colours of FolderNew.
            if (base.Mode != CalendarView.UserMode.Creating && base.Mode != CalendarView.UserMode.InitialEditing)
            {
                return;
            }
            this.UpdateColorSettings(this.ParentControl.FolderNew);
            DateTime rangeStart;
            DateTime rangeEnd;
            // The selection can be dragged backwards, so the range is put in time order before it
            // is classified.
            if (this.internalSelectedStartDate <= this.internalSelectedEndDate)
            {
                rangeStart = this.internalSelectedStartDate;
                rangeEnd = this.internalSelectedEndDate;
            }
            else
            {
                rangeStart = this.internalSelectedEndDate;
                rangeEnd = this.internalSelectedStartDate;
            }
            // A range within one day goes to DrawOneDayEvent. A range that crosses local midnight
            // without being multi-day goes to DrawSpanningEvent. Otherwise the range is drawn as a
            // multi-day block in the header strip.
            if (!MailClient.Utils.CalendarUtils.IsMultiday(rangeStart, rangeEnd))
            {
                if (!MailClient.Utils.CalendarUtils.SpansLocalMidnight(rangeStart, rangeEnd))
                {
                    this.DrawOneDayEvent(ex, null);
                    return;
                }
                this.DrawSpanningEvent(ex, null);
                return;
            }
            // The clip is lifted so the block can appear above the main area, then restored to the
            // main area using the parent control's size.
            MailClient.Common.UI.CommonPaintUtils.ResetClipOnGraphicsAndWinapi(ex);
            this.DrawMultiDayEvent(ex, null);
            MailClient.Common.UI.CommonPaintUtils.SetClipToGraphicsAndWinapi(ex, new Rectangle(0, this.WeekMainVerticalPosition, this.ParentControl.Width, this.ParentControl.Height - this.WeekMainVerticalPosition));
        }

        private void Draw(PaintEventArgs e)
        {
            // No paint options means normal screen painting. Otherwise PrintInGrayscale selects
            // gray or colour print.
            CalendarPaintType paintType = ((this.paintOptions == null) ? CalendarPaintType.Normal : (this.paintOptions.PrintInGrayscale ? CalendarPaintType.GrayPrint : CalendarPaintType.ColorPrint));
            bool paintToPrinter = ((this.paintOptions != null) ? this.paintOptions.PaintToPrinter : false);
            // Brushes and pens are rebuilt at most once per request, and the flag is cleared
            // first.
            if (this.updateGraphicObjectsOnNextPaint)
            {
                this.updateGraphicObjectsOnNextPaint = false;
                initGraphicObjects();
            }
            updateUnitScale(paintToPrinter, e.Graphics);
            this.updateUnitScaleOnNextPaint = paintToPrinter;
            // Every section below relies on WeekMainVerticalPosition, so it is recomputed before
            // any drawing.
            RefreshWeekMainVerticalPosition();
            Graphics graphics = e.Graphics;
            if (paintToPrinter)
            {
                // For printing, the origin moves to the paint rectangle's corner, so all sections
                // draw in local coordinates. ResetTransform at the end undoes this.
                e.Graphics.TranslateTransform(PaintRectangle.Left, PaintRectangle.Top);
            }
            graphics.ResetClip();
            this.DrawLeftHoursSection(graphics, paintToPrinter);
            this.DrawTopHeader(graphics, paintToPrinter);
            this.DrawBackgroundAndGrid(graphics, paintToPrinter);
            // Smoothing is set just before events are drawn, anti-aliased only when rounded
            // rectangles are enabled.
            e.Graphics.SmoothingMode = (this.ParentControl.DrawRoundRectangles ? SmoothingMode.AntiAlias : SmoothingMode.None);
            // Events are not drawn in the designer.
            if (!UIUtils.DesignMode)
            {
                this.DrawExistingEvents(graphics, paintType);
            }
            if (!paintToPrinter)
            {
                this.DrawNowLine(graphics);
            }
            e.Graphics.ResetTransform();
        }
        
        /// <summary>
        /// Convenience overload that discards whether the time was placed exactly.
        /// </summary>
        private int GetXByDateTime(DateTime datetime)
        {
            bool exactdatetime;
            return GetXByDateTime(datetime, out exactdatetime);
        }

        /// <summary>
        /// Returns -1 when the date falls in no visible column. If GetColumn reports an exact
        /// match, the x is the column start plus the time of day as a share of 24 hours. Otherwise
        /// it is the column start. With a 140-pixel column, 06:00 is a quarter of a day, so it
        /// lands 35 pixels into the column.
        /// </summary>
        private int GetXByDateTime(DateTime datetime, out bool exactdatetime)
        {
            int column = GetColumn(datetime, out exactdatetime);
            if (column != -1)
            {
                if (exactdatetime)
                {
                    return GetColumnX(column) + (int)Math.Round((float)WeekColumnWidth * ((float)datetime.TimeOfDay.Ticks / (float)new TimeSpan(24, 0, 0).Ticks));
                }
                return GetColumnX(column);
            }
            return -1;
        }

        /// <summary>
        /// Draws one block in the all-day strip. A null event stands for the event the user is
        /// creating, whose range comes from the current selection.
        /// </summary>
        private void DrawMultiDayEvent(Graphics ex, MailClient.Storage.Application.Event.EventItem myevent)
        {
            bool paintToPrinter = ((this.paintOptions != null) ? this.paintOptions.PaintToPrinter : false);
            // Grayscale is used only when actually printing to a printer with grayscale requested.
            bool printInGrayscale = ((this.paintOptions != null) ? (this.paintOptions.PaintToPrinter & this.paintOptions.PrintInGrayscale) : false);
            // Selection styling is never used on printer output.
            bool selected = this.ParentControl.SelectedEventsContainsItem(myevent) && !paintToPrinter;
            bool startisshown;
            bool endisshown;
            bool leftRounded;
            bool rightRounded;
            bool notRendered;
            Rectangle rect;
            this.GetMultiDayEventRectangle(myevent, out startisshown, out endisshown, out leftRounded, out rightRounded, out notRendered, out rect);
            if (notRendered)
            {
                return;
            }
            // Blocks collapsed to zero width or height are not drawn.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            // Shifts the block one pixel right and narrows it by one, so it clears the column line
            // at its left.
            rect.X += 1;
            rect.Width--;
            // The title defaults to the no-title text, and any location is appended after "; ".
            // For a block being created, the prompt text replaces it.
            string title = MailClient.Schedule.Resources.UI_base.NoTitle;
            if (myevent != null)
            {
                if (!string.IsNullOrEmpty(myevent.Summary))
                {
                    title = myevent.Summary;
                }
                if (!string.IsNullOrEmpty(myevent.Location))
                {
                    title += string.Format("; {0}", myevent.Location);
                }
            }
            else if (base.Mode == CalendarView.UserMode.Creating)
            {
                title = MailClient.Resources.UI.Controls.controlCalendar_base.EnterTitle;
            }
            using (Brush brush = GetEventBackgroundBrush(myevent, rect, selected, this.currentColors, printInGrayscale))
            {
                Rectangle fillRect = new Rectangle(rect.Location, rect.Size);
                // On a printer the fill is one pixel smaller, so it lies inside the border drawn
                // afterwards.
                if (paintToPrinter)
                {
                    fillRect.Width--;
                    fillRect.Height--;
                }
                // Corner radius is eventHeaderHeight + 2 on screen, 4 on a printer, or 0 without
                // rounded rectangles. Corners are rounded only on ends that fall inside the week.
                MailClient.Common.UI.ExtendedGraphics.FillRoundRectangle(ex,
                    brush,
                    fillRect.X,
                    fillRect.Y,
                    fillRect.Width,
                    fillRect.Height,
                    (this.ParentControl.DrawRoundRectangles ? (paintToPrinter ? 4 : (this.eventHeaderHeight + 2)) : 0),
                    leftRounded,
                    leftRounded,
                    rightRounded,
                    rightRounded);
            }
            DrawEventBorder(ex, myevent, rect, selected, leftRounded, rightRounded);
            // A selected existing event in Editing mode keeps only its fill and border; no text is
            // drawn.
            if (myevent != null && selected && base.Mode == CalendarView.UserMode.Editing)
            {
                return;
            }
            // Draw multiday event info
            {
                Color textColor = GetEventContentTextColor(myevent, selected, this.currentColors, printInGrayscale);
                Color eventBackgroundColor = GetEventBackgroundColor(myevent, selected, this.currentColors, printInGrayscale);
                int timesWidth = 0;
                if (myevent != null)
                {
                    // timesWidth reserves one timeWidth for each end of the event that lies within
                    // the week and is shown, so the times fit before the title gets space.
                    if (myevent.StartLocal >= this.WeekStartDate && startisshown)
                    {
                        timesWidth += this.timeWidth;
                    }
                    if (myevent.EndLocal < this.WeekEndDate && endisshown)
                    {
                        timesWidth += this.timeWidth;
                    }
                }
                Font font = ((myevent != null && myevent.Flags.HasFlag(MailClient.Storage.Application.Schedule.ScheduleFlags.Shared)) ? this.fontCaptionItalic : ((myevent == null || myevent.Status != MailClient.Schedule.ScheduleStatus.Cancelled) ? this.fontCaptionSemibold : this.fontCaptionSemiboldStrikethrough));
                SizeF scaleFactor = MailClient.Common.UI.ScaleUtils.GetScaleFactor(this.ParentControl);
                // Text is drawn only when the block is wider than both side margins and taller
                // than 4 pixels.
                if (rect.Width > 2 * this.eventRightLeftMargin && rect.Height > 4)
                {
                    bool drawStartTime = false;
                    bool drawEndTimeInline = false;
                    bool drawEndTimeRight = false;
                    // Times appear only for timed (not all-day) events whose block leaves at least
                    // 30 pixels beyond the reserved time widths.
                    if (myevent != null && rect.Width >= 2 * this.eventRightLeftMargin && !MailClient.Schedule.ScheduleUtils.IsAllDay(myevent) && rect.Width >= timesWidth + 30)
                    {
                        // A short event that is neither multi-day nor crosses midnight shows start
                        // and end side by side. Otherwise the start is drawn at the left and the
                        // end right-aligned, each only if that end lies inside the week and is
                        // shown.
                        if (!MailClient.Utils.CalendarUtils.IsMultiday(myevent) && !MailClient.Utils.CalendarUtils.SpansLocalMidnight(myevent))
                        {
                            drawStartTime = (drawEndTimeInline = true);
                        }
                        else
                        {
                            if (myevent.StartLocal >= this.WeekStartDate && startisshown)
                            {
                                drawStartTime = true;
                            }
                            if (myevent.EndLocal < this.WeekEndDate && endisshown)
                            {
                                drawEndTimeRight = true;
                            }
                        }
                    }
                    // The text line is vertically centred in the block using fontHeight, and inset
                    // by the margin on both sides.
                    Rectangle textRect = new Rectangle(rect.X + this.eventRightLeftMargin, rect.Y + (rect.Height - this.fontHeight) / 2, rect.Width - this.eventRightLeftMargin * 2, this.fontHeight);
                    TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding;
                    if (drawStartTime)
                    {
                        DrawText(ex, MailClient.Utils.DateTimeUtils.DateTimeToShorterTime(myevent.StartLocal), this.fontHours, textRect, textColor, flags | TextFormatFlags.Bottom, paintToPrinter);
                        // Each time drawn inline moves the title area right by timeWidth.
                        textRect.X += this.timeWidth;
                        textRect.Width -= this.timeWidth;
                    }
                    if (drawEndTimeInline)
                    {
                        DrawText(ex, MailClient.Utils.DateTimeUtils.DateTimeToShorterTime(myevent.EndLocal), this.fontHours, textRect, textColor, flags | TextFormatFlags.Bottom, paintToPrinter);
                        textRect.X += this.timeWidth;
                        textRect.Width -= this.timeWidth;
                    }
                    else if (drawEndTimeRight)
                    {
                        Rectangle endTimeRect = new Rectangle(rect.X + rect.Width - this.timeWidth - this.eventRightLeftMargin, textRect.Y, this.timeWidth, textRect.Height);
                        DrawText(ex, MailClient.Utils.DateTimeUtils.DateTimeToShorterTime(myevent.EndLocal), this.fontHours, endTimeRect, textColor, flags | TextFormatFlags.Right | TextFormatFlags.Bottom, paintToPrinter);
                        // A right-aligned end time only narrows the title area from the right.
                        textRect.Width -= this.timeWidth;
                    }
                    // Icons use the full block height, not just the text line.
                    // EventIconsManager.Draw returns the width it used, and that width is removed
                    // from the title area.
                    RectangleF iconsRect = (RectangleF)textRect;
                    iconsRect.Y = (float)rect.Y;
                    iconsRect.Height = (float)rect.Height;
                    if (myevent != null)
                    {
                        textRect.Width -= EventIconsManager.Draw(myevent, ex, iconsRect, 0, textColor, eventBackgroundColor, paintToPrinter ? new SizeF(1f, 1f) : scaleFactor, true);
                    }
                    // The title is cut with an ellipsis when it does not fit the remaining width.
                    DrawText(ex, title, font, textRect, textColor, flags | TextFormatFlags.EndEllipsis | TextFormatFlags.Bottom, paintToPrinter);
                }
            }
        }

        /// <summary>
        /// Gets multi-day event (or new event producing) rectangle positions.
        /// </summary>
        public void GetMultiDayEventRectangle(MailClient.Schedule.Event.IEvent eventItem, out bool startisshown, out bool endisshown, out bool leftRounded, out bool rightRounded, out bool notRendered, out Rectangle rect, DateTime? dateTime = null)
        {
            // position is the row index from multidayEventOrders, or 0 when the event has no
            // entry. The new event (null) always uses row 0.
            int position = 0;
            DateTime startDateTime, endDateTime;
            if (eventItem != null)
            {
                startDateTime = eventItem.StartLocal;
                endDateTime = eventItem.EndLocal;
                multidayEventOrders.TryGetValue(eventItem, out position);
            }
            else
            {
                startDateTime = internalSelectedStartDate;
                endDateTime = internalSelectedEndDate;
            }
            // Puts a backwards selection into time order.
            if (startDateTime > endDateTime)
            {
                DateTime swap = endDateTime;
                endDateTime = startDateTime;
                startDateTime = swap;
            }
            // An end is rounded only when the event starts or finishes inside the week. The end
            // check subtracts one second, so an end exactly one second after WeekEndDate still
            // counts as inside.
            leftRounded = startDateTime >= WeekStartDate;
            rightRounded = endDateTime - TimeSpan.FromSeconds(1) <= WeekEndDate;

            // Clamping to the internal week bounds keeps the block from extending past the visible
            // columns.
            if (startDateTime < internalWeekStartDate)
                startDateTime = internalWeekStartDate;

            if (endDateTime > internalWeekEndDate)
                endDateTime = internalWeekEndDate;

            // When dateTime is given, the block is limited to that day: it starts at dateTime
            // unless that is the start's day of month, and ends one day later unless that is the
            // end's day. For a Monday to Wednesday event with dateTime Tuesday 00:00, the block
            // runs Tuesday 00:00 to Wednesday 00:00.
            DateTime start = (dateTime == null || dateTime.Value.Day == startDateTime.Day) ? startDateTime : dateTime.Value;
            DateTime end = (dateTime == null || dateTime.Value.Day == endDateTime.Day) ? endDateTime : dateTime.Value.AddDays(1);
            // The start is pulled one pixel left, and the width is the distance to the end's x.
            // Both calls report whether their end is shown exactly.
            int startX = GetXByDateTime(start, out startisshown) - 1;
            int width = GetXByDateTime(end, out endisshown) - startX;
            // The right gap freeRightEventSpaceScaled is left only when the block reaches the
            // event's (clamped) end, not when it stops at a day boundary.
            if (end == endDateTime)
            {
                width -= freeRightEventSpaceScaled;
            }

            // Rows are stacked under the header, each one multidayEventHeight plus a 1-pixel gap
            // apart. With header 30, height 20 and row 2, y = 30 + 2 × 21 + 1 = 73.
            rect = new Rectangle(
                startX,
                weekHeaderHeight + (position * (multidayEventHeight + 1)) + 1,
                width,
                multidayEventHeight);

            // After clamping, start later than end means the event lies wholly outside the
            // internal week, for example one that ends before internalWeekStartDate.
            notRendered = startDateTime > endDateTime;
        }
    }
}
