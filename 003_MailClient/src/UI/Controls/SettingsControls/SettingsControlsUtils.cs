using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Mail;
using MailClient.Storage;
using MailClient.UI.Forms;

using textBox = MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox;

#if MAC
using AppKit;
using Foundation;
using System.Drawing.Mac;

using CoreGraphics;
using ObjCRuntime;
using System.ComponentModel;
#endif

namespace MailClient.UI.Controls.SettingsControls
{
	public static class SettingsControlsUtils
	{
		public const FontDialogOptions DefaultFontDialogOptions = FontDialogOptions.ShowSystemFontButton;

		public static bool ShowFontDialog(textBox fontTextBox, FontDialogOptions options = DefaultFontDialogOptions)
		{
			using (FontDialog fd = new FontDialog())
			{
				fd.ShowEffects = false;
				fd.AllowSystemFontButton = options.HasFlag(FontDialogOptions.ShowSystemFontButton);

				if(fontTextBox.Tag != null)
				{
					fd.Font = fontTextBox.Tag as Font;
				}

				try
				{
					if (fd.ShowDialog() == DialogResult.OK)
					{
						var font = fd.Font;
						if (font != null)
						{
							fontTextBox.Tag = font;
							fontTextBox.Text = UIUtils.PresentationFontString(font);

							return true;
						}
					}
				}
				catch (ArgumentException) // https://stackoverflow.com/questions/13852763/error-when-selecting-a-bitmap-font-size-in-fontdialog
				{
					MailClient.Common.UI.MessageBox.Show(
						null,
						MailClient.Resources.UI.Forms.FontNotTrueType,
						MailClient.Resources.UI.Forms.FontNotTrueTypeCaption,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
					);
				}

				return false;
			}
		}
		#if MAC
		public class ColorPanelController : NSResponder
		{
			private NSColor color;
			private NSColor result;

			private NSColorPanel panel;
			private ModalColorPanelAccessoryView accessoryView;


			public ColorPanelController(NSColor color)
			{
				this.color = color;
			}

			public override bool AcceptsFirstResponder()
			{
				return true;
			}

			public NSColor RunModal()
			{
				panel = NSColorPanel.SharedColorPanel;

				var existingColor = this.panel.Color;
				var existingColorSpace = this.panel.ColorSpace;
				var existingDelegate = this.panel.Delegate;
				var existingAccessoryView = this.panel.AccessoryView;

				accessoryView = new ModalColorPanelAccessoryView(panel, this);
				panel.AccessoryView = accessoryView;

				panel.WillClose += PanelWillClose;
				panel.DidResize += PanelDidResize;

				panel.Color = color;
				NSApplication.SharedApplication.KeyWindow.MakeFirstResponder(this);
				NSApplication.SharedApplication.RunModalForWindow(panel);

				panel.DidResize -= PanelDidResize;
				panel.WillClose -= PanelWillClose;

				panel.Delegate = existingDelegate;
				panel.ColorSpace = existingColorSpace;
				panel.Color = existingColor;

				return result;
			}

			void PanelDidResize(object sender, EventArgs e)
			{
				var size = new CGSize(panel.Frame.Size.Width, accessoryView.Frame.Height);
				accessoryView.SetFrameSize(size);
			}

			internal void PanelWillClose(object sender, EventArgs e)
			{
				NSApplication.SharedApplication.StopModal();
			}

			[Export("changeColor:")]
			public void ChangeColor(NSObject sender)
			{
				color = panel.Color;
			}

			[Export("choose:")]
			public void Choose(NSObject sender)
			{
				result = panel.Color;
				panel.Close();
			}

			[Export("cancel:")]
			public void Cancel(NSObject sender)
			{
				panel.Close();
			}
		}
		public class ModalColorPanelAccessoryView : NSView
		{
			private NSBox line;
			private NSButton cancelButton;
			private NSButton chooseButton;
			private ComponentResourceManager resources;

			public ModalColorPanelAccessoryView(NSColorPanel panel, NSObject target)
			{
				resources = new ComponentResourceManager(typeof(SettingsControlsUtils));
				var w = panel.Frame.Size.Width;

				line = new NSBox();
				line.Title = string.Empty;
				line.BoxType = NSBoxType.Separator;
				line.BorderColor = NSColor.DarkGray;
				this.AddSubview(line);

				cancelButton = new NSButton();
				cancelButton.Title = resources.GetString("CancelButtonTitle") ?? "Cancel";
				cancelButton.Action = new Selector("cancel:");
				cancelButton.SetButtonType(NSButtonType.MomentaryPushIn);
				cancelButton.BezelStyle = NSBezelStyle.Rounded;
				cancelButton.Target = target;
				AddSubview(cancelButton);

				chooseButton = new NSButton();
				chooseButton.Title = resources.GetString("ChooseButtonTitle") ?? "Choose";
				chooseButton.Action = new Selector("choose:");
				chooseButton.SetButtonType(NSButtonType.MomentaryPushIn);
				chooseButton.BezelStyle = NSBezelStyle.Rounded;
				chooseButton.Target = target;
				AddSubview(chooseButton);

				var pad = new CGSize(10, 10);
				chooseButton.SizeToFit();
				var h = chooseButton.Frame.Height + pad.Height + pad.Height;

				this.SetFrameSize(new CGSize(panel.Frame.Size.Width, h));
			}

			public override void Layout()
			{
				base.Layout();

				var w = Bounds.Size.Width;
				var pad = new CGSize(10, 10);

				var origin = new CGPoint(w - pad.Width, 0);
				cancelButton.SizeToFit();
				origin = origin.Move(-cancelButton.Frame.Size.Width, pad.Height);
				cancelButton.SetFrameOrigin(origin);

				chooseButton.SizeToFit();
				origin = origin.Move(-chooseButton.Frame.Size.Width, 0);
				chooseButton.SetFrameOrigin(origin);

				this.line.Frame = new CGRect(0, Bounds.Size.Height - 1, w, 1);
			}
		}
		#endif
	}
}
