/*
 * Builds the startup splash window: a borderless form that paints a branding image scaled to the
 * screen's DPI, shows a spinning wheel and a status label, and either a randomly chosen tip from
 * localized resources (with an optional link) or a short version string. The constructor sets up
 * the theme and controls, then calls InitUI to size the form and content panel before anything is
 * shown. Theme colours are applied to child controls only until OnLoad sets the loaded flag. The
 * user cannot close the form, and a logo is painted below the tip.
 */
namespace MailClient.UI.Forms
{
	using MailClient.Common.UI;
	using MailClient.Common.UI.Controls;
	using MailClient.Common.UI.Forms;
	using MailClient.Common.UI.Themes;
	using MailClient.Resources.UI.Form;
	using MailClient.UI.Themes;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;

	public class FormSplashScreen : BorderlessBaseForm
	{
		/// <summary>
		/// Once loaded is true, setThemeForControl stops restyling controls, so later theme changes
		/// do not reach the splash controls.
		/// </summary>
		public override bool IgnoreTheme => this.loaded;

		public FormSplashScreen()
		{
			this.hintUrl = string.Empty;
			this.theme = MailClient.BrandingUtils.SplashScreenTheme;

			this.InitializeComponent();

			if (!MailClient.UI.UIUtils.DesignMode)
			{
				this.Icon = MailClient.BrandingUtils.ApplicationIcon;

				this.InitUI(MailClient.BrandingUtils.SplashSize, MailClient.BrandingUtils.SplashContentRect);

				this.controlWaiting.ForeColor = this.theme.SpinningWheelForeground;

				if (!this.theme.IsDarkTheme)
				{
					this.labelStarting.ForeColor = this.GrayColor;
					this.labelTip.ForeColor = this.GrayColor;
				}

				if (MailClient.BrandingUtils.SplashScreenShowTips)
				{
					var resourceManager = SplashScreenHints.ResourceManager;
					// Resource keys that start with "__" are excluded because they carry each
					// tip's link, looked up as "__" + key + "Link".
					var hints =
						resourceManager.GetResourceSet(Thread.CurrentThread.CurrentUICulture, true, true)
							.OfType<System.Collections.DictionaryEntry>()
							.ToDictionary(h => h.Key.ToString(), h => h.Value.ToString())
							.Where(h => !h.Key.StartsWith("__"))
							.ToList();
					if (hints.Count > 0)
					{
						var rnd = new Random();
						var selectedHint = hints.ElementAt(rnd.Next(0, hints.Count));
						this.hintUrl = resourceManager.GetString("__" + selectedHint.Key + "Link") ?? string.Empty;
						this.labelTip.Text += " " + selectedHint.Value;

						if (this.hintUrl.IsNullOrEmptyOrWhitespace())
						{
							// With no link, the tip label also takes row 4, where the link label
							// would otherwise sit.
							this.tableLayoutSplash.SetRowSpan(this.labelTip, 2);
						}
						else
						{
							this.linkLabel_LearnMore.Visible = true;
						}
					}
				}
				else
				{
					this.linkLabel_LearnMore.Visible = false;
					this.labelTip.Visible = true;
					// Without tips, the tip label shows the version instead, for example "5.2
					// (abc1234)".
					this.labelTip.Text = this.GetFriendlyVersionNumber();
				}
			}
		}

		protected readonly Color GrayColor = Color.FromArgb(139, 139, 139);
		private readonly string hintUrl;
		private Image splashScreenImg;
		private readonly IColorTheme theme;
		private bool loaded = false;
		private int borderSize;

		private IContainer components;
		protected ControlWaiting controlWaiting;
		protected AutomationViewPanel panelContent;
		protected TableLayoutPanelEx tableLayoutSplash;
		private LabelEx labelStarting;
		private LinkLabelEx linkLabel_LearnMore;
		private LabelEx labelTip;

		/// <summary>
		/// For example, splash size 400x300 at scale 1.5 with border 1 gives a 602x452 form, and a
		/// content rectangle ending at y=200 scales to 300, giving a bottom padding of 150.
		/// </summary>
		protected void InitUI(Size splashSize, Rectangle contentRect)
		{
			if (this.splashScreenImg == null)
			{
				this.splashScreenImg = MailClient.BrandingUtils.SplashScreen;
			}

			// The border size is read first because both the form size here and the image area in
			// OnPaintBackground add it on each side.
			this.borderSize = this.getCurrentBorderSize();

			if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
			{
				// Hide Windows 7 version label due to the artefact at the image bottom border
				this.labelTip.Text = string.Empty;
			}

			var scale = ScaleUtils.GetScaleFactor(this);
			var scaledSplashSize = ScaleUtils.Scale(scale, splashSize);
			var scaledRect = new Rectangle(ScaleUtils.Scale(scale, contentRect.Location), ScaleUtils.Scale(scale, contentRect.Size));

			// scale the form size and add resizable form's borders to it
			this.Size = scaledSplashSize + new Size(2 * this.borderSize, 2 * this.borderSize);

			// change padding so splash image always fits the form's size
			int paddingBottom = scaledSplashSize.Height - scaledRect.Bottom;
			this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right, paddingBottom);

			// needs to be the same as a content rectangle in the image
			this.panelContent.Height = scaledRect.Height;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only user closing is cancelled, so closes with any other reason still go ahead.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// Do not allow close by the user
				e.Cancel = true;
			}

			base.OnFormClosing(e);
		}


		public virtual void CleanSplashScreen()
		{
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			if (this.splashScreenImg != null)
			{
				var img = this.splashScreenImg;
				e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				Rectangle destRect = new Rectangle(new Point(0, 0), img.Size);
				// The image is drawn within the form minus the border on every side, with its
				// own-size rectangle passed through ResizeToFit and Center against that area.
				Rectangle scaledRect = new Rectangle(this.borderSize, this.borderSize, this.Width - (2 * this.borderSize), this.Height - (2 * this.borderSize));
				e.Graphics.DrawImage(img, destRect.ResizeToFit(scaledRect).Center(scaledRect), destRect, GraphicsUnit.Pixel);
			}
		}

		private void TableLayoutSplash_Paint(object sender, PaintEventArgs e)
		{
			var branding = MailClient.Branding.ZaltaVex_Desktop_Client.Branding.IW_logo;
			var brandingSize = ScaleUtils.Scale(this, branding.Size);
			var brandingX = (this.Width - brandingSize.Width) / 2;
			// For example, a panel 300 high, tip bottom at 200 and a 40-high logo give y = 200 +
			// (300 - 200 - 40) / 2 = 230.
			var brandingY = this.labelTip.Bottom + ((this.tableLayoutSplash.Height - this.labelTip.Bottom - brandingSize.Height) / 2); // Up high below the tip label and above the bottom screen border
			var brandingRectangle = new Rectangle(brandingX, brandingY, brandingSize.Width, brandingSize.Height);
			e.Graphics.DrawImage(branding, brandingRectangle);
		}

		private string GetFriendlyVersionNumber()
		{
			string rawVersion = MailClient.BrandingUtils.ShortVersion;
			// A trailing ".0" is dropped, so "5.2.0" becomes "5.2".
			if (rawVersion.EndsWith(".0"))
			{
				rawVersion = rawVersion.Substring(0, rawVersion.Length - 2);
			}

			string buildHash = MailClient.BrandingUtils.SourceVersion;
			// The first seven characters of the source version are shown in brackets after the
			// version.
			string hashShort = buildHash.Substring(0, 7) ?? "Unknown";

			return $"{rawVersion} ({hashShort})";
		}

		protected override void OnDrawCaption(DrawCaptionEventArgs args)
		{
			args.Handled = true;
			base.OnDrawCaption(args);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.loaded = true;
		}

		protected override void setTheme(IColorTheme theme)
		{
			base.setTheme(theme);
			// The base theme is applied first and then the form's back and fore colours are
			// overwritten with the splash branding colours.
			this.BackColor = MailClient.BrandingUtils.SplashScreenBackground;
			this.ForeColor = MailClient.BrandingUtils.SplashScreenForeground;
		}

		protected override void setThemeForControl(Control control, IColorTheme theme)
		{
			if (!this.IgnoreTheme)
			{
				ThemeSetter.SetThemeForControl(control, theme);
			}
		}

		private void LinkLabel_LearnMore_LinkClicked(object s, LinkLabelLinkClickedEventArgs e)
		{
			// Uses the link chosen at construction, which is set only when the tip resources
			// supply one.
			MailClient.UI.UIUtils.OpenUrl(MailClient.UI.UIUtils.AddStandardUrlQuery(this.hintUrl));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(FormSplashScreen));
			this.controlWaiting = new ControlWaiting();
			this.panelContent = new AutomationViewPanel();
			this.tableLayoutSplash = new TableLayoutPanelEx();
			this.labelStarting = new LabelEx();
			this.labelTip = new LabelEx();
			this.linkLabel_LearnMore = new LinkLabelEx();
			this.panelContent.SuspendLayout();
			this.tableLayoutSplash.SuspendLayout();
			((ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			// 
			// controlWaiting
			// 
			resources.ApplyResources(this.controlWaiting, "controlWaiting");
			this.controlWaiting.Name = "controlWaiting";
			this.controlWaiting.ShowInAutomationContentView = false;
			this.controlWaiting.TabStop = false;
			this.controlWaiting.BackColor = Color.Transparent;
			// 
			// panelContent
			// 
			this.panelContent.Controls.Add(this.tableLayoutSplash);
			resources.ApplyResources(this.panelContent, "panelContent");
			this.panelContent.Name = "panelContent";
			this.panelContent.ShowInAutomationContentView = false;
			this.panelContent.ShowInAutomationControlView = false;
			// 
			// tableLayoutSplash
			// 
			resources.ApplyResources(this.tableLayoutSplash, "tableLayoutSplash");
			this.tableLayoutSplash.Controls.Add(this.controlWaiting, 0, 0);
			this.tableLayoutSplash.Controls.Add(this.labelStarting, 0, 1);
			this.tableLayoutSplash.Controls.Add(this.labelTip, 0, 3);
			this.tableLayoutSplash.Controls.Add(this.linkLabel_LearnMore, 0, 4);
			this.tableLayoutSplash.Name = "tableLayoutSplash";
			this.tableLayoutSplash.Paint += new PaintEventHandler(this.TableLayoutSplash_Paint);
			// 
			// labelStarting
			// 
			resources.ApplyResources(this.labelStarting, "labelStarting");
			this.labelStarting.Name = "labelStarting";
			// 
			// labelTip
			// 
			resources.ApplyResources(this.labelTip, "labelTip");
			this.labelTip.Name = "labelTip";
			this.labelTip.UseMnemonic = false;
			// 
			// linkLabel_LearnMore
			// 
			resources.ApplyResources(this.linkLabel_LearnMore, "linkLabel_LearnMore");
			this.linkLabel_LearnMore.LinkBehavior = LinkBehavior.HoverUnderline;
			this.linkLabel_LearnMore.Name = "linkLabel_LearnMore";
			this.linkLabel_LearnMore.TabStop = true;
			this.linkLabel_LearnMore.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabel_LearnMore_LinkClicked);
			// 
			// FormSplashScreen
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.panelContent);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSplashScreen";
			this.ShowIcon = false;
			this.panelContent.ResumeLayout(false);
			this.panelContent.PerformLayout();
			this.tableLayoutSplash.ResumeLayout(false);
			this.tableLayoutSplash.PerformLayout();
			((ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
		}
	}
}
