/*
 * Draws its text in a semibold font 10% larger than Font, with a cross at the right edge that asks
 * to remove the label. The preferred size is cached and reset whenever text, font or scaling
 * changes. Layout places the cross square, and the mouse handlers track hover and whether the
 * pointer is over the cross, repainting when either changes. A click on the cross raises
 * NeedsRemove; any other click is forwarded as an ordinary Click.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Controls
{
	public class RemovableLabel : PreferredSizeControl
	{
		#region Fields
		/// <summary>
		/// True while the pointer is over the control; the cross is drawn only then.
		/// </summary>
		private bool mouseOver;
		/// <summary>
		/// True while the pointer is inside crossRect; the cross is then drawn in ForeColor instead
		/// of gray.
		/// </summary>
		private bool mouseOverCross;
		/// <summary>
		/// Hit-test and drawing area of the cross, recomputed in OnLayout.
		/// </summary>
		private Rectangle crossRect;
		/// <summary>
		/// Font used for both measuring and drawing, kept separate from Font.
		/// </summary>
		private Font font;
		#endregion Fields

		#region Events
		public event EventHandler NeedsRemove;
		#endregion Events

		#region Constructors
		public RemovableLabel()
		{
			SetStyle(
				ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.OptimizedDoubleBuffer,
				true);

            font = FontCache.TryCreateSemiboldFont(Font.FontFamily.Name, Font.SizeInPoints * 1.10f); // 10% extra size, same family

			this.AutoSize = true;
		}
        #endregion Constructors

        #region Properties
        public override string Text
        {
            get => base.Text;

            [param: AllowNull]
            set
            {
                base.Text = value;
            }
        }
        #endregion Properties

        #region Methods
        Size cachedSize = Size.Empty;
        protected override Size GetPreferredSizeInternal(Size proposedSize)
		{
            if (cachedSize.IsEmpty)
            {
                Size layout = TextRenderer.MeasureText(Text, font, new Size(
                    int.MaxValue, int.MaxValue), TextFormatFlags.HidePrefix);
                // The width adds font.Height past the text to make room for the cross; for example
                // 80-pixel text, a 16-pixel font and 4+4 padding give 104.
                cachedSize = new Size(layout.Width + Padding.Horizontal + font.Height, layout.Height + Padding.Vertical);
            }
            return cachedSize;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
            // Clearing the cache makes the next preferred-size query remeasure the new text.
            cachedSize = Size.Empty;
            ResetPreferredSize();
        }

        /// <summary>
        /// Scaling changes sizes, so the cached measurement is discarded before the base class
        /// scales.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            cachedSize = Size.Empty;
            base.ScaleControl(factor, specified);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            cachedSize = Size.Empty;
            font = FontCache.TryCreateSemiboldFont(Font.FontFamily.Name, Font.SizeInPoints * 1.10f); // 10% extra size, same family
            ResetPreferredSize();
        }

        protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			TextRenderer.DrawText(e.Graphics, Text, font,
				new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical),
				ForeColor, TextFormatFlags.HidePrefix | TextFormatFlags.VerticalCenter);

			if(mouseOver)
			{
				// The pen width follows DPI scaling, and the cross rectangle is shrunk one more
				// pixel per side to keep the thick strokes inside.
				int penWidth = ScaleUtils.Scale(this, 2);
				using(Pen pen = new Pen(mouseOverCross ? this.ForeColor : Color.Gray, penWidth))
				{
					e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

					Rectangle rect = crossRect;
					rect.Inflate(-1, -1);

					e.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
					e.Graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Top);

					e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			mouseOver = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mouseOver = false;
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int s = font.Height;
			// A square of font height at the right edge, centered vertically, then shrunk 3 pixels
			// per side; a 16-pixel font on a 120x24 control gives (107, 7, 10, 10).
			crossRect = new Rectangle(Width - s, (Height - s ) / 2, s, s);
			crossRect.Inflate(-3, -3);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			bool old = mouseOverCross;
			mouseOverCross = crossRect.Contains(e.Location);
			// Repaints only when the pointer moves into or out of the cross.
			if(old != mouseOverCross)
				Invalidate();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			// Non-cross clicks call base.OnClick directly, because this class's own OnClick
			// override is empty.
			if(crossRect.Contains(e.Location))
			{
				if(NeedsRemove != null)
					NeedsRemove(this, EventArgs.Empty);
			}
			else
				base.OnClick(EventArgs.Empty);
		}

		/// <summary>
		/// Empty so Click is raised only from OnMouseClick, which leaves out clicks on the cross.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{ }
        #endregion Methods
    }
}
