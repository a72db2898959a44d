/*
 * Describes the content of a single notification as plain data: caption, text, header, image,
 * buttons, display interval and item ids, which presenters read when building the platform
 * notification. Two factories prefill the application icon, and one of them also adds a Yes/No
 * button pair whose Action values come back to handlers when a button is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Resources;
using MailClient.Common.UI;

namespace MailClient.UI.Notifications
{
	public class NotificationVisual
	{
		/// <summary>
		/// Action strings attached to the Yes and No buttons built by WithYesNo; a presenter hands
		/// the pressed button's Action back to the handler, so handlers compare against these
		/// constants.
		/// </summary>
		public const string ACTION_YES = "yes";
		public const string ACTION_NO = "no";

		public NotificationScenario Scenario { get; set; }
		public NotificationHeader Header { get; set; }
		public string Text { get; set; }
		public string AdditionalText { get; set; }
		public string Caption { get; set; }
		public string AttributionText { get; set; }
		public bool ShowTextBox { get; set; }
		public string TextBoxDefaultText { get; set; }
		public Image Image { get; set; }
		public string ImageKey { get; set; }
		public List<NotificationButton> Buttons { get; } = new List<NotificationButton>();
		/// <summary>
		/// Defaults to TimeSpan.MaxValue; the Mac presenter schedules a removal timer for any value
		/// other than TimeSpan.MinValue.
		/// </summary>
		public TimeSpan ShowInterval { get; set; } = TimeSpan.MaxValue;
		public string ItemId { get; set; }
		public string AdditionalItemId { get; set; }

		/// <summary>
		/// True unless the licensing manager's source is a RalroVanLicenseSource.
		/// </summary>
		public bool CircleCrop { get; set; } = (Program.LicensingManager.Source as Licensing.RalroVanLicenseSource == null); 
		
		public static NotificationVisual WithYesNo(string caption, string text)
		{
			var visual = WithAppLogo();

			// Both button icons share one 16x16 size passed through ScaleUtils.Scale, so they
			// follow display scaling.
			var scaledSize = ScaleUtils.Scale(null, new Size(16, 16));

			visual.Buttons.Add(new NotificationButton
			{
				Text = MailClient.Resources.UI.Notifications.Yes,
				Action = ACTION_YES,
				Image = ImageResources.Tick.GetSuitableImageForSize(scaledSize, true),
				ImageKey = "yes_icon",
			});

			visual.Buttons.Add(new NotificationButton
			{
				Text = MailClient.Resources.UI.Notifications.No,
				Action = ACTION_NO,
				Image = ImageResources.Cross.GetSuitableImageForSize(scaledSize, true),
				ImageKey = "no_icon",
			});

			visual.Caption = caption;
			visual.Text = text;

			return visual;
		}

		public static NotificationVisual WithAppLogo()
		{
			var visual = new NotificationVisual();
			// The icon is requested at 256x256 and disposed after ToBitmap, which produces a
			// separate bitmap that the visual keeps.
			using (var icon = new Icon(BrandingUtils.ApplicationIcon, 256, 256))
			{
				visual.Image = icon.ToBitmap();
				visual.ImageKey = "app_icon";
			}
			return visual;
		}

		public override string ToString()
		{
			// Example: caption "Hi", text "Body" and the two WithYesNo buttons give "Caption:Hi,
			// Text=Body, Buttons:" followed by the localized yes and no texts joined by a comma.
			return $"Caption:{Caption}, Text={Text}, Buttons:{string.Join(",", Buttons.Select(x => x.Text))}";
		}
	}

	public class NotificationButton
	{
		public string Text { get; set; }
		public Image Image { get; set; }
		public string ImageKey { get; set; }
		public string Action { get; set; }
		public bool IsReplyButton { get; set; }
		public bool TextBoxRelated { get; set; }
	}

	public class NotificationHeader
	{
		public string Text { get; set; }
		public string Id { get; set; }
	}
}
