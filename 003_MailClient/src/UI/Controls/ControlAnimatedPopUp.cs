using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.UI.UndoManager;
using VisualEffects;
using VisualEffects.Animations.Effects;
using VisualEffects.Animators;
using VisualEffects.Easing;
using ExceptionDLL = MailClient.Storage.Application;
using MessageBox = MailClient.Common.UI.MessageBox;
using ResourcesUI = MailClient.Resources.UI;

namespace MailClient.UI.Controls
{
	/// <summary>
	/// Animated pop up which can informs user about finished task
	/// or some result and also allows user to undo the action.
	/// </summary>
	public class ControlAnimatedPopUp : Control, IRoundedCornersControl
	{
		/// <summary>
		/// Desired height in pixels. It has to be recalculated
		/// if the width of parent control is changed.
		/// </summary>
		/// <example>10</example>
		private int desiredHeight = 0;

		/// <summary>
		/// Desired width in pixels. It has to be recalculated
		/// if the width of parent control is changed.
		/// </summary>
		/// <example>200</example>
		private int desiredWidth = 0;

		/// <summary>
		/// True if an animation is running now, false otherwise.
		/// </summary>
		private bool animating = false;

		/// <summary>
		/// True if the buttons need to be drawn, false otherwise.
		/// </summary>
		private bool showUndo = false;

		/// <summary>
		/// The extra width reserved around the undo text.
		/// </summary>
		private readonly int UNDO_MARGIN = 40;

		/// <summary>
		/// The space between text and border.
		/// </summary>
		private readonly int TEXT_SPACE = 10;

		/// <summary>
		/// The space between text and undo button.
		/// </summary>
		private readonly int TEXT_UNDO_GAP = 4;

		/// <summary>
		/// If true the animation will pause on mouse over.
		/// </summary>
		bool keepOnMouseOver;

		/// <summary>
		/// Width of text that is displayed in text.
		/// </summary>
		int textWidth;

		/// <summary>
		/// Width of 'Undo' text.
		/// </summary>
		int undoWidth;

		/// <summary>
		/// Rectangle where the undo text is drawn.
		/// </summary>
		private Rectangle undoRect;

		/// <summary>
		/// Rectangle where the text is drawn.
		/// </summary>
		private Rectangle textRect;

		/// <summary>
		/// Action executed on undo click.
		/// </summary>
		private Action undoAction;

		//Cached value - needed because of the styling of the texts.
		private Font boldFont;

		/// <summary>
		/// Gets/sets if the control should be automatically hidden after animation.
		/// </summary>
		/// <value>Default value is true.</value>
		[DefaultValue(true)]
		public bool HideAfterAnimation { get; set; } = true;

		/// <summary>
		/// Executed on undo button click.
		/// </summary>
		public event System.EventHandler UndoNeeded;

		/// <summary>
		/// Gets/sets if the control animation should automatically reverse show/hide direction.
		/// </summary>
		/// <value>Default value is true.</value>
		[DefaultValue(true)]
		public bool AutoReverseAnimation { get; set; } = true;

		/// <inheritdoc />
		[Browsable(true)]
		public override string Text
		{
			get => base.Text;
			[param: AllowNull]
			set => base.Text = value;
		}

		/// <inheritdoc />
		[DefaultValue(typeof(Color), "Blue")]
		public override Color BackColor
		{
			get => base.BackColor;
			set => base.BackColor = value;
		}

		/// <inheritdoc />
		[DefaultValue(typeof(Color), "White")]
		public override Color ForeColor
		{
			get => base.ForeColor;
			set => base.ForeColor = value;
		}

		private TextFormatFlags trimming = TextFormatFlags.EndEllipsis;

		/// <summary>
		/// Gets or sets the trimming options that should be used to draw the control's text.
		/// </summary>
		public TextFormatFlags Trimming
		{
			get => trimming;
			// Only the ellipsis flags are kept, so other TextFormatFlags cannot override the
			// alignment flags used in OnPaint.
			set => trimming = value & (
				TextFormatFlags.EndEllipsis | TextFormatFlags.WordEllipsis | TextFormatFlags.PathEllipsis);
		}

		/// <inheritdoc />
		protected override Padding DefaultPadding => new Padding(15, 8, 15, 8);

		/// <inheritdoc />
		[DefaultValue(0)]
		public int RoundedCornerRadius { get; set; }

		/// <summary>
		/// Indicates whether allow to set rounded corners of controls.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowRoundedCorners { get; set; } = true;

	    /// <summary>
	    /// Gets/sets if the popup should be aligned to top of parents client space.
	    /// </summary>
	    [DefaultValue(false)]
	    public bool UpperAligned { get; set; }

		public ControlAnimatedPopUp()
		{
			this.createFont();
			BackColor = Color.Blue;
			ForeColor = Color.White;
			this.Visible = false;
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, false);
		}

		/// <inheritdoc />
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (this.Parent != null)
			{
				this.Parent.SizeChanged += this.Parent_SizeChanged;
			}
		}

		private void Parent_SizeChanged(object sender, EventArgs e)
		{
			// The popup is re-centered only while it is visible and animating. This keeps it a
			// scaled 20 px above the parent's bottom even for upper-aligned popups.
			if (this.Visible && this.animating)
			{
				//Keep position relative to window bottom.
				this.Location = new Point(
					this.Parent!.ClientRectangle.X + (this.Parent.ClientSize.Width - this.Width) / 2,
					this.Parent.Height - this.Height - ScaleUtils.Scale(this.Parent, 20));
			}
		}

		/// <inheritdoc cref="RunAnimation(AnimationSetup)" />
		public void RunAnimation(string text, bool showUndo = false)
		{
			RunAnimation(new AnimationSetup { Text = text, DefaultUndo = showUndo });
		}

		/// <summary>
		/// Animation setup that can be passed to this control with properties
		/// to change to animation behaviour.
		/// </summary>
		public class AnimationSetup
		{
			/// <summary>
			/// Text to be displayed
			/// </summary>
			public string Text { get; set; } = string.Empty;

			/// <summary>
			/// Text to be used in UpdateAction instead of Text property for prefix.
			/// If not set Text property will be used instead.
			/// </summary>
			public string TextBase { get; set; }

			/// <summary>
			/// Duration of the animation in ms (defaults to 5000 ms)
			/// </summary>
			public int Duration { get; set; } = 5000;

			/// <summary>
			/// Shows the undo link and uses core undo as undo action
			/// </summary>
			public bool DefaultUndo { get; set; }

			/// <summary>
			/// Undo action. If set will be used instead of core undo.
			/// Show undo link
			/// </summary>
			/// <example>() => FiltersUI.RemoveFilter(filter)</example>
			public Action UndoAction { get; set; }

			/// <summary>
			/// If set to false the animation will not pause on mouse over (enabled by default).
			/// </summary>
			public bool KeepOnMouseOver { get; set; } = true;

			/// <summary>
			/// Perform action on time update.
			/// Use it with TextBase property to update text with actual timer
			/// </summary>
			public Action UpdateAction { get; set; }

			/// <summary>
			/// Text trimming.
			/// </summary>
			public TextFormatFlags Trimming { get; set; } = TextFormatFlags.EndEllipsis;

			/// <summary>
			/// Perform action after animation completes.
			/// </summary>
			public Action AfterAnimation { get; set; }
		}

		/// <summary>
		/// Animation setup.
		/// </summary>
		AnimationSetup animationSetup;
    
		/// <summary>
		/// Runs pop-up animation with the specified setup.
		/// </summary>
		/// <param name="setup">The animation setup.</param>
		public void RunAnimation(AnimationSetup setup)
		{
			if (animating)
			{
				this.animationStatus?.CancellationToken.CancelSafely();
				// A second call while a run is active cancels the current run and re-queues itself
				// through the message loop, so the new setup starts only after the completion
				// handler has cleared the animating flag.
				this.BeginInvoke(new Action(() => RunAnimation(setup)));
				return;
			}
			this.animationSetup = setup;
			undoAction = setup.UndoAction;
			this.Enabled = true;
			this.Text = setup.Text;
			this.Trimming = setup.Trimming;
			// The undo link is shown either for the default undo or for a custom action; a custom
			// action alone is enough to show it.
			this.showUndo = setup.DefaultUndo || setup.UndoAction != null;
			if (this.Parent != null)
			{
				Size controlSize = this.ComputeControlDimensions(this.showUndo);
				this.desiredHeight = controlSize.Height;
				this.desiredWidth = controlSize.Width;
				this.Visible = true;
				// The control starts at zero height at its final horizontal position; the height
				// effect then grows it to desiredHeight. For a 1000 px wide client and a 400 px
				// popup, X is (1000 - 400) / 2 = 300.
				this.Bounds = new Rectangle(
					this.Parent.ClientRectangle.X + (this.Parent.ClientSize.Width - controlSize.Width) / 2,
					this.UpperAligned
						? ScaleUtils.Scale(this.Parent, 20) + this.Margin.Top
						: this.Parent.Height - ScaleUtils.Scale(this.Parent, 20) - this.Margin.Bottom,
					controlSize.Width,
					0);
			}
			// The animation object is rebuilt on every run because desiredHeight, the anchoring
			// edge and the duration can differ between runs, so desiredHeight must be set before
			// this call.
			this.SetUpAnimation(setup);
			this.keepOnMouseOver = setup.KeepOnMouseOver;
			this.animating = true;
			// A new Animation instance is created above, so this subscription is attached once per
			// instance.
			this.animation.Animated += this.RollUpAnimator_Animated;
			this.animationStatus = this.animation.Animate();
			// The update action is replaced after the animation starts, so any UpdateAction given
			// in the setup is never invoked by this control; callers get one that copies
			// setup.Text into the control and repaints.
			setup.UpdateAction = () =>
			{
				this.Text = setup.Text;
				this.Invalidate();
			};
		}

		/// <summary>
		/// Computes required dimensions for control based on Text and undo button.
		/// </summary>
		/// <param name="showUndo">if true undo flag is set.</param>
		/// <returns></returns>
		private Size ComputeControlDimensions(bool showUndo)
		{
			Size textSize = TextRenderer.MeasureText(this.Text, this.boldFont);
			int height = textSize.Height + this.Padding.Vertical;
			this.textWidth = textSize.Width;
			int width = textSize.Width + this.Padding.Horizontal;
			if (showUndo)
			{
				// The undo text is measured with the regular font because OnPaint draws it with
				// this.Font, while the main text uses the bold font.
				this.undoWidth = TextRenderer.MeasureText(ResourcesUI.Controls_base.Undo, this.Font).Width;
				width = width + this.undoWidth + this.UNDO_MARGIN;
			}
			else
			{
				// Without the undo link, the extra space pads both sides of the centered text.
				width += 2 * this.TEXT_SPACE;
			}
			// If the popup would leave less than a scaled 50 px on each side, it takes the full
			// client width instead of being clipped. For example, with an 800 px client and no
			// scaling, any width above 700 becomes 800.
			if (width > this.Parent!.ClientSize.Width - 2 * ScaleUtils.Scale(this.Parent, 50))
			{
				width = this.Parent.ClientSize.Width;
			}
			return new Size(width, height);
		}

		private void RollUpAnimator_Animated(object sender, AnimationStatus e)
		{
			// This runs on the animator's callback, so AfterAnimation may run off the UI thread;
			// only the Visible change is marshalled with SafeInvoke.
			this.animationSetup?.AfterAnimation?.Invoke();
			this.animationStatus = null;
			this.animating = false;
			this.SafeInvoke(() =>
			{
				if (HideAfterAnimation)
				{
					this.Visible = false;
				}
			});
			
		}

		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			// The animation is disposed after the base control, so it must not touch the control's
			// handle during disposal.
			base.Dispose(disposing);
			this.animation?.Dispose();
		}

		/// <inheritdoc />
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.createFont();
		}

		/// <inheritdoc />
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.showUndo)
			{
				TextRenderer.DrawText(e.Graphics, Text, boldFont, this.textRect, this.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.HidePrefix | this.Trimming);
				if (!this.undoRect.IsEmpty)
				{
					TextRenderer.DrawText(e.Graphics, ResourcesUI.Controls_base.Undo, this.Font, this.undoRect,
						this.Enabled ? this.ForeColor : Color.Gray,
						TextFormatFlags.VerticalCenter | TextFormatFlags.HidePrefix);
				}
			}
			else
			{
				TextRenderer.DrawText(e.Graphics, Text, boldFont, this.ClientRectangle, this.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.HidePrefix | this.Trimming);
			}
		}

		/// <inheritdoc />
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			using (SolidBrush solidBrush = new SolidBrush(BackColor))
			{
				// The corners outside the rounded path are cleared to the parent's background
				// color so the rectangle's corners do not show. The rectangle grows by half a
				// pixel on each side so the anti-aliased edge reaches the client bounds.
				if (RoundedCornerRadius > 0 && this.AllowRoundedCorners)
				{
					pevent.Graphics.Clear(CommonPaintUtils.GetParentBackgroundColor(this));
					RectangleF rect = this.ClientRectangle;
					rect.X -= 0.5f;
					rect.Y -= 0.5f;
					rect.Width += 1f;
					rect.Height += 1f;
					var sMode = pevent.Graphics.SmoothingMode;
					pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					using (var path = ExtendedGraphics.GetRoundedRect(rect, RoundedCornerRadius))
					{
						pevent.Graphics.FillPath(solidBrush, path);
					}

					pevent.Graphics.SmoothingMode = sMode;
				}
				else
				{
					// Draw fill
					pevent.Graphics.FillRectangle(solidBrush, this.ClientRectangle);
				}
			}
		}

		/// <inheritdoc />
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// undoRect is reset on every layout; an empty rectangle means no undo link is drawn or
			// clickable.
			this.undoRect = Rectangle.Empty;
			if (this.showUndo)
			{
				this.undoRect = new Rectangle(
					this.ClientRectangle.Right - this.Padding.Right - this.undoWidth,
					0,
					this.undoWidth,
					this.ClientRectangle.Height);
				this.textRect = new Rectangle(
					this.Padding.Left,
					0,
					this.undoRect.Left - this.Padding.Left - TEXT_UNDO_GAP,
					this.ClientRectangle.Height);
				// If the text area would be narrower than the undo link, the link is dropped and
				// the text takes the whole width up to the link's right edge.
				if (this.textRect.Width < this.undoRect.Width)
				{
					//Not enough space for the undo text, so the text takes the whole width.
					textRect.Width = this.undoRect.Right - this.textRect.Left;
					this.undoRect = Rectangle.Empty;
				}
			}
		}

		/// <inheritdoc />
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this.Cursor = this.undoRect.Contains(e.Location) ? CommonUIUtils.HandCursor : Cursors.Default;
		}

		/// <inheritdoc />
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (this.keepOnMouseOver)
			{
				this.animation.PauseDelay();
			}
		}

		/// <inheritdoc />
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// The delay is resumed even when keepOnMouseOver is false, so pause and resume do not
			// need to be paired.
			this.animation.ResumeDelay();
		}

		/// <inheritdoc />
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (this.Enabled && this.undoRect.Contains(e.Location))
			{
				// Disabling before running the undo prevents a second click from undoing twice;
				// the link is then drawn in gray.
				this.Enabled = false;
				// Precedence: the setup's UndoAction, then UndoNeeded subscribers, then the global
				// undo manager.
				if (undoAction != null)
				{
					try
					{
						undoAction();
					}
					catch (TargetInvocationException ee) when (ee.InnerException is ExceptionDLL.OperationException opEe)
					{
						MessageBox.Show(opEe.Message, ResourcesUI.Forms.ErrorTitle, MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}
					catch (ExceptionDLL.OperationException opEex)
					{
						MessageBox.Show(opEex.Message, ResourcesUI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else if (UndoNeeded != null)
				{
					this.UndoNeeded.Invoke(this, EventArgs.Empty);
				}
				else
				{
					UndoManager.UndoManager.Instance.UndoWithUIExceptionHandling();
				}

				this.Invalidate();
				// Hide is called after any undo path finishes, including when a warning was shown.
				this.animation.Hide();
			}
		}

		[MemberNotNull(nameof(boldFont))]
		private void createFont()
		{
			// The bold font is cached and recreated whenever Font changes, so measurement and
			// painting use the current font.
			this.boldFont = FontCache.CreateFont(this.Font, FontStyle.Bold);
		}

		#region Animations

		/// <summary>
		/// Animation var.
		/// </summary>
		private Animation animation;

		/// <summary>
		/// Animation status.
		/// </summary>
		private AnimationStatus animationStatus;

		private void SetUpAnimation(AnimationSetup setup)
		{
			this.animation = new Animation(
				this,
				this.UpperAligned
					? new TopAnchoredHeightEffect()
					: new BottomAnchoredHeightEffect(),
				EasingFunctions.Linear,
				this.desiredHeight,
				250,
				delay: 0,
				autoReverse: this.AutoReverseAnimation,
				duration: setup.Duration - 500);
		}

		#endregion
	}
}
