/*
 * Wraps an arbitrary control, docked left, together with an optional action button on the right,
 * and draws a shared border that may have rounded corners. The button is created on demand by
 * CreateButton, and subclasses supply both its type and its bounds. On each layout the embedded
 * control is narrowed to make room for the button, and complementary rounded clip regions are
 * given to both. Clicks, Space and Enter on the button all surface as ButtonClicked.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.Utils;

namespace MailClient.UI.Controls
{
	public class ControlWithButton : PreferredSizeUserControl, IRoundedCornersControl, IInputControl
	{
		private readonly Control embeddedControl;

		protected bool mouseOverButton;

		protected bool mouseDownOnButton;

		private ActionButton button;

		private bool buttonVisible;

		private BorderStyle borderStyle = BorderStyle.Fixed3D;

		private Rectangle buttonRect = Rectangle.Empty;

		public Control EmbeddedControl => embeddedControl;

		/// <summary>
		/// Text is read-only here and always comes from the embedded control.
		/// </summary>
		public override string Text => EmbeddedControl.Text;

		[DefaultValue(true)]
		public bool AllowRoundedCorners { get; set; } = true;


		[DefaultValue(0)]
		public int RoundedCornerRadius { get; set; }

		[DefaultValue(typeof(Color), "Transparent")]
		public Color FocusedBorderColor { get; set; } = Color.Transparent;


		[DefaultValue(typeof(Color), "Transparent")]
		public Color UnfocusedBorderColor { get; set; } = Color.Transparent;


		public Color PlaceholderColor { get; set; }

		[DefaultValue("")]
		public string PlaceholderText { get; set; } = string.Empty;


		protected override Padding DefaultMargin => CommonUIConstants.DefaultControlMargin;

		protected override Padding DefaultPadding => new Padding(1);

		[DefaultValue(BorderStyle.Fixed3D)]
		public BorderStyle BorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				borderStyle = value;
				// Padding is reset to the border width of the chosen style, which moves the
				// embedded control inward by that amount.
				base.Padding = new Padding(CommonPaintUtils.GetBorderWidth(borderStyle));
				Invalidate();
			}
		}

		[DefaultValue(true)]
		public bool ButtonVisible
		{
			get
			{
				return buttonVisible;
			}
			set
			{
				if (buttonVisible != value)
				{
					buttonVisible = value;
					// The button is created lazily the first time it is shown, and never in design
					// mode. Hiding it keeps the instance.
					if (buttonVisible && !UIUtils.DesignMode && button == null)
					{
						CreateButton();
					}
					if (button != null)
					{
						button.Visible = value;
					}
					Invalidate();
				}
			}
		}

		public event EventHandler ButtonClicked;

		public ControlWithButton(Control embeddedControl)
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			this.embeddedControl = embeddedControl;
			base.Controls.Add(embeddedControl);
			embeddedControl.Dock = DockStyle.Left;
			// The wrapper copies the embedded control's back color now and on every later change,
			// so the border area matches it.
			BackColor = embeddedControl.BackColor;

			if (embeddedControl is IRoundedCornersControl roundedCornersControl)
			{
				// Rounding is turned off on the embedded control so that only the wrapper's clip
				// regions shape the corners.
				roundedCornersControl.AllowRoundedCorners = false;
			}

			embeddedControl.BackColorChanged += EmbeddedControl_BackColorChanged;

			if (embeddedControl is UserControl userControl)
			{
				((Control)userControl).AutoSize = true;
				userControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			}
			AutoSize = true;
			base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}

		private void EmbeddedControl_BackColorChanged(object sender, EventArgs e)
		{
			BackColor = embeddedControl.BackColor;
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			Invalidate();
		}

		protected void CreateButton()
		{
			button = CreateButtonInternal();
			// Mouse clicks and keyboard activation arrive through separate events, and both raise
			// ButtonClicked.
			button.MouseClick += Button_MouseClick;
			button.Clicked += Button_Clicked;
			// Tab index 1 places the button after the embedded control in tab order.
			button.TabIndex = 1;
			Controls.Add(button);
		}

		protected virtual ActionButton CreateButtonInternal()
		{
			return new ActionButton();
		}

        private void Button_Clicked(object sender, EventArgs e)
        {
			ButtonClicked?.Invoke(this, e);
        }

        private void Button_MouseClick(object sender, MouseEventArgs e)
		{
			ButtonClicked?.Invoke(this, e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The border helper gets radius 0 when rounding is disabled. The standard background
			// is painted through the callback.
			CommonPaintUtils.DrawControlBorder(e.Graphics, this, AllowRoundedCorners ? RoundedCornerRadius : 0, BorderStyle, () =>
			{
				base.OnPaintBackground(e);
			});
		}

		/// <summary>
		/// The base class reserves no button area. Subclasses return the button's bounds in client
		/// coordinates.
		/// </summary>
		protected virtual Rectangle GetButtonRect()
		{
			return Rectangle.Empty;
		}

		/// <summary>
		/// Lets subclasses raise ButtonClicked without a real click, as
		/// ControlWithRemoveButton.ButtonClick does.
		/// </summary>
		protected virtual void OnButtonClicked(EventArgs e)
		{
			if (ButtonClicked != null)
			{
				ButtonClicked(this, e);
			}
		}

		protected override Size GetPreferredSizeInternal(Size proposedSize)
		{
			// The button width is not added, so the preferred size follows the embedded control
			// plus padding alone.
			return embeddedControl.GetPreferredSize(proposedSize) + Padding.Size;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			buttonRect = GetButtonRect();
			// This local only records whether a button instance exists. The field
			// this.buttonVisible, read below, is the ButtonVisible property state.
			bool buttonVisible = button != null;
			if (buttonVisible)
			{
				button.Bounds = buttonRect;
			}
			// Example: width 200, padding 1, button rectangle 30 wide and visible: 200 - 2 - 28 =
			// 170.
			embeddedControl.Width = Width - Padding.Horizontal - (this.buttonVisible ? (buttonRect.Width - 2) : 0);
            embeddedControl.Left = 1;
			if (AllowRoundedCorners && RoundedCornerRadius > 0)
			{
				if (embeddedControl.ClientRectangle.Width > 0 && embeddedControl.ClientRectangle.Height > 0)
				{
					// The right-hand corners of the embedded control are rounded only while no
					// button sits beside it. Regions are skipped for zero-size rectangles.
					embeddedControl.Region = new Region(ExtendedGraphics.GetRoundedRect(embeddedControl.ClientRectangle, RoundedCornerRadius, true, true, !this.buttonVisible, !this.buttonVisible));
				}
				if (buttonVisible && button.ClientRectangle.Width > 0 && button.ClientRectangle.Height > 0)
				{
					// The button gets the opposite corner flags from the embedded control, so
					// together they form a single rounded shape.
					button.Region = new Region(ExtendedGraphics.GetRoundedRect(button.ClientRectangle, RoundedCornerRadius, false, false, true, true));
				}
			}
		}

		/// <summary>
		/// Minimal focusable button. Subclasses paint it, using mouseOver to show hover.
		/// </summary>
		protected class ActionButton : Control
		{
			protected bool mouseOver;

			public event EventHandler Clicked;

			public ActionButton()
			{
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
				Cursor = CommonUIUtils.HandCursor;
			}

			protected override void OnMouseEnter(EventArgs e)
			{
				mouseOver = true;
				base.OnMouseEnter(e);
				Invalidate();
			}

			protected override void OnMouseLeave(EventArgs e)
			{
				mouseOver = false;
				base.OnMouseLeave(e);
				Invalidate();
			}

			protected override void OnGotFocus(EventArgs e)
			{
				base.OnGotFocus(e);
				Invalidate();
            }

			protected override void OnLostFocus(EventArgs e)
			{
				base.OnLostFocus(e);
				Invalidate();
			}

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                // Space or Enter counts as a click and is consumed. Other keys fall through to
                // normal processing.
                if ((keyData & Keys.KeyCode) == Keys.Space || (keyData & Keys.KeyCode) == Keys.Enter)
				{
					Clicked?.Invoke(this, EventArgs.Empty);
					return true;
				}
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
	}
}
