/*
 * Stacks ControlDisplayContact rows top to bottom inside a ScrollPanel and, unless docked to fill,
 * sets its own height to show at most MaxItems rows. Each child's mouse events are translated into
 * the container's coordinates and passed to the container's own handlers, so a resize drag keeps
 * working while the pointer crosses rows. Pressing the left button in the grip zone near the
 * bottom edge and dragging changes MaxItems by whole row heights, and the relayout then changes
 * the panel height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Controls
{
    public class ControlDisplayContactContainer : ScrollPanel
    {
        /// <summary>
        /// Upward drags stop when MaxItems is exactly this value.
        /// </summary>
        private const int MinLines = 2;
        
        /// <summary>
        /// Drag anchor in client coordinates; null when no drag is active, and moved by the whole
        /// rows already applied.
        /// </summary>
        private Point? moveStart;

        [DefaultValue(8)]
        public int MaxItems
        {
            get { return maxItems; }
            set { maxItems = value; }
        }
        /// <summary>
        /// Rows past this count are still positioned but lie below the height the container sets.
        /// </summary>
        private int maxItems = 8;

        public ControlDisplayContactContainer()
        {
        }

        public void Add(ControlDisplayContact control)
        {
            control.Dock = DockStyle.Top;
            Controls.Add(control);
        }

        /// <summary>
        /// The child handlers let the drag continue while the pointer is over a row.
        /// </summary>
        protected  override void OnControlAdded(ControlEventArgs e)
        {
            PerformLayout();
            if (e.Control != null)
            {
                e.Control.MouseMove += ControlMouseMove;
                e.Control.MouseDown += ControlMouseDown;
                e.Control.MouseUp += ControlMouseUp;
                base.OnControlAdded(e);
            }
        }

        protected void ControlMouseDown(object sender, MouseEventArgs e)
        {
            MouseEventArgs e2 = RecalculateMouseEventArgsFromChild(sender, e);
            if (e2 != null)
            {
                OnMouseDown(e2);
            }
        }

        protected void ControlMouseUp(object sender, MouseEventArgs e)
        {
            MouseEventArgs e2 = RecalculateMouseEventArgsFromChild(sender, e);
            if (e2 != null)
            {
                OnMouseUp(e2);
            }
        }

        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            MouseEventArgs e2 = RecalculateMouseEventArgsFromChild(sender, e);
            if (e2 != null)
            {
                OnMouseMove(e2);
            }
        }

        /// <summary>
        /// Recalculates the mouse location given from child control relative to this control.
        /// Returns null if the source is not a child of this container.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private MouseEventArgs RecalculateMouseEventArgsFromChild(object sender, MouseEventArgs e)
        {
            if (sender is Control child)
            {
                if (Controls.Contains(child))
                {
                    // Going through screen coordinates accounts for the child's position inside
                    // the panel.
                    Point loc = child.PointToScreen(e.Location);
                    Point recalculatedLocation = PointToClient(loc);
                    return new MouseEventArgs(e.Button, e.Clicks, recalculatedLocation.X, recalculatedLocation.Y, e.Delta);
                }
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A drag starts only if OnMouseMove has already set the resize cursor, meaning the
            // pointer is in the grip zone.
            if (e.Button == MouseButtons.Left && Cursor == Cursors.SizeNS)
            {
                moveStart = e.Location;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (moveStart != null)
            {
                moveStart = null;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (moveStart != null)
            {
                int lineHeight = Controls[0].Height;
                // Integer division drops partial rows; with 29-pixel rows, moving up from Y 200 to
                // 140 gives 60 / 29 = 2, so MaxItems drops by 2 and the anchor moves to 142,
                // keeping the 2-pixel remainder.
                int linesMoved = (moveStart.Value.Y - e.Location.Y) / lineHeight;
                if (linesMoved > 0 && MaxItems == MinLines)
                {
                    return;
                }
                if (Math.Abs(linesMoved) > 0)
                {

                    MaxItems -= linesMoved;
                    // A downward drag can raise MaxItems only up to the number of children.
                    if (MaxItems > Controls.Count)
                    {
                        MaxItems = Controls.Count;
                    }
                    moveStart = moveStart.Value - new Size(0, linesMoved * lineHeight);
                    
                    PerformLayout();
                    Invalidate();
                }
            }

            // The grip zone is the bottom 5 pixels, scaled for DPI, and only when there are rows;
            // during a drag the cursor stays SizeNS anywhere.
            if (moveStart != null || (Controls.Count > 0 && e.Y >= Height - ScaleUtils.Scale(this, 5)))
            {
                Cursor = Cursors.SizeNS;
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            PerformLayout();
            if (e.Control != null)
            {
                e.Control.MouseMove -= ControlMouseMove;
                e.Control.MouseDown -= ControlMouseDown;
                e.Control.MouseUp -= ControlMouseUp;
                base.OnControlRemoved(e);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int top = 0;
            int visibleCount = 0;
            int desiredHeight = 0;

            // Stack controls nicely on top of eachother
            foreach (Control control in Controls)
            {
                // Rows are stacked by their own heights; desiredHeight stops growing after row
                // MaxItems, e.g. five 29-pixel rows with MaxItems 3 give 87.
                if (control is ControlDisplayContact control2)
                {
                    visibleCount++;
                    control2.Top = top;
                    control2.Left = 0;
                    top += control2.Height;
                    if (visibleCount <= MaxItems)
                    {
                        desiredHeight = top;
                    }
                }
            }

            if (Dock != DockStyle.Fill)
            {
                this.Height = desiredHeight;
            }

            base.OnLayout(levent);

            // Widths are applied after the base layout using InnerWidth, and MinimumSize keeps the
            // rows from becoming narrower than that.
            foreach (Control control in Controls)
            {
                if (control is ControlDisplayContact control2)
                {
                    control2.Width = InnerWidth;
                    control2.MinimumSize = new Size(InnerWidth, 0);
                }
            }
        }
    }
}
