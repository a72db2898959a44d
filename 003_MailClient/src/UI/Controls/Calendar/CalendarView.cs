/*
 * Provides the shared base for calendar view modes: the owning calendar control forwards mouse,
 * keyboard, touch, scroll, paint and print calls to a view, and subclasses implement them. The
 * constructor subscribes to the control's item and folder notifications. Item additions, removals
 * and refreshes all lead to EventsChanged, which rebuilds the view's events and queues a repaint
 * only while this view matches the control's actual view type. BeginUpdate and EndUpdate keep a
 * nesting counter, so changes that arrive in between are recorded once and replayed when the
 * outermost EndUpdate runs. Shared helpers move, clone and restore selected events, start
 * drag-and-drop, pick colors and brushes for event boxes, measure and draw text with separate
 * screen and printer paths, and split the inline edit text into a title and a location.
 */
using MailClient.Storage.Application.Event;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using MailClient.Common.UI;
using MailClient.Resources.UI;
using static MailClient.Resources.UI.Forms;
using MailClient.Resources.UI.Controls;
using MailClient.Resources.UI.Schedule;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Settings.Client;
using MailClient.UI.DataObjects;
using MailClient.VObject;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application;
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Storage;
using MailClient.Common.UI.Gestures;
using MailClient.Common.UI.ImageList;
using MailClient.Utils;
using MailClient.Weather.Objects;
using MailClient.Resources.Weather;
using MessageBox = MailClient.Common.UI.MessageBox;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI.Controls.Calendar
{
    /// <summary>
    /// Subclasses claim up to two view types through HandledViewType and HandledViewType2. IsActive
    /// compares both with the control's actual view type, and the view-type and events-changed
    /// handlers below use that check to decide whether to activate, deactivate or refresh.
    /// </summary>
    public abstract class CalendarView
    {
        /// <summary>
        /// Either of these matching controlCalendar.ActualViewType makes IsActive true; subclasses
        /// assign them.
        /// </summary>
        protected controlCalendar.ViewType HandledViewType;
        protected controlCalendar.ViewType HandledViewType2;

        private readonly controlCalendar controlCalendar;
        private readonly TextBoxExCalendar textBox;
        private readonly ControlScrollBar scrollBar;

        /// <summary>
        /// Holds an item only while AddNewEvent is adding it, so a NewItems notification for that
        /// one item, arriving during the add, can be recognized and skipped.
        /// </summary>
        private EventItem newEvent;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; while it is above zero, EventsChanged only sets
        /// updatingNeedsEventsChanged instead of refreshing.
        /// </summary>
        private int updatingCounter;
        /// <summary>
        /// Records that at least one change was deferred during an update, so the final EndUpdate
        /// replays EventsChanged exactly once.
        /// </summary>
        private bool updatingNeedsEventsChanged;

        protected int scrollDelta;
        /// <summary>
        /// Local start of the first selected event when a move began; DiscardEventsMoving shifts
        /// the selection back by its difference from the current start.
        /// </summary>
        protected DateTime startTimeBeforeMove;

        /// <summary>
        /// Interaction state of the view. SelectedEventsChanged switches between Browsing and
        /// SelectedExisting, StartMoving enters Moving, and CancelMoving and an Escape during a
        /// drag return to SelectedExisting.
        /// </summary>
        public enum UserMode
        {
            Browsing,
            ClickedInCorrectArea,
            DraggedInCorrectArea,
            Creating,
            InitialEditing,
            Editing,
            SelectedExisting,
            ResizingUp,
            ResizingBottom,
            Moving
        }

        public enum ResizeDirection
        {
            Up,
            Down
        }

        /// <summary>
        /// Input, painting and printing entry points that the owning control forwards to a view;
        /// each subclass supplies its own handling.
        /// </summary>
        public abstract void SelectedDateChanged(DateTime newSelectedDateStart, DateTime newSelectedDateEnd);
        protected abstract bool IsDateTimeInCurrentView(DateTime datetime);
        public abstract void Resize(object sender, EventArgs e);
        public abstract void Activated();
        public abstract void Paint(object sender, PaintEventArgs e);
        public abstract void PaintToPrinter(object sender, CalendarPrintEventArgs e);
        public abstract EventItem GetEventAtLocation(Point location);
        public abstract void MouseDown(object sender, MouseEventArgs e);
        public abstract void MouseUp(object sender, MouseEventArgs e);
        public abstract void MouseMove(object sender, MouseEventArgs e);
        public abstract void MouseDrag(object sender, MouseEventArgs e);
        public abstract void MouseWheel(object sender, MouseEventArgs e);
        public abstract void ContextMenu(object sender, Point location);
        public abstract void OnDragDropFinished(object data, DragDropEffects result);
        public abstract void KeyDown(object sender, KeyEventArgs e);
        public abstract void KeyPress(object sender, KeyPressEventArgs e);
        public abstract void TextBoxKeyDown(object sender, KeyEventArgs e);
        public abstract void MouseDoubleClick(object sender, MouseEventArgs e);

        /// <summary>
        /// True while at least one BeginUpdate has not yet been matched by an EndUpdate.
        /// </summary>
        public bool Updating
        {
            get
            {
                return updatingCounter > 0;
            }
        }

        /// <summary>
        /// Every constructed view subscribes, including views that are not currently shown, which
        /// is why EventsChanged and the view-type handler check IsActive before doing view-specific
        /// work.
        /// </summary>
        public CalendarView(controlCalendar controlcalendar, TextBoxExCalendar textbox, ControlScrollBar scrollbar)
        {
            this.controlCalendar = controlcalendar;
            this.textBox = textbox;
            this.scrollBar = scrollbar;
            this.controlCalendar.ViewTypeChanged += controlCalendar_ViewTypeChanged;
            this.controlCalendar.NewItems += controlCalendar_NewItems;
            this.controlCalendar.RemoveItems += controlCalendar_RemoveItems;
            this.controlCalendar.RefreshItems += controlCalendar_RefreshItems;
            this.controlCalendar.FolderRefresh += controlCalendar_Refresh;
            this.controlCalendar.FolderChanged += ControlCalendar_FolderChanged;
        }

        protected controlCalendar ParentControl
        {
            get
            {
                return this.controlCalendar;
            }
        }
        protected TextBoxExCalendar TextBox
        {
            get
            {
                return this.textBox;
            }
        }
        protected ControlScrollBar ScrollBar
        {
            get
            {
                return this.scrollBar;
            }
        }

        public UserMode Mode { get; protected set; }

        protected bool Dragging
        {
            get;
            set;
        }

        /// <summary>
        /// Adds the item to the control's FolderNew collection, and does nothing when FolderNew is
        /// null. An OperationException is shown to the user in an error box instead of being
        /// propagated. newEvent is cleared after the add returns or fails with that exception, so
        /// the skip in controlCalendar_NewItems applies only to notifications raised while the add
        /// is running.
        /// </summary>
        protected void AddNewEvent(EventItem item)
        {
            this.newEvent = item;
            try
            {
                this.controlCalendar.FolderNew?.EventItems.Add(item);
            }
            catch (OperationException ex)
            {
                MessageBox.Show(ex.Message, ErrorMessages.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.newEvent = null;
        }

        /// <summary>
        /// Outside an update, an active view rebuilds its events through RefreshEvents at once and
        /// then queues an Invalidate on the control. The queued repaint is skipped if the control
        /// is changing views when it runs. Inactive views do nothing. Inside an update only the
        /// deferred flag is set, and EndUpdate calls this method again when the count returns to
        /// zero.
        /// </summary>
        protected virtual void EventsChanged()
        {
            if (this.updatingCounter == 0)
            {
                if (this.IsActive)
                {
                    this.RefreshEvents();
                    this.controlCalendar.SafeBeginInvoke(() =>
                    {
                        if (!this.controlCalendar.ChangingView)
                        {
                            this.controlCalendar.Invalidate();
                        }
                    });
                }
            }
            else
            {
                this.updatingNeedsEventsChanged = true;
            }
        }

        /// <summary>
        /// When the control has a pending selection update (beginUpdateCount above zero) and any
        /// changed item is currently selected, ends that update. The loop stops at the first
        /// selected match, so SelectedEventsEndUpdate is called at most once per notification.
        /// </summary>
        private void EndUpdateIfSelected(IEnumerable<EventItem> items)
        {
            if (this.controlCalendar.beginUpdateCount > 0)
            {
                foreach (EventItem item in items)
                {
                    if (this.controlCalendar.SelectedEvents.Contains(item))
                    {
                        this.controlCalendar.SelectedEventsEndUpdate();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the control's folder change to the subclass's FolderChanged, with this view as
        /// sender.
        /// </summary>
        private void ControlCalendar_FolderChanged(object sender, EventArgs e)
        {
            this.FolderChanged(this, e);
        }

        /// <summary>
        /// Skips the refresh only when the notification carries exactly one item equal to the one
        /// AddNewEvent is adding. Any other batch, including one that holds that item among others,
        /// goes through EventsChanged.
        /// </summary>
        private void controlCalendar_NewItems(object sender, ItemEventArgs<EventItem> e)
        {
            EndUpdateIfSelected(e.Items);
            if (e.Items.Count == 1 && e.Items[0].Equals(this.newEvent))
            {
                return;
            }
            this.EventsChanged();
        }

        private void controlCalendar_RemoveItems(object sender, ItemEventArgs<EventItem> e)
        {
            EndUpdateIfSelected(e.Items);
            this.EventsChanged();
        }
        /// <summary>
        /// A folder refresh ends any pending selection update without checking which items are
        /// selected, then refreshes.
        /// </summary>
        private void controlCalendar_Refresh(object sender, EventArgs e)
        {
            if (this.controlCalendar.beginUpdateCount > 0)
            {
                this.controlCalendar.SelectedEventsEndUpdate();
            }
            this.EventsChanged();
        }
        /// <summary>
        /// Unlike additions and removals, an item refresh leaves a pending selection update open.
        /// </summary>
        private void controlCalendar_RefreshItems(object sender, ItemEventArgs<EventItem> e)
        {
            this.EventsChanged();
        }

        /// <summary>
        /// Each view receives this when the control switches view type. The view that now matches
        /// activates and is told whether to recompute its visible days; every other view
        /// deactivates.
        /// </summary>
        private void controlCalendar_ViewTypeChanged(bool refreshvisibledays)
        {
            if (this.IsActive)
            {
                this.ViewActivate(refreshvisibledays);
            }
            else
            {
                this.ViewDeactivate();
            }
        }

        public virtual bool IsPaintingToPrinter
        {
            get
            {
                return false;
            }
        }

        public abstract void Scroll(object sender, ScrollEventArgs e);
        public abstract void Leave(object sender, EventArgs e);
        public virtual void MouseEnter(object sender, EventArgs e)
        {

        }
        public virtual void MouseLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// A nonempty selection sets SelectedExisting and an empty one sets Browsing, replacing
        /// whatever mode was current, Moving included.
        /// </summary>
        public void SelectedEventsChanged()
        {
            if (this.ParentControl.SelectedEvents.Count > 0)
            {
                this.Mode = UserMode.SelectedExisting;
            }
            else
            {
                this.Mode = UserMode.Browsing;
            }
        }
        /// <summary>
        /// Entering Moving opens a selection update on the control and hides any balloon. The guard
        /// stops repeated calls from opening more than one update; DiscardEventsMoving later closes
        /// it.
        /// </summary>
        public virtual void StartMoving()
        {
            if (this.Mode != UserMode.Moving)
            {
                this.Mode = UserMode.Moving;

                this.ParentControl.SelectedEventsBeginUpdate();
                this.ParentControl.BalloonManager.HideBalloon();
            }
        }
        /// <summary>
        /// Puts the selected events back at their pre-move times, closes the selection update, and
        /// returns to SelectedExisting with dragging cleared.
        /// </summary>
        public virtual void CancelMoving()
        {
            this.DiscardEventsMoving();

            this.Mode = UserMode.SelectedExisting;
            this.Dragging = false;
        }
        /// <summary>
        /// Turns an in-control move into a drag-and-drop operation. The selection is first put back
        /// at its original times. It is then packed into a ScheduleDataObject together with a
        /// read-only copy of the list and passed to DoDragDrop. Nothing is started while
        /// IsMacDnDInProgress is set. Mode is not changed here.
        /// </summary>
        public void SwitchFromMovingToDrag()
        {
            if (this.Mode == UserMode.Moving)
            {
                this.DiscardEventsMoving();

                if (!this.ParentControl.IsMacDnDInProgress)
                {
                    ScheduleDataObject dataObject =
                        ScheduleDataObject.Create(this.ParentControl.SelectedEvents);
                    dataObject.SetData(new List<EventItem>(this.ParentControl.SelectedEvents).AsReadOnly());

                    if (this.ParentControl.DoDragDrop(dataObject, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Scroll) == DragDropEffects.None)
                    {
                        // After a drop with no effect, Dragging is cleared on macOS, or on other
                        // systems when the cursor ended outside the client area. A drop cancelled
                        // inside the control leaves Dragging set.
                        if (OperatingSystem.IsMacOS() || !new Rectangle(new Point(0, 0), this.ParentControl.ClientSize).Contains(this.ParentControl.PointToClient(Control.MousePosition)))
                        {
                            this.Dragging = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Escape resets the mode but does not cancel on its own. The drag is cancelled whenever
        /// the cursor, converted to client coordinates, is inside the rectangle from the origin to
        /// ClientSize, so dragging back over the calendar ends the drag.
        /// </summary>
        public virtual void QueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            if (qcdevent.EscapePressed)
            {
                this.Mode = UserMode.SelectedExisting;
            }
            Point p = this.ParentControl.PointToClient(Control.MousePosition);
            if (new Rectangle(new Point(0, 0), this.ParentControl.ClientSize).Contains(p))
            {
                qcdevent.Action = DragAction.Cancel;
            }
        }
        public abstract void FolderChanged(object sender, EventArgs e);

        /// <summary>
        /// True when either handled view type equals the control's actual view type.
        /// </summary>
        protected bool IsActive
        {
            get
            {
                if (this.HandledViewType == this.controlCalendar.ActualViewType || this.HandledViewType2 == this.controlCalendar.ActualViewType)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Default when a view does not override it: DateTime.MinValue, meaning no right-clicked
        /// time.
        /// </summary>
        public virtual DateTime SelectedDateTimeByRightClick
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// Default when a view does not override it: false.
        /// </summary>
        public virtual Boolean SelectedAllDayByRightClick
        {
            get { return false; }
        }

        public abstract void Zoom(double ratio);

        public abstract void Pan(PanState state, PanDirection direction, int pixels);

        public abstract void TouchScrollTimerTick();

        public abstract void RefreshEvents();

        public abstract TimeInterval[] GenerateVisibleIntervals();

        public abstract void ForceVisiblePortionUpdate();

        public abstract void RemovingSelectedEvent();

        public abstract void GoToEvent(IEvent ev);

        public abstract void GoToToday();

        public abstract void Scale();

        public abstract void RefreshFonts(bool paintToPrinter);

        public abstract void AfterCultureChanged();

        public abstract DateTime GetDateTimeAt(Point point, out bool dateOnly);

        protected abstract void ViewActivate(bool refreshvisibledays);

        protected abstract void ViewDeactivate();

        /// <summary>
        /// Calls nest, and each must be paired with an EndUpdate for deferred changes to be
        /// replayed.
        /// </summary>
        public void BeginUpdate()
        {
            this.updatingCounter++;
        }

        /// <summary>
        /// Extra calls when the counter is already zero are ignored. Example: Begin, Begin, two
        /// item notifications, then End leaves the counter at 1 with no refresh. The second End
        /// brings it to 0 and runs EventsChanged once for both notifications.
        /// </summary>
        public void EndUpdate()
        {
            if (this.updatingCounter > 0)
            {
                this.updatingCounter--;
                if (this.updatingCounter == 0 && this.updatingNeedsEventsChanged)
                {
                    this.updatingNeedsEventsChanged = false;
                    this.EventsChanged();
                }
            }
        }

        /// <summary>
        /// With no Graphics, TextRenderer measures without a device context. For printing,
        /// ExtendedGraphics measures with trimming and the flags are not passed. Otherwise
        /// TextRenderer measures against the given Graphics.
        /// </summary>
        protected Size MeasureText(Graphics gr, string text, Font font, Size proposedSize, TextFormatFlags flags, bool toPrinter)
        {
            if (gr == null)
            {
                return TextRenderer.MeasureText(text, font, proposedSize, flags);
            }
            if (toPrinter)
            {
                return ExtendedGraphics.MeasureStringTrimmed(gr, text, font, proposedSize).ToSize();
            }
            return TextRenderer.MeasureText(gr, text, font, proposedSize, flags);
        }

        /// <summary>
        /// Unlike the Size overload, there is no branch for a null Graphics. On screen, ToSize
        /// truncates the proposed size to whole numbers before measuring, so 120.9 × 15.7 is
        /// measured as 120 × 15.
        /// </summary>
        protected SizeF MeasureText(Graphics gr, string text, Font font, SizeF proposedSize, TextFormatFlags flags, bool toPrinter)
        {
            if (toPrinter)
            {
                return ExtendedGraphics.MeasureStringTrimmed(gr, text, font, proposedSize);
            }

            return TextRenderer.MeasureText(gr, text, font, proposedSize.ToSize(), flags);
        }

        /// <summary>
        /// Printing goes through GDI+ with a StringFormat built from the flags. Only
        /// HorizontalCenter and VerticalCenter are translated, the other flags are dropped, and
        /// wrapping is always disabled. Screen drawing passes every flag to TextRendererEx.
        /// </summary>
        protected void DrawText(Graphics gr, string text, Font font, Rectangle bounds, Color foreColor, TextFormatFlags flags, bool toPrinter)
        {
            if (toPrinter)
            {
                using StringFormat sf = new();
                if ((flags & TextFormatFlags.HorizontalCenter) != 0)
                {
                    sf.Alignment = StringAlignment.Center;
                }
                if ((flags & TextFormatFlags.VerticalCenter) != 0)
                {
                    sf.LineAlignment = StringAlignment.Center;
                }
                sf.FormatFlags |= StringFormatFlags.NoWrap;
                Rectangle rect = new(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
                using (SolidBrush sb = new(foreColor))
                {
                    ExtendedGraphics.DrawStringTrimmed(gr, text, font, sb, rect, sf);
                }
            }
            else
            {
                TextRendererEx.DrawText(gr, text, font, bounds, foreColor, flags);
            }
        }

        /// <summary>
        /// Rounds each coordinate of the float bounds before drawing, so (10.6, 4.2, 50.7, 12.4)
        /// becomes (11, 4, 51, 12).
        /// </summary>
        protected void DrawText(Graphics gr, string text, Font font, RectangleF bounds, Color foreColor, TextFormatFlags flags, bool toPrinter)
        {
            DrawText(gr, text, font, Rectangle.Round(bounds), foreColor, flags, toPrinter);
        }

        /// <summary>
        /// For printing, the text is drawn at the point with no StringFormat and the flags are
        /// ignored.
        /// </summary>
        protected void DrawText(Graphics gr, string text, Font font, Point point, Color foreColor, TextFormatFlags flags, bool toPrinter)
        {
            if (toPrinter)
            {
                using SolidBrush sb = new(foreColor);
                ExtendedGraphics.DrawStringTrimmed(gr, text, font, sb, point);
            }
            else
            {
                TextRendererEx.DrawText(gr, text, font, point, foreColor, flags);
            }
        }

        /// <summary>
        /// Grayscale output always uses black. Otherwise, a null event, a selected event, or any
        /// event while unselected transparency is off uses the active context color, in its
        /// gradient variant when linear gradients are enabled. Only unselected events with
        /// transparency enabled use ContentText.
        /// </summary>
        protected Color GetEventContentTextColor(EventItem myevent, bool eventIsSelected, ColorPreset currentColors, bool grayscale)
           {
            if (!grayscale)
            {
                if (myevent == null || eventIsSelected || !ParentControl.CalendarColors.UseTransparencyForUnselectedEvents)
                {
                    if (!ParentControl.CalendarColors.UseLinearGradientsForEvents)
                    {
                        return currentColors.ActiveContextColor;
                    }
                    return currentColors.ActiveLinearGradientContextColor;
                }
                return currentColors.ContentText;
            }
            return Color.Black;
        }

        /// <summary>
        /// Picks a left and a right color with the same selection rule as the text color, then
        /// adjusts them by the event's show-as state for events in writable folders. With gradients
        /// off, both active colors are ActiveBackgroundLeft, which gives a single-color fill.
        /// Grayscale gives a white solid brush.
        /// </summary>
        protected Brush GetEventBackgroundBrush(EventItem myevent, RectangleF rect,
            bool eventIsSelected, ColorPreset currentColors, bool grayscale)
        {
            if (!grayscale)
            {
                Color color1;
                Color color2;
                if (myevent == null || eventIsSelected || !ParentControl.CalendarColors.UseTransparencyForUnselectedEvents)
                {
                    color1 = currentColors.ActiveBackgroundLeft;
                    color2 = ParentControl.CalendarColors.UseLinearGradientsForEvents ? currentColors.ActiveBackgroundRight : currentColors.ActiveBackgroundLeft;
                }
                else
                {
                    color1 = currentColors.BackgroundLeft;
                    color2 = currentColors.BackgroundRight;
                }
                if (myevent != null && !myevent.Folder.IsReadOnly)
                {
                    // Transparent events that are not invitations get 60 percent of each color's
                    // alpha, so an alpha of 255 becomes 153.
                    if (myevent.Transparency == ScheduleTransparency.Transparent && !myevent.IsInvitation)
                    {
                        color1 = Color.FromArgb((byte)(0.6 * color1.A), color1);
                        color2 = Color.FromArgb((byte)(0.6 * color2.A), color2);
                    }
                    // Out-of-office events get a backward-diagonal hatch over color1; color2 and
                    // rect are not used. The hatch is mixed with black when color1's YIQ contrast
                    // against white is below 50, and with white otherwise.
                    if (myevent.Transparency == ScheduleTransparency.ShowAsOutofOffice)
                    {
                        if (color1.GetYiqContrast(Color.White) < 50)
                        {
                            return new HatchBrush(HatchStyle.BackwardDiagonal, ColorMixer.Mix(color1, Color.Black, 0.9F), color1);
                        }
                        else
                        {
                            return new HatchBrush(HatchStyle.BackwardDiagonal, ColorMixer.Mix(color1, Color.White, 0.7F), color1);
                        }
                    }
                    // Working-elsewhere events use the same contrast test as out-of-office, but
                    // with a diagonal-cross hatch.
                    if (myevent.Transparency == ScheduleTransparency.ShowAsWorking)
                    {
                        if (color1.GetYiqContrast(Color.White) < 50)
                        {
                            return new HatchBrush(HatchStyle.DiagonalCross, ColorMixer.Mix(color1, Color.Black, 0.9F), color1);
                        }
                        else
                        {
                            return new HatchBrush(HatchStyle.DiagonalCross, ColorMixer.Mix(color1, Color.White, 0.7F), color1);
                        }
                    }
                }

                // Null events, events in read-only folders and every other show-as state get a
                // horizontal gradient across rect from color1 to color2.
                return rect.CreateLinearGradientBrush(color1, color2, LinearGradientMode.Horizontal);
            }
            else
            {
                return new SolidBrush(Color.White);
            }
        }

        /// <summary>
        /// Single-color counterpart of the brush: the same selection and transparency rule using
        /// only the left color, with no show-as adjustments; white in grayscale.
        /// </summary>
        protected Color GetEventBackgroundColor(EventItem myevent, bool eventIsSelected, ColorPreset currentColors, bool grayscale)
        {
            if (!grayscale)
            {
                if (myevent == null || eventIsSelected || !ParentControl.CalendarColors.UseTransparencyForUnselectedEvents)
                {
                    return currentColors.ActiveBackgroundLeft;
                }
                return currentColors.BackgroundLeft;
            }
            return Color.White;
        }

        /// <summary>
        /// Creates a copy of each selected event with the same start and end, time zones, summary,
        /// description, location, categories, attendees, organizer, reminder, attachments and
        /// meeting link. Status is set to Tentative, class to Public and transparency to Opaque.
        /// The copies are added one at a time, the view is refreshed, and the original selection is
        /// replaced by the copies.
        /// </summary>
        protected void CloneSelectedEvents()
        {
            List<EventItem> events = new();
            EventItem lastInserted = null;
            foreach (EventItem item in this.ParentControl.SelectedEvents)
            {
                EventItem inserted = new(new EventComposer(null, null, DateTime.UtcNow, item.Start, item.StartUtc, item.StartTimeZone, item.End, item.EndUtc, item.EndTimeZone, ScheduleStatus.Tentative, item.Summary, item.Description, item.Location, null, item.CategoryNames, item.Attendees, item.OrganizerDisplayName, item.OrganizerAddress, new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque, item.ReminderAdvance, item.NextReminder, DateTime.MinValue, DateTime.MinValue, TimeZoneInfo.Local, item.Attachments)
                {
                    OnlineMeetingUri = item.OnlineMeetingUri
                }, false);
                events.Add(inserted);
                // Remembers the copy of the control's SelectedEvent so it can be passed to
                // AddSelectedEvent again at the end.
                if (item == this.ParentControl.SelectedEvent)
                {
                    lastInserted = inserted;
                }
            }
            //add new events
            foreach (EventItem item in events)
            {
                this.AddNewEvent(item);
            }
            //update ui
            this.RefreshEvents();
            //remove selected
            List<EventItem> stub = new();
            foreach (EventItem item in this.ParentControl.SelectedEvents)
            {
                stub.Add(item);
            }
            this.ParentControl.RemoveSelectedEvents(stub);
            // Where is lazy, so the check against SelectedEvents runs while AddSelectedEvents
            // enumerates it, after the old selection has been removed.
            IEnumerable<EventItem> toUnselect = events.Where(ev => !this.ParentControl.SelectedEvents.Contains(ev));
            this.ParentControl.AddSelectedEvents(toUnselect);
            if (lastInserted != null)
            {
                this.ParentControl.AddSelectedEvent(lastInserted);
            }
        }

        /// <summary>
        /// Shifts each item's local start and end by the same offset, so its duration stays the
        /// same; 09:00–10:00 moved by +30 minutes becomes 09:30–10:30. A zero offset returns before
        /// the control's update bracket opens. When an item's update is refused, an error is shown,
        /// the control is repainted, and the loop continues with the remaining items. EventsChanged
        /// and a resort of cached events run before the control's update closes.
        /// </summary>
        protected void MoveEventsBy(IEnumerable<EventItem> items, TimeSpan offset)
        {
            if (offset == TimeSpan.Zero)
            {
                return;
            }
            this.ParentControl.BeginUpdate();
            foreach (EventItem item in items)
            {
                try
                {
                    DateTime start = item.StartLocal.Add(offset);
                    DateTime end = item.EndLocal.Add(offset);
                    item.SetStartAndEndLocal(start, end);
                }
                catch (CanUpdateItemFailedException ex)
                {
                    MessageBox.Show(ex.Message, MailClient.Resources.UI.Controls_base.EventUpdateFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.ParentControl.Invalidate();
                }
            }
            this.EventsChanged();
            this.ParentControl.ResortCachedEvents();
            this.ParentControl.EndUpdate();
        }

        /// <summary>
        /// Computes one offset, startTimeBeforeMove minus the first selected event's current start,
        /// and applies it to all selected events. For example, a first event moved from 09:00 to
        /// 11:00 gives -2 hours. Afterwards the selection update from StartMoving is closed, except
        /// when there is no SelectedEvent: then the method returns before doing anything.
        /// </summary>
        protected virtual void DiscardEventsMoving()
        {
            if (this.ParentControl.SelectedEvent == null)
            {
                return;
            }
            EventItem firstEvent = this.ParentControl.SelectedEvents.First();
            if (firstEvent != null)
            {
                this.MoveEventsBy(this.ParentControl.SelectedEvents, startTimeBeforeMove - firstEvent.StartLocal);
            }
            this.ParentControl.SelectedEventsEndUpdate();
        }

        /// <summary>
        /// Splits the inline editor text at the first single '|'. The text before it becomes the
        /// title and the text after it becomes the location. A doubled '||' puts a literal '|' in
        /// the title and does not end it. Without a single '|', the whole text is the title and the
        /// location is empty. Example: "Lunch || drinks|Cafe" gives the title "Lunch | drinks" and
        /// the location "Cafe".
        /// </summary>
        protected void ParseTextboxText(out string title, out string location)
        {
            StringBuilder titleBuilder = new(textBox.TextWithoutPlaceholder.Length);
            location = string.Empty;
            int index = 0;
            string text = textBox.TextWithoutPlaceholder;
            do
            {
                int prevIndex = index;
                index = text.IndexOf('|', index);
                if (index >= 0)
                {
                    titleBuilder.Append(text, prevIndex, index - prevIndex);
                    index++;
                    // A '|' as the last character also ends the title, which leaves an empty
                    // location.
                    if (index >= text.Length || text[index] != '|')
                    {
                        break;
                    }
                    titleBuilder.Append('|');
                    index++;
                }
                else
                {
                    titleBuilder.Append(text.AsSpan(prevIndex));
                }
            } while (index >= 0);

            // An index still at or above zero means the loop broke on a single separator, and the
            // index then points just past it.
            if (index >= 0)
            {
                location = text.Substring(index);
            }
            title = titleBuilder.ToString();
        }

        /// <summary>
        /// Maps each weather icon to its image list. Unknown and any value outside the listed cases
        /// return null, which callers receive as no image.
        /// </summary>
        public static ImageList GetWeatherIconImage(WeatherIcon icon)
        {
            return icon switch
            {
                WeatherIcon.Unknown => null,
                WeatherIcon.Sun => WeatherImageResources.Sun,
                WeatherIcon.SunClouds => WeatherImageResources.SunClouds,
                WeatherIcon.Clouds => WeatherImageResources.Clouds,
                WeatherIcon.CloudsMore => WeatherImageResources.CloudsMore,
                WeatherIcon.Rain => WeatherImageResources.Rain,
                WeatherIcon.Storm => WeatherImageResources.Storm,
                WeatherIcon.Snow => WeatherImageResources.Snow,
                WeatherIcon.Moon => WeatherImageResources.Moon,
                WeatherIcon.MoonClouds => WeatherImageResources.MoonClouds,
                WeatherIcon.MoonFog => WeatherImageResources.MoonFog,
                WeatherIcon.Fog => WeatherImageResources.Fog,
                _ => null,
            };
        }

        /// <summary>
        /// For an aggregated folder, more than one member gives the multiple-calendars text, and
        /// exactly one member gives its display name (empty when there is none).
        /// </summary>
        protected string getFolderNameForPrint()
        {
            String name = "";

            AggregatedFolderHelper agreg = this.ParentControl.Folder as AggregatedFolderHelper;
            if (agreg != null)
            {
                name = (agreg.AggregatedFolders.Count() > 1) ?
                        MailClient.Resources.Printing_base.MultipleCalendars : 
                        (agreg.AggregatedFolders.FirstOrDefault()?.DisplayName ?? String.Empty);
            }
            
            // If no name was found yet, the events to show are scanned. The first event's folder
            // supplies the name, and the first event from a different folder switches to the
            // multiple-calendars text and stops the scan. With no aggregated folder and no events,
            // an empty string is returned.
            if(name.IsNullOrEmpty() && this.ParentControl.EventsToShow != null)
            {
                Folder f = null;
                foreach (EventItem e in this.ParentControl.EventsToShow)
                {
                    if(f == null)
                    {
                        f = e.Folder;
                        name = f.DisplayName;
                    } else if(f != e.Folder)
                    {
                        name = MailClient.Resources.Printing_base.MultipleCalendars; 
                        break;
                    }
                }
            }
            return name;
        }
    }
}
