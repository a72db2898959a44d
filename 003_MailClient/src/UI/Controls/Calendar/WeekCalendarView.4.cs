/*
 * Works out where an event, or the pending selection when no event is given, sits on the week
 * grid, and paints single-day event shapes with their category marks and borders.
 * GetEventRectangle turns local start and end times into pixel rectangles, using the per-event
 * slot layout in eventsSizesAndLocations to place overlapping events side by side. The shorter
 * overloads run the same calculation and drop the out values they do not need. DrawOneDayEvent
 * takes the rectangles, fills the background, draws the category strip and a border, and then
 * hands off to DrawEventItemContent. The drawing code reads shared state such as paintOptions,
 * currentColors and the pens, and minEventHeight decides whether a short event is drawn as a plain
 * rectangle or as a taller bubble.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Resources;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Settings.Client;
using MailClient.Storage.Application.Event;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.Accounts;
using MailClient.Utils;

using ControlResources = MailClient.Resources.UI.Controls;
using ScheduleResources = MailClient.Schedule.Resources;

namespace MailClient.UI.Controls.Calendar
{
    public partial class WeekCalendarView : CalendarView, IDisposable
    {
        /// <summary>
        /// Returns the outer rectangle of an event, or of the current selection when myevent is
        /// null. mainShapeRectangle is the shape actually filled, realHeight is the unclamped pixel
        /// height (at least 1), and reachedMinHeight is true when that height is below
        /// minEventHeight. For events that cross local midnight, getSecondPart picks the part in
        /// the later day's column instead of the earlier one.
        /// </summary>
        public RectangleF GetEventRectangle(IEvent myevent, bool ignorecurrenteventslocation, bool getSecondPart,
    out DateTime earlierhour, out DateTime laterhour, out bool reachedMinHeight, out int realHeight, out RectangleF mainShapeRectangle)
        {
            RectangleF res = new RectangleF();

            bool spansLocalMidnight;
            if (myevent != null)
            {
                // Start and end are sorted so a reversed range still gives a positive height and
                // the correct column.
                earlierhour = myevent.StartLocal;
                laterhour = myevent.EndLocal;
                if (earlierhour > laterhour)
                {
                    earlierhour = myevent.EndLocal;
                    laterhour = myevent.StartLocal;
                }

                // Decided before the midnight-end trim below, so an event ending exactly at 00:00
                // is still judged on its untrimmed end.
                spansLocalMidnight = CalendarUtils.SpansLocalMidnight(earlierhour, laterhour);

                // Layout is ignored here, and the shape takes the full width of the start day's
                // column.
                if (ignorecurrenteventslocation)
                {
                    res.X = (float)GetColumnX(GetColumn(earlierhour));
                    res.Width = (int)WeekColumnClientWidth;
                }
                else
                {
                    // A one-pixel gap is taken out between slots that share a column, so
                    // neighbouring events do not touch.
                    int borderAllowance = 1;

                    // xper vypocitame odkial do kolky nam je event paintovani a ka je sko siroki
                    if (eventsSizesAndLocations.TryGetValue(myevent, out CalendarUtils.EventSizeAndLocation eventAllocation))
                    {
                        if (getSecondPart)
                        {
                            // The second part uses its own slot data in the end day's column. For
                            // example, a 140 px column with Count2 = 4 gives 35 px slots, and
                            // Order2 = 2 with Span2 = 1 gives an X offset of 70 and a width of 35.
                            // A middle slot then becomes X+1 with width 33, and the last slot gets
                            // width 34.
                            float columnWidth = WeekColumnClientWidth / eventAllocation.Count2;
                            res.X = (float)GetColumnX(GetColumn(laterhour)) + (int)(columnWidth * eventAllocation.Order2);
                            res.Width = (int)(columnWidth * eventAllocation.Span2);

                            // A lone event in the column keeps its full slot width. Only shared
                            // columns lose the border pixels: the first slot loses one on the
                            // right, middle slots lose one on each side, and the last slot loses
                            // one on the left.
                            if (eventAllocation.Count2 > 1)
                            {
                                if (eventAllocation.Order2 > 0)
                                {
                                    res.X += borderAllowance;
                                    res.Width -= borderAllowance;
                                    if (eventAllocation.Count2 - 1 != eventAllocation.Order2)
                                    {
                                        res.Width -= borderAllowance;
                                    }
                                }
                                else
                                {
                                    res.Width -= borderAllowance;
                                }
                            }
                        }
                        else
                        {
                            // Same slot arithmetic as above, but using the first-part fields and
                            // the column of the start time.
                            float columnWidth = WeekColumnClientWidth / eventAllocation.Count;
                            res.X = (float)GetColumnX(GetColumn(earlierhour)) + (int)(columnWidth * eventAllocation.Order);
                            res.Width = (int)(columnWidth * eventAllocation.Span);

                            if (eventAllocation.Count > 1)
                            {
                                if (eventAllocation.Order > 0)
                                {
                                    res.X += borderAllowance;
                                    res.Width -= borderAllowance;
                                    if (eventAllocation.Count - 1 != eventAllocation.Order)
                                    {
                                        res.Width -= borderAllowance;
                                    }
                                }
                                else
                                {
                                    res.Width -= borderAllowance;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An event that has no layout entry falls back to the whole selected
                        // column.
                        res.X = (float)GetColumnX(SelectedColumn);
                        res.Width = (int)WeekColumnClientWidth;
                    }
                }
            }
            else
            {
                // With no event, the rectangle describes the selection range, sorted the same way
                // as event times.
                earlierhour = internalSelectedStartDate;
                laterhour = internalSelectedEndDate;

                if (earlierhour > laterhour)
                {
                    DateTime temp = earlierhour;
                    earlierhour = laterhour;
                    laterhour = temp;
                }

                spansLocalMidnight = CalendarUtils.SpansLocalMidnight(earlierhour, laterhour);

                // A selection crossing midnight is split, and each part is placed in the column of
                // its own end.
                if (spansLocalMidnight)
                {
                    if (getSecondPart)
                    {
                        res.X = (float)GetColumnX(GetColumn(laterhour));
                    }
                    else
                    {
                        res.X = (float)GetColumnX(GetColumn(earlierhour));
                    }
                }
                else
                {
                    res.X = (float)GetColumnX(SelectedColumn);
                }

                res.Width = (int)WeekColumnClientWidth;
            }

            // X moves one pixel left here and moves back by one at the end. The net X is
            // unchanged, while the width loses one pixel.
            res.X--;

            // An end at exactly midnight is pulled back 1 ms so the height is measured to the
            // bottom of the previous day. For example, 22:00–00:00 becomes 22:00–23:59:59.999.
            // Zero-length ranges are left untouched, so the end never drops below the start.
            if (laterhour.Hour == 0 && laterhour.Minute == 0 && laterhour.Second == 0 && (laterhour - earlierhour) >= TimeSpan.FromMilliseconds(1))
            {
                laterhour -= TimeSpan.FromMilliseconds(1);
            }

            // Clips the range to one day. The second part starts at the end day's midnight, and
            // the first part stops at 23:59:59 on the start day.
            if (spansLocalMidnight)
            {
                if (getSecondPart)
                {
                    earlierhour = new DateTime(laterhour.Year, laterhour.Month, laterhour.Day);
                }
                else
                {
                    laterhour = new DateTime(earlierhour.Year, earlierhour.Month, earlierhour.Day, 23, 59, 59);
                }
            }

            // The top is the start of the chosen part, shifted up one pixel. The final +1 below
            // cancels that shift.
            res.Y = GetHourY(getSecondPart ? new DateTime(laterhour.Year, laterhour.Month, laterhour.Day) :
                earlierhour, false, SnapToGridMode.Minute) - (1);

            // The Math.Max floor of 1 keeps zero-length events visible and keeps later divisions
            // and comparisons positive.
            realHeight = Math.Max(1, GetHourY(laterhour, false, SnapToGridMode.Minute) -
                    GetHourY(earlierhour, false, SnapToGridMode.Minute));

            // Three cases follow. Tall enough: the shape equals the rectangle. Short but crossing
            // midnight: the real height is kept, because the part continues in another column.
            // Otherwise: the outer rectangle grows to minEventHeight, and the main shape keeps the
            // real height, shifted right by shortEventLeftMarginWidth with its width floored at 0.
            // For example, realHeight 6 and minEventHeight 20 give an outer height of 20 and a
            // shape height of 6.
            if (realHeight >= minEventHeight)
            {
                res.Height = realHeight;
                reachedMinHeight = false;
                mainShapeRectangle = res;
            }
            else if (spansLocalMidnight)
            {
                res.Height = realHeight;
                reachedMinHeight = true;
                mainShapeRectangle = res;
            }
            else
            {
                res.Height = minEventHeight;
                reachedMinHeight = true;
                mainShapeRectangle = new RectangleF(res.X + shortEventLeftMarginWidth,
                    res.Y,
                    Math.Max(0, res.Width - shortEventLeftMarginWidth),
                    realHeight);
            }

            // Both rectangles get the same one-pixel inset, so the outer bubble and the inner
            // shape stay aligned.
            res.X += 1;
            res.Y += 1;
            res.Width--;
            res.Height--;

            mainShapeRectangle.X += 1;
            mainShapeRectangle.Y += 1;
            mainShapeRectangle.Width--;
            mainShapeRectangle.Height--;

            return res;
        }

        /// <summary>
        /// Gives only the sorted, day-clipped times. It always uses the first part.
        /// </summary>
        private RectangleF GetEventRectangle(IEvent myevent, bool ignorecurrenteventslocation,
            out DateTime earlierhour, out DateTime laterhour)
        {
            return GetEventRectangle(
                myevent: myevent,
                ignorecurrenteventslocation: ignorecurrenteventslocation,
                getSecondPart: false,
                out earlierhour,
                out laterhour,
                out _,
                out _,
                out _);
        }

        /// <summary>
        /// Use this overload when only the rectangle of a given part is needed.
        /// </summary>
        private RectangleF GetEventRectangle(IEvent myevent, bool ignorecurrenteventslocation, bool getSecondPart)
        {
            return GetEventRectangle(
                myevent: myevent,
                ignorecurrenteventslocation: ignorecurrenteventslocation,
                getSecondPart,
                out _,
                out _,
                out _,
                out _,
                out _);
        }

        /// <summary>
        /// Returns the first-part rectangle without any time outputs.
        /// </summary>
        private RectangleF GetEventRectangle(IEvent myevent, bool ignorecurrenteventslocation)
        {
            return GetEventRectangle(
                myevent: myevent,
                ignorecurrenteventslocation: ignorecurrenteventslocation,
                out _,
                out _);
        }

        /// <summary>
        /// Draws small tag icons, in each category's colour, for every display category after the
        /// first, laid out along the bottom right of the event. It returns without drawing when
        /// there are fewer than two categories, when the event is shorter than a minimum height
        /// plus margins plus one icon, or when not even one icon fits.
        /// </summary>
        private void DrawCategoryList(Graphics ex, EventItem myevent, RectangleF rect, Color contentTextColor, Color categoryBackgroundColor, int startXPosition)
        {
            List<CategoryItem> categories = new List<CategoryItem>(CommonOperations.GetDisplayCategories(myevent, null, true, false));

            if (categories.Count < 2)
            {
                return;
            }

            // The 16 by 16 icon is scaled for the parent control's DPI.
            Size size = ScaleUtils.Scale(ParentControl, new Size(16, 16));

            if (rect.Height < minEventHeight + eventItemYAxisMargin + size.Height)
            {
                return;
            }

            // Width from startXPosition to the right edge, less one icon width.
            int availableWidth = ((int)rect.Width - startXPosition + (int)rect.X) - size.Width;

            if (availableWidth < (size.Width) + eventCategoryWidthMargin)
            {
                return;
            }

            // Number of icon slots. For example, 100 px available with 16 px icons and a 4 px
            // margin gives 5 slots. With 3 categories this becomes 2, one for each category after
            // the first. With 8 categories it drops to 4.
            int availablePlaces = (availableWidth / (size.Width + eventCategoryWidthMargin));

            if (availablePlaces >= categories.Count)
            {
                availablePlaces = categories.Count - 1;
            }
            else
            {
                availablePlaces--; // atleast others
            }

            // The start is recomputed from the right edge so the icon row ends
            // eventRightLeftMargin before rect.Right.
            startXPosition = ((int)rect.Right - availablePlaces * (eventCategoryWidthMargin + size.Width) - eventRightLeftMargin);

            // i is 1-based. The first category is skipped, and the loop stops after
            // availablePlaces icons.
            int i = 0;
            foreach (CategoryItem category in categories)
            {
                i++;

                if (i == 1)
                {
                    continue;
                }

                if (i - 1 > availablePlaces)
                {
                    return; // no more drawing
                }

                Color categoryColor = category.GetDrawingColor();

                Image image = MultiResImageResources.TagSmall.GetSuitableImageForSizeRecolored(null, size, Color.Black, categoryColor).EnsureNotNull();

                // Icon k = i-1 is placed at startX + k*(w+margin) - w, so the last icon's right
                // edge lands exactly at rect.Right - eventRightLeftMargin. Its bottom sits
                // eventItemYAxisTopBottomMargin above the event bottom.
                Rectangle drawingRectangle = new Rectangle(startXPosition + (i - 1) * (size.Width + eventCategoryWidthMargin) - size.Width, (int)(rect.Bottom - eventItemYAxisTopBottomMargin - size.Height), size.Width, size.Height);

                ex.DrawImage(image, drawingRectangle);

                // A tag colour with YIQ contrast below 70 against the background gets an outline
                // in the content text colour, which keeps it visible.
                if (categoryColor.GetYiqContrast(categoryBackgroundColor) < 70)
                {
                    ex.DrawImage(MultiResImageResources.TagOutlineSmall.GetSuitableImageForSizeRecolored(null, size, Color.Black, contentTextColor).EnsureNotNull(), drawingRectangle);
                }
            }
        }

        /// <summary>
        /// Fills a strip eventCategoryWidth wide along the left edge in the colour of the first
        /// display category. The strip is rounded with eventHeaderHeight when rounded rectangles
        /// are enabled. It does nothing for null or uncategorised events.
        /// </summary>
        private void drawCategoryLine(Graphics ex, EventItem myevent, RectangleF rect, int eventHeaderHeight)
        {
            if (myevent == null)
            {
                return;
            }

            if (!myevent.HasCategory)
            {
                return;
            }

            CategoryItem category = CommonOperations.GetDisplayCategories(myevent, null, true, false).FirstOrDefault();

            if (category == null)
            {
                return;
            }

            if (category != null)
            {
                // For short events GetEventRectangle shifts the main shape right by
                // shortEventLeftMarginWidth. Moving it back puts the strip on the bubble's outer
                // left edge, and the height gains one pixel.
                if (rect.Height < minEventHeight)
                {
                    rect.X -= shortEventLeftMarginWidth;
                    rect.Height += 1;
                }

                using (Brush catBrush = new SolidBrush(category.GetDrawingColor()))
                {
                    ex.FillRoundRectangle(catBrush, rect.X, rect.Y, eventCategoryWidth, rect.Height, ParentControl.DrawRoundRectangles ? eventHeaderHeight : 0, true, true, false, false);
                }
            }
        }

        /// <summary>
        /// Draws nothing unless the colour scheme enables invitation borders.
        /// </summary>
        private void DrawEventInvitationBorder(Graphics ex, Pen penEventIsInvitationBorder, RectangleF rect, int radius)
        {
            if (ParentControl.CalendarColors.RenderEventInvitationsBorders)
            {
                ex.DrawRoundRectangle(penEventIsInvitationBorder, rect.X, rect.Y, rect.Width, rect.Height, radius, true, true);
            }
        }

        /// <summary>
        /// Paints the first part of one event, or the selection placeholder when myevent is null.
        /// The order is background, then category strip, then border, then text content.
        /// </summary>
        private void DrawOneDayEvent(Graphics ex, EventItem myevent)
        {
            // A null paintOptions means screen painting, which uses the control's DPI scale
            // instead of 1:1.
            bool paintToPrinter = paintOptions?.PaintToPrinter ?? false;
            // The nullable & is true only when both flags are set, so a missing paintOptions means
            // no grayscale.
            bool grayScale = (paintOptions?.PaintToPrinter & paintOptions?.PrintInGrayscale) == true;

            SizeF sf = paintToPrinter ? new SizeF(1, 1) : ScaleUtils.GetScaleFactor(ParentControl);

            TextFormatFlags flagsTitle = TextFormatFlags.NoPrefix |
                    TextFormatFlags.TextBoxControl |
                    TextFormatFlags.EndEllipsis |
                    TextFormatFlags.PreserveGraphicsClipping |
                    TextFormatFlags.NoPadding;

            TextFormatFlags flagsDuration = TextFormatFlags.NoPrefix |
                   TextFormatFlags.TextBoxControl |
                   TextFormatFlags.EndEllipsis |
                   TextFormatFlags.WordBreak |
                   TextFormatFlags.NoPadding;

            DateTime earlierhour, laterhour;
            int realEventHeight;

            bool reachedMinHeight;
            RectangleF mainShapeRect;

            RectangleF rect = GetEventRectangle(
                myevent: myevent,
                ignorecurrenteventslocation: false,
                getSecondPart: false,
                out earlierhour,
                out laterhour,
                out reachedMinHeight,
                out realEventHeight,
                out mainShapeRect);

            bool isSelected = ParentControl.SelectedEventsContainsItem(myevent) && !paintToPrinter;

            // Returns before the background brush is created, so this exit leaves nothing to
            // dispose.
            if (mainShapeRect.Width <= 0)
            {
                return;
            }

            Brush backBrush = GetEventBackgroundBrush(
                myevent: myevent,
                rect: rect,
                eventIsSelected: isSelected,
                currentColors: currentColors,
                grayscale: grayScale);

            Color contentTextColor = GetEventBackgroundColor(
                myevent: myevent,
                eventIsSelected: isSelected,
                currentColors: currentColors,
                grayscale: grayScale);

            // Uses the event summary when it is non-empty. A null event in Creating mode shows the
            // title prompt instead.
            string title = ScheduleResources.UI_base.NoTitle;

            // Event title
            if (myevent != null)
            {
                if (!string.IsNullOrEmpty(myevent.Summary))
                {
                    title = myevent.Summary;
                }
            }
            else if (Mode == UserMode.Creating)
            {
                title = ControlResources.controlCalendar_base.EnterTitle;
            }

            Color textColor = GetEventContentTextColor(
                myevent: myevent,
                eventIsSelected: isSelected,
                currentColors: currentColors,
                grayscale: grayScale);

            // All-day takes precedence over cancelled: an all-day cancelled event is italic, not
            // struck through.
            Font fontCaption = (myevent != null && (myevent.Flags & MailClient.Storage.Schedule.ScheduleObjectFlags.AllDayEvent) != 0) ? fontCaptionItalic : (myevent != null && myevent.Status == ScheduleStatus.Cancelled) ? fontCaptionSemiboldStrikethrough : fontCaptionSemibold;

            int borderRadius;

            // A radius of 4 is used on the printer and 8 on screen; 0 draws square corners.
            if (ParentControl.DrawRoundRectangles)
            {
                borderRadius = paintToPrinter ? 4 : 8;
            }
            else
            {
                borderRadius = 0;
            }

            // The final one-pixel trim means an event whose realHeight equals minEventHeight also
            // lands here, but with reachedMinHeight false. That case falls through to the plain
            // rounded fill.
            if (mainShapeRect.Height < minEventHeight)
            {
                if (reachedMinHeight)
                {
                    // The bubble combines the taller outer rectangle with a head of
                    // realEventHeight indented by shortEventLeftMarginWidth. The printer path
                    // shrinks it by one pixel.
                    if (paintToPrinter)
                    {
                        ex.FillBubble(backBrush, rect.X, rect.Y, rect.Width - 1, rect.Height - 1, borderRadius, shortEventLeftMarginWidth, realEventHeight);
                    }
                    else
                    {
                        ex.FillBubble(backBrush, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, shortEventLeftMarginWidth, realEventHeight);
                    }
                }
                else
                {
                    if (paintToPrinter)
                    {
                        ex.FillRoundRectangle(backBrush, mainShapeRect.X, mainShapeRect.Y, mainShapeRect.Width - 1, mainShapeRect.Height - 1, borderRadius);
                    }
                    else
                    {
                        ex.FillRoundRectangle(backBrush, mainShapeRect, borderRadius);
                    }
                }

                // The strip is drawn after the fill so it sits on top of the background.
                drawCategoryLine(ex, myevent, mainShapeRect, eventHeaderHeight);

                // Border priority on screen is: selected or placeholder, then invitation, then
                // general borders. On paper, grayscale output and uncategorised events when
                // category colours are in use get dark gray, and all others get the darkened
                // inactive colour.
                if (reachedMinHeight)
                {
                    rect.Width--;
                    rect.Height--;

                    if (!paintToPrinter)
                    {
                        if ((myevent == null || isSelected) && reachedMinHeight)
                        {
                            ex.DrawBubble(penEventActiveBorder, rect.X + (penEventActiveBorder.Width / 2), rect.Y + (penEventActiveBorder.Width / 2), rect.Width - (penEventActiveBorder.Width / 2), rect.Height - (penEventActiveBorder.Width / 2), borderRadius, shortEventLeftMarginWidth, Math.Max(2, realEventHeight - (penEventActiveBorder.Width / 2)));
                        }
                        else if (myevent != null && myevent.IsInvitation)
                        {
                            if (ParentControl.CalendarColors.RenderEventInvitationsBorders)
                            {
                                ex.DrawBubble(penEventIsInvitationBorder, rect.X + (penEventIsInvitationBorder.Width / 2), rect.Y + (penEventIsInvitationBorder.Width / 2), rect.Width - (penEventIsInvitationBorder.Width), rect.Height - (penEventIsInvitationBorder.Width), borderRadius, shortEventLeftMarginWidth, Math.Max(2, realEventHeight - (penEventIsInvitationBorder.Width / 2)));
                            }
                        }
                        else if (ParentControl.CalendarColors.RenderEventBorders)
                        {
                            // Each channel of the inactive border colour drops by 20, floored at
                            // 0. For example, (100, 10, 200) becomes (80, 0, 180).
                            using (Pen penTemp = new Pen(Color.FromArgb(Math.Max(0, penEventInactiveBorder.Color.R - 20), Math.Max(0, penEventInactiveBorder.Color.G - 20), Math.Max(0, penEventInactiveBorder.Color.B - 20))))
                            {
                                ex.DrawBubble(penTemp, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, shortEventLeftMarginWidth, realEventHeight);
                            }
                        }
                    }
                    else if (grayScale || (paintToPrinter && !grayScale && ParentControl.UseCategoryColors && myevent != null && !myevent.HasCategory))
                    {
                        ex.DrawBubble(Pens.DarkGray, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, shortEventLeftMarginWidth, realEventHeight);
                    }
                    else
                    {
                        using (Pen p = new Pen(Color.FromArgb(Math.Max(0, penEventInactiveBorder.Color.R - 20), Math.Max(0, penEventInactiveBorder.Color.G - 20), Math.Max(0, penEventInactiveBorder.Color.B - 20))))
                        {
                            ex.DrawBubble(p, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, shortEventLeftMarginWidth, realEventHeight);
                        }
                    }
                }
                else
                {
                    DrawEventBorder(ex, myevent, mainShapeRect, isSelected, true, false);
                }

                // On screen, the selected event being edited gets no text drawn here. Printing
                // always draws the text.
                if (myevent == null || paintToPrinter || !isSelected || Mode != UserMode.Editing)
                {
                    DrawEventItemContent(ex, myevent, sf, earlierhour, laterhour, ref mainShapeRect, flagsDuration, flagsTitle, paintToPrinter, title, textColor, contentTextColor, fontCaption);
                }
            }
            else
            {
                // Tall events use a plain rounded rectangle; widths are truncated to whole pixels.
                if (paintToPrinter)
                {
                    ex.FillRoundRectangle(backBrush, mainShapeRect.X, mainShapeRect.Y, (int)mainShapeRect.Width - 1, (int)mainShapeRect.Height - 1, borderRadius);
                }
                else
                {
                    ex.FillRoundRectangle(backBrush, mainShapeRect.X, mainShapeRect.Y, (int)mainShapeRect.Width, (int)mainShapeRect.Height, borderRadius);
                }

                drawCategoryLine(ex, myevent, mainShapeRect, eventHeaderHeight);

                DrawEventBorder(ex, myevent, mainShapeRect, isSelected, true, false);
                // Unlike the short path, this check has no printer test. isSelected is already
                // false when printing, so the result is the same.
                if (myevent == null || !isSelected || Mode != UserMode.Editing)
                {
                    DrawEventItemContent(ex, myevent, sf, earlierhour, laterhour, ref mainShapeRect, flagsDuration, flagsTitle, paintToPrinter, title, textColor, contentTextColor, fontCaption);
                }
            }

            // The brush is disposed only here; the only early return happens before it exists.
            backBrush.Dispose();
        }

        /// <summary>
        /// Rectangle counterpart of the bubble border logic. On screen it returns after drawing the
        /// first border that applies.
        /// </summary>
        private void DrawEventBorder(Graphics ex, EventItem myevent, RectangleF rect, bool eventIsSelected,
    bool topRounded, bool bottomRounded)
        {
            // Same printer and grayscale decision as DrawOneDayEvent, so borders match the fill
            // mode.
            bool paintToPrinter = paintOptions?.PaintToPrinter ?? false;
            bool grayScale = (paintOptions?.PaintToPrinter & paintOptions?.PrintInGrayscale) == true;

            int borderRadius;

            if (ParentControl.DrawRoundRectangles)
            {
                borderRadius = paintToPrinter ? 4 : 8;
            }
            else
            {
                borderRadius = 0;
            }

            // The rectangle shrinks one pixel so the stroke stays inside the filled area.
            rect.Width--;
            rect.Height--;

            if (!paintToPrinter)
            {
                if ((myevent == null || eventIsSelected))
                {
                    // Draw border around the event  
                    ex.DrawRoundRectangle(penEventActiveBorder, rect.X + (penEventActiveBorder.Width / 2), rect.Y + (penEventActiveBorder.Width / 2), rect.Width - (penEventActiveBorder.Width / 2), rect.Height - (penEventActiveBorder.Width / 2), borderRadius, topRounded, bottomRounded);
                    return;
                }

                // Draw inner border to distinguish from background
                if (myevent.IsInvitation) // Is event invitation?
                {
                    DrawEventInvitationBorder(ex, penEventIsInvitationBorder, rect, borderRadius);
                    return;
                }

                // With general borders off, a content-text-coloured border is drawn only when the
                // event background's YIQ contrast with the non-working-hours background is below
                // 20. This keeps low-contrast events distinguishable from the grid.
                if (ParentControl.CalendarColors.RenderEventBorders)
                {
                    using (Pen penTemp = new Pen(Color.FromArgb(Math.Max(0, penEventInactiveBorder.Color.R - 20), Math.Max(0, penEventInactiveBorder.Color.G - 20), Math.Max(0, penEventInactiveBorder.Color.B - 20))))
                    {
                        ex.DrawRoundRectangle(penTemp, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, topRounded, bottomRounded);
                    }
                }
                else if (currentColors != null && currentColors.BackgroundLeft.GetYiqContrast(ParentControl.CalendarColors.NonWorkingHoursBackground) < 20)
                {
                    using (Pen pen = new Pen(currentColors.ContentText))
                    {
                        ex.DrawRoundRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, topRounded, bottomRounded);
                    }
                }
            }
            else
            {
                // On paper, grayscale output and uncategorised events under category colours get
                // dark gray. Everything else uses the inactive border pen.
                if (grayScale || (paintToPrinter && !grayScale && ParentControl.UseCategoryColors && myevent != null && !myevent.HasCategory))
                {
                    ex.DrawRoundRectangle(Pens.DarkGray, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, topRounded, bottomRounded);
                }
                else
                {
                    ex.DrawRoundRectangle(penEventInactiveBorder, rect.X, rect.Y, rect.Width, rect.Height, borderRadius, topRounded, bottomRounded);
                }
            }
        }

        /// <summary>
        /// Returns the largest whole multiple of lineHeight that fits in height, so text is cut at
        /// a full line. For example, height 50 with lineHeight 16 gives 48, and any height below
        /// lineHeight gives 0. lineHeight must be positive for the loop to end.
        /// </summary>
        private int CropHeightByLastLine(int height, int lineHeight)
        {
            int multiplier = 0;

            while (height >= (multiplier + 1) * lineHeight)
            {
                multiplier++;
            }

            return multiplier * lineHeight;
        }
    }
}
