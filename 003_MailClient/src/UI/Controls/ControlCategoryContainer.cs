/*
 * Lays out two child controls side by side in one row. OtherControl sits on the left and takes
 * whatever width the category control leaves. CategoryControl sits on the right at its preferred
 * size. OnLayout places them only when both are set, and centres each one vertically.
 * GetPreferredSize reports the combined row size so a parent can size this container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Controls
{
    public class ControlCategoryContainer : PreferredSizeUserControl
    {
        /// <summary>
        /// Logical width kept back for OtherControl. It is scaled for DPI and taken out of the
        /// width offered to the category control.
        /// </summary>
        [DefaultValue(100)]
        public int OtherControlMinSize { get; set; } = 100;

        public ControlCategoryClouds CategoryControl { get; set; }
        public Control OtherControl { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (CategoryControl != null && OtherControl != null)
            {
                var otherMinSize = ScaleUtils.Scale(this, OtherControlMinSize);
                // Worked example at 100% scale: Width 500, no padding, and each child with 2 px
                // left and right margins gives 492 available. Holding back 100 leaves 392 for the
                // category control. If it asks for 150, the other control gets 342, and the
                // category control starts at x 348.
                var totalAvailableWidth = Width - Padding.Horizontal - CategoryControl.Margin.Horizontal - OtherControl.Margin.Horizontal;
                var customAvaiableWidth = totalAvailableWidth - otherMinSize; // the other control will have more priority than the category cloud
                // A hidden category control counts as zero size, so the other control receives all
                // of the available width.
                var previewSize = CategoryControl.Visible ? CategoryControl.GetPreferredSize(new Size(customAvaiableWidth, 0)) : Size.Empty;
                var otherSize = OtherControl.GetPreferredSize(Size.Empty);

                // Vertical centring uses the full Height. The child's vertical margins are removed
                // before halving, and its top margin is added back.
                var otherBounds = new Rectangle(
                    Padding.Left + OtherControl.Margin.Left,
                    Padding.Top + (Height - OtherControl.Margin.Vertical - otherSize.Height) / 2 + OtherControl.Margin.Top,
                    Math.Max(0, totalAvailableWidth - previewSize.Width),
                    otherSize.Height
                );
                var previewBounds = new Rectangle(
                    otherBounds.Right + OtherControl.Margin.Right + CategoryControl.Margin.Left,
                    Padding.Top + (Height - CategoryControl.Margin.Vertical - previewSize.Height) / 2 + CategoryControl.Margin.Top,
                    previewSize.Width,
                    previewSize.Height
                );

                OtherControl.Bounds = otherBounds;
                CategoryControl.Bounds = previewBounds;
            }
        }

        /// <summary>
        /// Adds both children's widths, margins and the padding because they sit side by side, and
        /// takes the taller of the two heights. Each child is asked with the unchanged
        /// proposedSize, and a child that is not set contributes zero.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            var catWidth = 0;
            var catHeight = 0;
            if (CategoryControl != null)
            {
                var catSize = CategoryControl.GetPreferredSize(proposedSize);
                catWidth = catSize.Width + CategoryControl.Margin.Horizontal;
                catHeight = catSize.Height + CategoryControl.Margin.Vertical;
            }

            var otherWidth = 0;
            var otherHeight = 0;
            if (OtherControl != null)
            {
                var otherSize = OtherControl.GetPreferredSize(proposedSize);
                otherWidth = otherSize.Width + OtherControl.Margin.Horizontal;
                otherHeight = Math.Max(otherHeight, otherSize.Height + OtherControl.Margin.Vertical);
            }

            var prefWidth = Padding.Horizontal + catWidth + otherWidth;
            var prefHeight = Padding.Vertical + Math.Max(catHeight, otherHeight);
            return new Size(prefWidth, prefHeight);
        }
    } // class ControlCategoryContainer

} // namespace MailClient.UI.Controls
