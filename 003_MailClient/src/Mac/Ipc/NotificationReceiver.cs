/*
 * Listens on the macOS distributed notification center for requests from a command line client and
 * a share extension, and turns each recognised notification name into a call on the
 * IMailClientApplication it was given. Initialize creates one shared instance and subscribes it
 * through Resume; Uninitialize unsubscribes it through Suspend and drops it, so a later Initialize
 * builds a fresh receiver. Each incoming notification is first checked against the database
 * location, then acknowledged with a "Receipt" notification, and only then dispatched. Receipts
 * and replies go back with the sender's receiverKey as the notification object.
 */
using Foundation;
using MailClient.Interop.MailClientApplication;
using System;
using System.Collections.Generic;

using MailClient.Logging;
using static MailClient.Program;

namespace MailClient.Mac.Ipc
{
	/// <summary>
	/// Receives notifications posted to the distributed notification center
	/// </summary>
	public class NotificationReceiver
	{
		/// <summary>
		/// Set by Initialize; while it is non-null, later Initialize calls are ignored, so the
		/// first application and dbLocation stay in use.
		/// </summary>
		static NotificationReceiver instance;

		IMailClientApplication application;
		string dbLocation;

		/// <summary>
		/// Cache for CommandUrlScheme: null means not looked up yet, and an empty string means the
		/// bundle declares no "Command URL" scheme.
		/// </summary>
		protected string commandUrlScheme;

		// distributed notification center doesn't support object filtering, we'll just use this potentially
		// long lived unique string in userInfo to only receive notifications sent by the same process
		readonly string thisProcessReceiverKey = $"{NSBundle.MainBundle.BundleIdentifier}.{NSProcessInfo.ProcessInfo.ProcessIdentifier}";
		readonly string kReceiver = NSBundle.MainBundle.BundleIdentifier;
		readonly string kShareExtension = NSBundle.MainBundle.BundleIdentifier + ".share";
		readonly string messageIdKey = "messageId";
		readonly string logPrefix = "log:";

		public static void Initialize(IMailClientApplication application, string dbLocation = null)
		{
			if (instance == null)
			{
				instance = new NotificationReceiver(application, dbLocation);
				instance.Resume();
			}
		}

		public static void Uninitialize()
		{
			if (instance != null)
			{
				instance.Suspend();
				instance = null;
			}
		}

		public NotificationReceiver(IMailClientApplication application, string dbLocation = null)
		{
			this.application = application;
			this.dbLocation = dbLocation;
		}

		/// <summary>
		/// Null while suspended, and Resume and Suspend use it as their on/off flag, so calling
		/// either twice in a row has no further effect.
		/// </summary>
		List<NSObject> observers;

		public void Resume()
		{
			if (observers == null)
			{
				observers = new List<NSObject>();
				var nc = NSDistributedNotificationCenter.DefaultCenter;

				// sent by command line client
				observers.Add(nc.AddObserver(null, OnNotification, new NSString(kReceiver)));

				// sent by share extension
				observers.Add(nc.AddObserver(null, OnNotification, new NSString(kShareExtension)));
			}
		}

		public void Suspend()
		{
			if (observers != null)
			{
				NSDistributedNotificationCenter.DefaultCenter.RemoveObservers(observers);
				observers.Clear();
				observers = null;
			}
		}

		protected void OnNotification(NSNotification n)
		{
			// app group / sandboxing divides users directories,
			// we need to check db locations match to prevent
			// old builds of update framework from responding
			if (!MatchDestination(n))
			{
				return;
			}

			// The receipt is posted before the switch, so unknown names are acknowledged too, and
			// a receipt is already sent if a handler throws.
			PostReceipt(n);

			switch (n.Name)
			{
				case "Activate":
					application.Activate();
					break;

				case "MapiSendMail":
					application.MapiSendMail(n.GetString("filename") ?? "");
					break;

				case "NewMessage":
					application.NewMessage(n.GetString("mailto") ?? "");
					break;

				case "NewEvent":
					application.NewEvent();
					break;

				case "NewTask":
					application.NewTask();
					break;

				case "NewContact":
					application.NewContact();
					break;

				case "NewNote":
					application.NewNote();
					break;

				case "NewChatMessage":
					application.NewChatMessage();
					break;

				case "NewFormMain":
					application.NewFormMain(n.GetUIElement("uiElement"));
					break;

				case "OpenFile":
					application.OpenFile(n.GetString("filename") ?? "");
					break;

				case "OpenFiles":
					// A missing list becomes an empty array, matching the empty-string fallbacks
					// used for the single-value cases.
					application.OpenFiles(n.GetStrings("filenames") ?? Array.Empty<string>());
					break;

				case "OpenMessage":
					application.OpenMessage(n.GetString("filename") ?? "");
					break;

				case "OpenUrl":
					application.OpenUrl(n.GetString("url") ?? "");
					break;

				case "Subscribe":
					application.Subscribe(n.GetString("url") ?? "");
					break;

				case "StartBackup":
					application.StartBackup();
					break;

				//OpenCustomUrl allows to send open request with URL schemes the
				//mail client registered to report as handled (For example version updated and others).
				case "OpenCustomUrl":
					application.OpenCustomUrl(n.GetString("url") ?? "");
					break;

				case "Ping":
					PostResponse(application.Ping(), n);
					break;

				case "ProcessToastNotification":
					application.ProcessToastNotification(n.GetString("args") ?? "");
					break;

				case "ApplyTheme":
					application.ApplyTheme(n.GetString("themeFile") ?? "");
					break;

				case "PickThemeGroup":
					PickThemeGroup(n);
					break;

				default:
					// With no "Command URL" scheme, CommandUrlScheme is empty and the prefix is
					// just ":", so only names that begin with a colon are forwarded.
					if (n.Name.StartsWith(CommandUrlScheme + ":"))
					{
						application.OpenCustomUrl(n.Name);
					}

					// This check is separate from the one above, so a name matching both prefixes
					// is both forwarded and logged.
					if(n.Name.StartsWith(logPrefix))
					{
						Log(n);
					}
					break;
			}
		}

		bool MatchDestination(NSNotification n)
		{
			var str = n.GetString("dbLocation");
			// Accepted when this receiver has no dbLocation, when the sender sent none, or when
			// both strings are exactly equal in an ordinal, case-sensitive comparison.
			return dbLocation == null || str == null || dbLocation.Equals(str);
		}

		/// <summary>
		/// Does nothing unless responseNotificationName, receiverKey and resultKey are all present;
		/// as async void, nothing awaits it and an exception after the await does not reach
		/// OnNotification.
		/// </summary>
		protected async void PickThemeGroup(NSNotification n)
		{
			var responseNotificationName = n.GetString("responseNotificationName");
			if (responseNotificationName == null)
			{
				return;
			}
			var receiverKey = n.GetString("receiverKey");
			var resultKey = n.GetString("resultKey");
			if (receiverKey == null || resultKey == null)
			{
				return;
			}
			// A null pick is sent as an empty string, so the reply always carries the resultKey
			// entry.
			var result = await application.PickThemeGroup() ?? string.Empty;
			var userInfo = new NSMutableDictionary();
			userInfo[new NSString(resultKey)] = new NSString(result);
			NSDistributedNotificationCenter.DefaultCenter.PostNotificationName(responseNotificationName, receiverKey, userInfo, true);
		}

		/// <summary>
		/// For Ping, the application's answer becomes the reply's notification name, and no
		/// userInfo is attached; without a receiverKey nothing is sent.
		/// </summary>
		protected virtual void PostResponse(string name, NSNotification n)
		{
			var receiverKey = n.GetString("receiverKey");
			if (receiverKey != null)
			{
				NSDistributedNotificationCenter.DefaultCenter.PostNotificationName(name, receiverKey, null, true);
			}
		}

		protected virtual void PostReceipt(NSNotification n)
		{
			var receiverKey = n.GetString("receiverKey");
			if (receiverKey != null)
			{
				string receiptNotificationName = "Receipt";

				var userInfo = new NSMutableDictionary();
				userInfo["name"] = new NSString(n.Name);
				userInfo["ticks"] = new NSNumber(DateTime.Now.Ticks);

				// messageId is echoed only when the sender supplied one, so a receipt can be
				// paired with its request.
				var msgId = n.UserInfo?[messageIdKey];
				if (msgId != null)
				{
					userInfo[messageIdKey] = msgId;
				}
				NSDistributedNotificationCenter.DefaultCenter.PostNotificationName(receiptNotificationName, receiverKey, userInfo, true);
			}
		}

		protected virtual string GetUrlScheme(string urlName)
		{
			// Returns the first scheme of an entry whose CFBundleURLName equals urlName; matching
			// entries with no schemes are skipped, and null means no match.
			var urlTypes = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleURLTypes") as NSArray;
			if (urlTypes != null)
			{
				for (nuint i = 0; i < urlTypes.Count; i++)
				{
					var urlType = urlTypes.GetItem<NSDictionary>(i);
					if (urlType != null)
					{
						if (urlType.TryGetValue((NSString)"CFBundleURLName", out var name) && name.ToString() == urlName)
						{
							if (urlType.TryGetValue((NSString)"CFBundleURLSchemes", out var schemes))
							{
								var urlSchemes = schemes as NSArray;
								if (urlSchemes != null && urlSchemes.Count > 0)
								{
									return urlSchemes.GetItem<NSString>(0).ToString();
								}
							}
						}
					}
				}
			}
			return null;
		}

		protected virtual string CommandUrlScheme
		{
			get
			{
				if (commandUrlScheme == null)
				{
					// The empty-string fallback is non-null, so the Info.plist lookup runs only
					// once even when no scheme is found.
					commandUrlScheme = GetUrlScheme("Command URL") ?? string.Empty;
				}
				return commandUrlScheme;
			}
		}

		protected virtual void Log(NSNotification n)
		{
			// Strips the "log:" prefix; for example, name "log:started" with object "cli" writes
			// "cli: started".
			MailClient.Logging.Log.WriteLine($"{n.Object}: {n.Name.Substring(logPrefix.Length)}");
		}
	}
}
