/*
 * Routes incoming notifications to the handler that claims them and then to a presenter, the tray
 * icon and the taskbar overlay. Producers call AddNotification from any thread; items go into a
 * concurrent queue, and a background thread started by ShowNotifications dequeues them and
 * marshals each onto the UI thread for processNotification. Handlers must be registered first,
 * through InitNotificationHandlers or AddNotificationHandler; a notification no handler accepts is
 * dropped. Per-handler tray and popup lists, guarded by instanceLock, track what is on screen, and
 * a handler's NotificationHandled event prunes them and refreshes the icons.
 */
using System;
using System.IO;
using MailClient.Common.UI;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using System.Collections;
using MailClient.Licensing;

namespace MailClient.UI.Notifications
{
	public class Notifier
	{
		private static bool initialized = false;
		private static Notifier instance = null;

		private readonly List<INotificationHandler> notificationHandlers = new List<INotificationHandler>();
		private readonly Dictionary<INotificationHandler, List<Notification>> trayNotifications = new Dictionary<INotificationHandler, List<Notification>>();
		private readonly Dictionary<INotificationHandler, List<Notification>> popupNotifications = new Dictionary<INotificationHandler, List<Notification>>();
		private readonly ConcurrentQueue<Notification> notificationQueue = new ConcurrentQueue<Notification>();

		public event NotificationEventHandler NotificationHandled;
		protected void OnNotificationHandled(NotificationEventArgs e)
		{
			if (NotificationHandled != null)
			{
				NotificationHandled(this, e);
			}
		}

		public IEnumerable<INotificationHandler> NotificationHandlers => notificationHandlers;

		public bool UseSystemNotificationCenter => true;

		private readonly object instanceLock = new object();
		private readonly EventWaitHandle queueWaitHandle = new AutoResetEvent(false);

		private Thread queueCheckingThread;
		private volatile bool killThread;
		private bool taskbarOverlayIconShown;

		private INotificationPresenter presenter;

		private Notifier() 
		{ 
		}

		/// <summary>
		/// Creates the singleton on first access under a lock on the type; after Uninitialize
		/// clears it, the next access creates a fresh Notifier with no handlers or presenter.
		/// </summary>
		public static Notifier Instance
		{
			get
			{ 
				lock (typeof(Notifier))
				{
					if (!initialized)
					{
						instance = new Notifier();
						initialized = true;
					}
					return instance;
				}
			}
		}

		public static void Initialize()
        {
			lock (typeof(Notifier))
			{
				if (!initialized)
				{
					instance = new Notifier();
					initialized = true;
				}
			}
		}

		/// <summary>
		/// Tears down the presenter and every handler, then sets killThread and signals the wait
		/// handle so the queue thread wakes and leaves its loop; without the Set it would stay
		/// blocked in WaitOne.
		/// </summary>
		public static void Uninitialize()
		{
			lock (typeof(Notifier)) 
			{
				if (!initialized)
					return;
					
				if (instance != null)
				{
					var notifier = instance;
					
					if (notifier.presenter != null)
					{
						notifier.presenter.Uninitialize();
					}

					foreach (INotificationHandler handler in notifier.notificationHandlers)
					{
						handler.Uninitialize();
					}

					notifier.killThread = true;
					notifier.queueWaitHandle.Set();
				}
				initialized = false;
				instance = null;
			}
		}

		public void InitNotificationHandlers(GUITrayIcon guiTrayIcon)
		{
			// ORDER MATTERS!
			// These notifiers are being checked against the notification queue in sequence.
			// The first notifier that accepts notification gets the notification.

			AddNotificationHandler(new UnsnoozedMailNotificationHandler(guiTrayIcon));
			AddNotificationHandler(new MailNotificationHandler(guiTrayIcon));
			AddNotificationHandler(new IMMessageNotificationHandler());
			AddNotificationHandler(new ChatChannelMessageNotificationHandler());
			AddNotificationHandler(new FileTransferNotificationHandler());
			AddNotificationHandler(new IMAwayStatusNotificationHandler());
			AddNotificationHandler(new IMDoNotDisturbStatusNotificationHandler());
			AddNotificationHandler(new IMFreeForChatStatusNotificationHandler());
			AddNotificationHandler(new IMNotAvailableStatusNotificationHandler());
			AddNotificationHandler(new IMOfflineStatusNotificationHandler());
			AddNotificationHandler(new IMOnlineStatusNotificationHandler());
			AddNotificationHandler(new TelemetryNotificationHandler());
			AddNotificationHandler(new TouchNotificationHandler());
			AddNotificationHandler(new UpdateNotificationHandler());
			AddNotificationHandler(new MigrationNotificationHandler());
			AddNotificationHandler(new ServerSettingsNotificationHandler());
			AddNotificationHandler(new ScheduleObjectReminderNotificationHandler());
			AddNotificationHandler(new WatchForReplyNotificationHandler());
			AddNotificationHandler(new BackupFinishedNotificationHandler());
			AddNotificationHandler(new ActivationNotificationHandler());
			AddNotificationHandler(new OAuthNotificationHandler());			
			InitPresenter();
		}

		public void ShowNotifications()
		{
			queueCheckingThread = new Thread(checkQueue);
			queueCheckingThread.IsBackground = true;
			queueCheckingThread.Start();
		}

		/// <summary>
		/// Ignores a handler whose runtime type is already registered, so the first instance of
		/// each type wins and its event is subscribed only once.
		/// </summary>
		public void AddNotificationHandler(INotificationHandler handler)
		{
			lock (instanceLock)
			{
				foreach (var storedHandler in notificationHandlers)
				{
					if (storedHandler.GetType() == handler.GetType())
						return;
				}

				handler.NotificationHandled += new NotificationEventHandler(handler_NotificationHandled);
				notificationHandlers.Add(handler);
			}
		}

		/// <summary>
		/// Set after Enqueue wakes the queue thread; the auto-reset event stays signaled until it
		/// is consumed, so a Set that arrives while the thread is busy is not lost.
		/// </summary>
		public void AddNotification(Notification notification)
		{
			notificationQueue.Enqueue(notification);
			queueWaitHandle.Set();
		}

		public void AddNotification(object notification)
		{
			AddNotification(new Notification(notification, null));
		}

		public void AddNotification(object item, IAccount account)
		{
			AddNotification(item, account, null);
		}

		/// <summary>
		/// A sound file that Path.Exists does not find is replaced by null, so processNotification
		/// falls back to the account setting's sound path.
		/// </summary>
		public void AddNotification(object item, IAccount account, string soundFilename)
		{
			if (!Path.Exists(soundFilename))
			{
				soundFilename = null;
			}

			AddNotification(new Notification(item, account, soundFilename));
		}

		/// <summary>
		/// Same sound-file check as the single form; the items are wrapped in one
		/// GroupedNotification so handlers and presenters treat them as a single entry.
		/// </summary>
		public void AddGroupedNotification(IEnumerable notifications, IAccount account, string soundFilename)
		{	
			if (!Path.Exists(soundFilename))
			{
				soundFilename = null;
			}

			AddNotification(new GroupedNotification(notifications, account, soundFilename));
		}

		/// <summary>
		/// Retrieves a list of notifications which are supposed to be shown in tray.
		/// This way when btNotifier icon blicks, new tray icon is created with
		/// proper notifications and blicking can set on again.
		/// </summary>
		/// <param name="handler">Notification handler.</param>
		/// <returns>List of notifications needed for tray icon menu.</returns>
		public IList<Notification> GetTrayNotifications(INotificationHandler handler)
		{
			// Returns a copy taken under the lock so callers can enumerate it while the queue
			// thread or the handled event change the stored list.
			lock (instanceLock)
			{
				List<Notification> results;
				trayNotifications.TryGetValue(handler, out results);

				if (results == null)
					return new List<Notification>();

				return new List<Notification>(results);
			}
		}

		public IList<Notification> GetPopupNotifications(INotificationHandler handler)
		{
			// Same copy-on-read rule as GetTrayNotifications; a handler with no entry yields an
			// empty list.
			lock (instanceLock)
			{
				List<Notification> results;
				popupNotifications.TryGetValue(handler, out results);
				if (results == null)
				{
					return new List<Notification>();
				}

				return new List<Notification>(results);
			}
		}

		public void HideNotificationWindows()
		{
			if (presenter is FormNotificationPresenter)
			{
				((FormNotificationPresenter)presenter).HideNotificationWindows();
			}
		}

		/// <summary>
		/// Uninitializes the current presenter and creates a new one.
		/// </summary>
		public void InitPresenter()
		{
			// The old presenter is uninitialized before the field is cleared, so GetPresenter
			// builds a replacement instead of returning the old one.
			if (presenter != null)
			{
				presenter.Uninitialize();
			}

			presenter = null;

			GetPresenter();
		}

		/// <summary>
		/// Drains the queue one item at a time in arrival order, blocking on the wait handle only
		/// when it is empty; each item is handed to the UI thread through SafeInvoke. SuppressFlow
		/// keeps this thread's execution context from flowing into the marshalled call.
		/// </summary>
		private void checkQueue()
		{
			while (false == killThread)
			{
				Notification notification;
				if (notificationQueue.TryDequeue(out notification))
				{
					using (ExecutionContext.SuppressFlow())
					{
						Marshalling.InvokeForm.SafeInvoke(new Action(() => processNotification(notification)));
					}
				}
				else
				{
					queueWaitHandle.WaitOne();
				}
			}
		}

		/// <summary>
		/// Creates the per-handler list on first use, so a handler key exists only after that
		/// handler has received a notification.
		/// </summary>
		private void addNotificationIntoList(Dictionary<INotificationHandler, List<Notification>> dict, INotificationHandler handler, Notification notification)
		{
			lock (instanceLock)
			{
				List<Notification> results;
				if (!dict.TryGetValue(handler, out results))
				{
					results = new List<Notification>();
					dict.Add(handler, results);
				}

				results.Add(notification);
			}
		}

		private void processNotification(Notification notification)
		{
			// Full-screen suppression applies only when the presenter is not a
			// SystemNotificationPresenter; isActive needs the app's top-level form to be the
			// active form and the lock screen to be hidden.
			bool isExternalSys = GetPresenter() is SystemNotificationPresenter;
			bool platformDeniedShowing = !isExternalSys && 
											Program.Settings.NotificationsDisableFullscreen &&
											!UserNotificationState.ShouldNotifyUser();
			
			bool isActive = Form.ActiveForm != null && Form.ActiveForm == UIUtils.FindTopLevelForm() && !CommonUIUtils.IsLockScreenVisible();
			bool isIM = notification.Account is IIMAccount;
			// IM notifications bypass both suppressions. Example: for a mail item while the main
			// window is active, with NotificationsDisableWhileActivePopup on and
			// NotificationsDisableWhileActiveSound off, the popup is disabled but the sound may
			// still play.
			bool disableSoundPlaying = !isIM && (platformDeniedShowing || isActive && Program.Settings.NotificationsDisableWhileActiveSound);
			bool disablePopupShowing = !isIM && (platformDeniedShowing || isActive && Program.Settings.NotificationsDisableWhileActivePopup);

			try
			{
				var notificationHandler = GetHandler(notification);
				if (notificationHandler != null)
				{									
					string soundPathOverride = null;

					var setting = new AccountNotificationSetting(
						new UINotificationSetting(
							notificationHandler),
							notification.Account);

					// Sound needs the account setting, the handler's consent and an existing
					// setting.SoundPath, even when notification.SoundFilename later chooses the
					// file that is played.
					bool playSound = !disableSoundPlaying && 
										setting.PlaySound && 
										notificationHandler.ShouldPlaySound(notification.Item) && 
										File.Exists(setting.SoundPath);
					
					// A handler with IsForcedPopup shows its popup despite the active-window and
					// full-screen rules, but never when the setting turns popups off.
					bool showPopup = (!disablePopupShowing ||
										notificationHandler.IsForcedPopup) &&
										setting.ShowPopup;

					if (setting.ShowTrayIcon)
					{
						addNotificationIntoList(trayNotifications, notificationHandler, notification);
					}

					if (playSound)
					{
						// With a system presenter that will show a popup, the sound path is handed
						// to the presenter instead of being played here, so it can play on
						// delivery; otherwise it plays immediately.
						if (isExternalSys && showPopup)
							soundPathOverride = notification.SoundFilename ?? setting.SoundPath;
						else
							SoundPlayer.Play(notification.SoundFilename ?? setting.SoundPath);
					}

					if (showPopup)
					{
						addNotificationIntoList(popupNotifications, notificationHandler, notification);
						GetPresenter().ShowNotification(notificationHandler, notification, soundPathOverride);
					}

					// Icons are refreshed after the popup is shown and are recomputed from every
					// handler's tray list.
					if (setting.ShowTrayIcon)
					{
						processTrayAndTaskbarIconShowing();
					}
				}
			}
			catch (Exception e)
			{
				// The stack trace is attached to Data before rethrowing, so it travels with the
				// exception to whoever reports it.
				e.Data.Add("stack", e.StackTrace);
				throw;
			}
		}

		/// <summary>
		/// Gets a prefered presenter		
		/// </summary>
		public INotificationPresenter GetPresenter()
		{
			// The presenter is created lazily and cached; InitPresenter clears the cache to force
			// a new one.
			if (presenter != null)
			{
				return presenter;
			}

			presenter = new MacNotificationPresenter(this);

			return presenter;
		}

		protected internal INotificationHandler GetHandler(Notification notification)
		{
			if (notification == null)
				return null;

			// Returns null when no handler accepts the notification, and processNotification then
			// skips it entirely.
			return notificationHandlers.FirstOrDefault(
				h => h.IsCompatibleObject(notification));
		}

		/// <summary>
		/// Lets every handler with pending tray notifications update its icons, and takes the
		/// taskbar overlay from the handler with the highest Priority, falling back to the first
		/// non-null result. Example: handlers with priorities 1 and 3 that both return taskbar info
		/// give the priority-3 overlay; equal priorities keep the earlier one.
		/// </summary>
		private void processTrayAndTaskbarIconShowing()
		{
			INotificationHandler mostPrioritized = null;
			TrayIconShowInfo trayIconShowInfo = null;
			TaskbarIconShowInfo taskbarIconShowInfo = null;

			lock (instanceLock)
			{
				foreach (var handlerListPair in trayNotifications)
				{
					var trayShowInfo = handlerListPair.Key.SetTrayIcon(handlerListPair.Value);
					var taskbarShowInfo = handlerListPair.Key.SetTaskbarIcon(handlerListPair.Value);
					if (taskbarIconShowInfo == null)
					{
						taskbarIconShowInfo = taskbarShowInfo;
					}

					if (trayIconShowInfo == null)
					{
						trayIconShowInfo = trayShowInfo;
					}

					if (mostPrioritized == null || handlerListPair.Key.Priority > mostPrioritized.Priority)
					{
						mostPrioritized = handlerListPair.Key;

						if (trayShowInfo != null && trayShowInfo.ShowIcon && trayShowInfo.Icon != null)
						{
							trayIconShowInfo = trayShowInfo;
						}

						if (taskbarShowInfo != null)
						{
							taskbarIconShowInfo = taskbarShowInfo;
						}
					}
				}
				
			}

			// The overlay is hidden only if this class showed one before, and it is shown only
			// where Win7TaskbarUtils reports support.
			if (taskbarIconShowInfo == null && taskbarOverlayIconShown)
			{
				taskbarOverlayIconShown = false;
				Win7TaskbarUtils.HideOverlayIcon();
			}
			else if (taskbarIconShowInfo != null && taskbarIconShowInfo.ShowIcon && Win7TaskbarUtils.IsSupported)
			{
				taskbarOverlayIconShown = true;
				Win7TaskbarUtils.ShowOverlayIcon(taskbarIconShowInfo.Icon, taskbarIconShowInfo.AccessibilityText);
			}
						
		}

		/// <summary>
		/// Runs when a handler reports a notification as handled: the presenter drops it, the tray
		/// and popup lists lose it, subscribers are told, and an emptied tray list is removed
		/// before the icons are recomputed.
		/// </summary>
		private void handler_NotificationHandled(object sender, NotificationEventArgs e)
		{
			if (presenter != null)
			{
				presenter.RemoveNotification(e.Handler, e.Notification);
			}

			List<Notification> popup, tray;
			lock (instanceLock)
			{
				if (trayNotifications.TryGetValue(e.Handler, out tray))
				{
					if (tray.Contains(e.Notification))
					{
						tray.Remove(e.Notification);
					}
					else
					{
						// When the handled notification is not in the list itself, its contained
						// notifications are removed one by one, which also trims them out of
						// grouped entries.
						removeHandledNotifications(tray, e.Notification.GetContainedNotifications());
					}
				}

				if (popupNotifications.TryGetValue(e.Handler, out popup))
				{
					if (popup.Contains(e.Notification))
					{
						popup.Remove(e.Notification);
					}
					else
					{
						removeHandledNotifications(popup, e.Notification.GetContainedNotifications());
					}
				}
			}

			OnNotificationHandled(e);

			if (tray != null && tray.Count == 0)
			{
				lock (instanceLock)
				{
					trayNotifications.Remove(e.Handler);
				}
         	    // The icon refresh is queued onto the UI thread with SafeBeginInvoke rather than
         	    // run inline, so it runs there after this handler returns.
         	    Marshalling.InvokeForm.SafeBeginInvoke(new Action(processTrayAndTaskbarIconShowing));
			}		
		
        }

		/// <summary>
		/// For each handled notification, removes a direct match, or removes it from grouped
		/// entries that contain it and drops a group once it is empty. The break after each list
		/// removal is required, because continuing a foreach over a list that was just modified
		/// would throw.
		/// </summary>
		private void removeHandledNotifications(List<Notification> containerList, IEnumerable<Notification> handledNotifications)
		{
			foreach (var handledNotif in handledNotifications)
			{
				foreach (var notif in containerList)
				{
					// remove notification if contained in list
					if (notif == handledNotif)
					{
						containerList.Remove(handledNotif);
						break;
					}
					// remove from grouped notification if contained within grouped notifications
					else if (notif is GroupedNotification)
					{
						var groupNotification = (GroupedNotification)notif;
						if (groupNotification.Items.Contains(handledNotif))
						{
							groupNotification.RemoveNotification(handledNotif);

							if (groupNotification.Items.Count() == 0)
							{
								containerList.Remove(groupNotification);
								break;
							}
						}
					}
				}
			}
		}
	}
}
