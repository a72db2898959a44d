/*
 * Shows notifications through the macOS user notification center and turns clicks back into
 * handler actions. ShowNotification asks the handler for visuals, builds one NSUserNotification
 * per visual, tags it with a fresh GUID and records the tag-to-notification pair in
 * notificationTags. The userInfo carries the handler type name, tag, content type, item id and an
 * optional sound path. When the user activates a notification, the delegate callback finds the
 * handler by that name, looks up the notification by tag, picks the action from the activation
 * type and runs PerformAction on the main thread. Notifications are removed through the tag map or
 * a per-visual timer, and delivery sounds are throttled.
 */
using Foundation;
using AppKit;
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using MailClient.Common.UI;
using System.Linq;
using MailClient.Accounts;
using System.IO;

namespace MailClient.UI.Notifications
{
	/// <summary>
	/// Handles delivery of notifications exclusively through the system notification center.
	/// </summary>
	internal class SystemNotificationPresenter : NSUserNotificationCenterDelegate, INotificationPresenter
	{
		public const string OtherActionKey = "OtherAction";
		public const string PrimaryActionKey = "PrimaryAction";
		public const string ReplyActionKey = "ReplyAction";
		public const string ItemIdKey = "ItemId";
		public const string ContentTypeKey = "ContentType";
		public const string SoundPathKey = "SoundName";
		public const string TagKey = "Tag";
		public const string HandlerKey = "Handler";
		
		private Notifier notifier;
		private NSUserNotificationCenter unc;
		/// <summary>
		/// Maps each GUID tag to its Notification; guarded by locker because both delegate
		/// callbacks and Notifier calls touch it.
		/// </summary>
		private Dictionary<string, Notification> notificationTags = new Dictionary<string, Notification>();
		/// <summary>
		/// Content types already cleared for forced popups; a type is cleared only on its first
		/// forced popup during this presenter's lifetime.
		/// </summary>
		private HashSet<string> cleared = new HashSet<string>();
		private object locker = new object();
		private DateTime lastSoundTime = DateTime.MinValue;
		
		/// <summary>
		/// Minimum number of seconds between two delivery sounds.
		/// </summary>
		internal double minSoundInterval = 4;
					
		public SystemNotificationPresenter(Notifier notifier)
		{
			this.notifier = notifier;
			unc = NSUserNotificationCenter.DefaultUserNotificationCenter;
			// Registers this object as the delegate, so delivery and activation callbacks reach
			// the overrides below.
			unc.Delegate = this;
		}

		public void ProcessArgs(String args)
		{
		}

		public bool ShowNotification(INotificationHandler notHandler, Notification n, string soundPath = null)
		{			
			var visuals = notHandler.GetVisual(n);

			foreach (var visual in visuals)
			{
				var un = new NSUserNotification();
				var notificationCaption = visual.Caption ?? string.Empty;
				var notificationHeaderText = visual.Header != null ? visual.Header.Text : null;
				var notificationText = visual.Text ?? string.Empty;
				un.Title = notificationCaption;
				un.InformativeText = notificationText;

				if (!string.IsNullOrEmpty(notificationHeaderText) && !notificationCaption.Equals(notificationHeaderText, StringComparison.CurrentCulture))
				{
					un.Subtitle = notificationHeaderText;
				}

				var userInfo = new NSMutableDictionary();

				// Button mapping: a reply button becomes the inline reply field; of the remaining
				// buttons, the first becomes the other button, the second the action button, and
				// any further ones additional actions. Example: WithYesNo gives Yes as the other
				// button and No as the action button.
				if (visual.Buttons.Count > 0)
				{
					un.ShowsButtons(true);

					var replyButton = visual.Buttons.FirstOrDefault(b => b.IsReplyButton);
					if (replyButton != null)
					{
						un.HasReplyButton = true;
						un.ResponsePlaceholder = visual.TextBoxDefaultText;
						userInfo[ReplyActionKey] = new NSString(replyButton.Action);
					}

					var buttons = visual.Buttons.Where(b => b != replyButton).ToArray();
					if (buttons.Any())
					{
						un.OtherButtonTitle = buttons[0].Text ?? String.Empty;
						userInfo[OtherActionKey] = new NSString(buttons[0].Action);
					}

					if (buttons.Length > 1)
					{
						un.HasActionButton = true;
						un.ActionButtonTitle = buttons[1].Text ?? String.Empty;
						userInfo[PrimaryActionKey] = new NSString(buttons[1].Action);
					}

					if (buttons.Length > 2)
					{
						var additionalActions = new NSUserNotificationAction[buttons.Length - 2];
						for (var i = 0; i < additionalActions.Length; i++)
						{
							additionalActions[i] = NSUserNotificationAction.GetAction(buttons[i + 2].Action, buttons[i + 2].Text);
						}
						un.AdditionalActions = additionalActions;
						un.AlwaysShowAlternateActionMenu(true);
					}
				}

				// A fresh GUID per visual lets DidActivateNotification and RemoveNotification find
				// the Notification again.
				var tag = Guid.NewGuid().ToString();
				un.Identifier = tag;

				lock (locker)
					notificationTags[tag] = n;
				
				userInfo[ContentTypeKey] = new NSString(n.ContentType.FullName);
				userInfo[TagKey] = new NSString(tag);

				if (!String.IsNullOrEmpty(visual.ItemId))
				{
					userInfo[ItemIdKey] = new NSString(visual.ItemId);
				}

				userInfo[HandlerKey] = new NSString(notHandler.GetType().Name);

				if (soundPath != null)
				{
					userInfo[SoundPathKey] = new NSString(soundPath);
				}

				un.UserInfo = userInfo;

				// The timer removes the delivered notification once ShowInterval elapses; it is
				// stored in n.Tag so that the removal can invalidate it.
				if (visual.ShowInterval != TimeSpan.MinValue)
				{
					n.Tag = NSTimer.CreateScheduledTimer(visual.ShowInterval, delegate (NSTimer obj)
					{
						RemoveNotificationFromTimer(n, un);
					});
				}

				if (notHandler.IsForcedPopup)
				{
					// when we want to show notification in the center, we must first
					// remove any existing notifications with the same ContentType
					// i.e. all IMs, etc.
					if (!cleared.Contains(n.ContentType.FullName))
					{
						RemoveNotificationsWithUserInfoString(ContentTypeKey, n.ContentType.FullName);
						cleared.Add(n.ContentType.FullName);
					}

					// then also remove with same item id
					RemoveNotificationsWithUserInfoString(ItemIdKey, un.ItemId());
					unc.DeliverNotification(un);
				}
				else
				{
					// Non-forced notifications are scheduled rather than delivered, and existing
					// ones with the same content type or item id are left in place.
					unc.ScheduleNotification(un);
				}
			}

			return true;
		}

		/// <summary>
		/// Matches are collected first and removed after the loop, so the delivered array is not
		/// changed while it is being enumerated; a failing entry is reported to the console and
		/// skipped. A null value or an empty delivered list means there is nothing to do.
		/// </summary>
		private void RemoveNotificationsWithUserInfoString(string key, string value)
		{
			var delivered = unc.DeliveredNotifications;
			if ((delivered == null) || (delivered.Length == 0) || (value == null))
			{
				return;
			}

			var toRemove = new List<NSUserNotification>();
			try
			{
				foreach (var un in delivered)
				{
					try
					{
						if (un == null)
							continue;
						
						if (un.UserInfoString(key) == value)
						{
							toRemove.Add(un);
						}
					}
					catch (Exception e)
					{
						e.Data["Where"] = "Inner";
						Program.ErrorReporterFactory.Create().ReportException(
							e,
							MailClient.ErrorReporter.ReporterMode.ConsoleOnly);
					}
				}
			}
			catch (Exception e)
			{
				e.Data["Where"] = "Outer";
				Program.ErrorReporterFactory.Create().ReportException(
							e,
							MailClient.ErrorReporter.ReporterMode.ConsoleOnly);
			}

			foreach (var un in toRemove)
			{
				unc.RemoveDeliveredNotification(un);
			}
		}

		public void RemoveNotification(INotificationHandler notHandler, Notification n)
		{
			RemoveNotification(n);
		}
		/// <summary>
		/// Finds the tag by reverse lookup; when n was never shown, the default pair gives a null
		/// key and nothing happens. Only the first delivered notification with that tag is removed
		/// before the map entry is dropped.
		/// </summary>
		public void RemoveNotification(Notification n)
		{			
			lock (locker)
			{
				var item = notificationTags.FirstOrDefault(k => k.Value == n);
				var key = item.Key;
				if (key == null)
				{
					return;
				}

				if (unc.DeliveredNotifications == null)
					return;
				
				foreach (var un in unc.DeliveredNotifications)
				{
					if (un.Tag() == key)
					{
						unc.RemoveDeliveredNotification(un);
						break;
					}
				}

				notificationTags.Remove(key);
			}
		}

		private void RemoveNotificationFromTimer(Notification n, NSUserNotification un)
		{
			unc.RemoveDeliveredNotification(un);

			var tmr = n.Tag as NSTimer;
			if (tmr != null)
			{
				tmr.Invalidate();
			}
		}

		/// <summary>
		/// Iterates a ToList snapshot because RemoveNotification deletes from notificationTags;
		/// only notifications whose Item is a ReminderItem wrapping the given item are removed.
		/// </summary>
		public void RemoveNotificationForItem(object item)
		{
			foreach (var notification in notificationTags.ToList())
			{
				var reminder = notification.Value.Item as ReminderItem;
				
				if (reminder == null)
					continue;
				
				if (reminder.Item.Equals(item))
				{
					RemoveNotification(notification.Value);
				}
			}
		}

		public void Uninitialize()
		{ }

		/// <summary>
		/// Returning true asks the notification center to present banners even in cases where it
		/// would otherwise hold them back, such as while the app is frontmost.
		/// </summary>
		public override bool ShouldPresentNotification(NSUserNotificationCenter center, NSUserNotification notification)
		{
			// always show
			return true;
		}

		public override void DidDeliverNotification(NSUserNotificationCenter center, NSUserNotification n)
		{
			try
			{
				string soundPath;

				if (n.ShouldPlaySound(out soundPath) && EnsureSufficientIntervalBetweenSounds())
				{
					var nsSound = new NSSound(new NSUrl(soundPath, false), false);
					nsSound.Play();
				}
			}
			catch (Exception)
			{
				// sound is not important enough to break sth like updating inbox items
				// just ignore errors
			}
		}

		/// <summary>
		/// Throttles delivery sounds: with minSoundInterval at 4, sounds at 0 s and 4 s play but
		/// one at 3 s is skipped. lastSoundTime starts at MinValue, so the first sound always
		/// passes.
		/// </summary>
		private bool EnsureSufficientIntervalBetweenSounds()
		{
			var now = DateTime.UtcNow;
			if (now >= lastSoundTime.AddSeconds(minSoundInterval))
			{
				lastSoundTime = now;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Activation needs a handler found by name and either a known tag or an item id; without a
		/// tag entry, the item-id overload of PerformAction is used.
		/// </summary>
		public override void DidActivateNotification(NSUserNotificationCenter center, NSUserNotification un)
		{
			try
			{
				var handler = FindHandler(un);
				if (handler != null)
				{					
					var tag = un.Tag();
					var itemId = un.ItemId();

					Notification n = null;

					lock (locker)
					{
						if (tag != null)
							notificationTags.TryGetValue(tag, out n);
					}

					if ((n != null) || (!string.IsNullOrEmpty(itemId)))
					{
						string action = string.Empty;
						string replyResponse = null;

						// Action-button, reply and additional-action activations each choose an
						// action; any other activation type, such as clicking the notification
						// body, leaves the action empty.
						switch (un.ActivationType)
						{
							case NSUserNotificationActivationType.ActionButtonClicked:
								action = un.UserInfo?[PrimaryActionKey]?.ToString();
								break;

							case NSUserNotificationActivationType.Replied:
								action = un.UserInfo?[ReplyActionKey]?.ToString();
								replyResponse = un.Response?.Value;
								break;

							case NSUserNotificationActivationType.AdditionalActionClicked:
								action = un.AdditionalActivationAction?.Identifier?.ToString();
								break;
						}

                        if (action == null)
                            action = string.Empty;

                        // The handler runs on the main thread, while the tag entry is removed
                        // right away, so a second activation of the same notification finds no
                        // Notification.
                        NSApplication.SharedApplication.BeginInvokeOnMainThread(delegate
						{
							if (n != null)
							{
								handler.PerformAction(
									n,
									action,
									itemId,
									replyResponse);
							}
							else
							{
								if (itemId != null)
								{
									handler.PerformAction(
										itemId,
										action,
										replyResponse);
								}
							}
						});
						if (tag != null)
						{
							lock (locker)
								notificationTags.Remove(tag);
						}
						
					}
				}
			}
			catch (Exception)
			{
				// only because of parsing uris - just discard
			}

			// The delivered notification is removed after every activation, including when no
			// handler matches or an exception was swallowed.
			unc.RemoveDeliveredNotification(un);
		}

		[Export("userNotificationCenter:didDismissAlert:")]
		public virtual void DidDismissAlert(NSUserNotificationCenter center, NSUserNotification un){}
		
		/// <summary>
		/// Matches on the short type name that ShowNotification stored, returning the first
		/// registered handler with that name.
		/// </summary>
		private INotificationHandler FindHandler(NSUserNotification un)
		{
			var className = un.UserInfo?[HandlerKey].ToString();
			if (className != null)
			{
				foreach (var handler in notifier.NotificationHandlers)
				{
					if (handler.GetType().Name == className)
						return handler;
				}
			}
			return null;
		}

	}
}
