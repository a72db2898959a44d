/*
 * Routes macOS application events, which arrive as Windows Forms messages, to the mail
 * application. Activation changes raise Activating or Deactivating, open-files and open-URLs
 * messages carry a string array behind a GCHandle in LParam, and a dock-menu message fills a
 * native NSMenu. Requests that arrive before Program.Initialized are queued and replayed on the
 * first Idle after initialization. That replay also brings the app forward and starts a background
 * cleanup of old share-extension folders. Dock menu items are rebuilt from each jumplist
 * notification, and clicking one passes its arguments to Program.ForwardToPreviousInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AppKit;
using Foundation;
using MailClient.Interop.MailClientApplication;
using MailClient.Utils;

namespace MailClient;

public class AppDelegateMessageFilter : IMessageFilter
{
	/// <summary>
	/// WM_ACTIVATEAPP is the Win32 activation message; a nonzero WParam means the app is becoming
	/// active.
	/// </summary>
	private const int WM_ACTIVATEAPP = 0x001C;
	/// <summary>
	/// Custom message numbers dispatched by PlatformPreFilterMessage; in each case LParam holds a
	/// GCHandle pointer to the payload.
	/// </summary>
	private const int ApplicationOpenFilesMessage = 1040;
	private const int ApplicationUpdateDockMenuMessage = 1041;
	private const int ApplicationOpenUrlsMessage = 1043;

	private NSObject observer;
	/// <summary>
	/// Stays null until the first jumplist notification with user info, and UpdateDockMenu leaves
	/// the menu alone while it is null.
	/// </summary>
	private List<NSMenuItem> dockMenuItems;
	private IMailClientApplication application;
	/// <summary>
	/// These buffers hold requests received before Program.Initialized; PerformDeferredTasks drains
	/// them once.
	/// </summary>
	private List<string> urlsToOpen;
	private List<string> filesToOpen;

	/// <summary>
	/// The constructor assigns this, so it points to the most recently constructed filter.
	/// </summary>
	public static AppDelegateMessageFilter Instance { get; private set; }

	public event EventHandler Activating;

	public event EventHandler Deactivating;

	public AppDelegateMessageFilter(IMailClientApplication application)
	{
		Instance = this;

		this.application = application;

		var notificationName = NSBundle.MainBundle.BundleIdentifier + ".JumplistChanged";

		observer = NSDistributedNotificationCenter.DefaultCenter.AddObserver((NSString)notificationName, OnJumplistChanged);

		urlsToOpen = new List<string>();
		filesToOpen = new List<string>();

		Application.Idle += Application_Idle;
	}

	/// <summary>
	/// Fires on every idle until Program.Initialized is true; it unsubscribes before running the
	/// deferred tasks so they run only once.
	/// </summary>
	private void Application_Idle(object sender, EventArgs e)
	{
		if (Program.Initialized)
		{
			Application.Idle -= Application_Idle;
			PerformDeferredTasks();
		}
	}

	/// <summary>
	/// Returning true consumes the message; activation returns false, so the message still reaches
	/// normal dispatch.
	/// </summary>
	public bool PreFilterMessage(ref Message m)
	{
		switch (m.Msg)
		{
			case WM_ACTIVATEAPP:
				return OnActivateApp(ref m);
			default:
				return PlatformPreFilterMessage(ref m);
		}
	}

	public bool PlatformPreFilterMessage(ref Message m)
	{
		switch (m.Msg)
		{
			case ApplicationOpenFilesMessage:
				return PerformOpenFiles(m);
			case ApplicationOpenUrlsMessage:
				return PerformOpenURLs(m);
			case ApplicationUpdateDockMenuMessage:
				return UpdateDockMenu(m);
			default:
				return false;
		}
	}

	private void PerformDeferredTasks()
	{
		// Passing /no-activateapp on the command line skips bringing the app to the front.
		if (Array.IndexOf(Environment.GetCommandLineArgs(), "/no-activateapp") == -1)
		{
			NSRunningApplication.CurrentApplication.Activate(NSApplicationActivationOptions.ActivateAllWindows | NSApplicationActivationOptions.ActivateIgnoringOtherApps);
		}

		PerformOpenURLs(urlsToOpen);
		// The lists are cleared after replay; later messages see Program.Initialized and are
		// handled immediately instead.
		urlsToOpen.Clear();

		PerformOpenFiles(filesToOpen);
		filesToOpen.Clear();

		RemoveOldTemporaryFiles();
	}

	/// <summary>
	/// If the handle's target is not a string array, nothing is opened, but the message is still
	/// reported as handled.
	/// </summary>
	private bool PerformOpenFiles(Message m)
	{
		if (GCHandle.FromIntPtr(m.LParam).Target is string[] files)
		{
			if (Program.Initialized)
			{
				PerformOpenFiles(files);
			}
			else
			{
				filesToOpen.AddRange(files);
			}
		}

		return true;
	}

	private void PerformOpenFiles(IEnumerable<string> files)
	{
		application.OpenFiles(new List<string>(files).ToArray());
	}

	private bool PerformOpenURLs(Message m)
	{
		if (GCHandle.FromIntPtr(m.LParam).Target is string[] urls)
		{
			if (Program.Initialized)
			{
				PerformOpenURLs(urls);
			}
			else
			{
				urlsToOpen.AddRange(urls);
			}
		}
		return true;
	}

	private void PerformOpenURLs(IEnumerable<string> urls)
	{
		foreach (var url in urls)
		{
			TryOpenUrl(url);
		}
	}

	private bool TryOpenUrl(string url)
	{
		try
		{
			var uri = new Uri(url);
			var scheme = uri.Scheme.ToLowerInvariant();
			switch (scheme)
			{
				case "mailto":
					application.NewMessage(url);
					break;
				case "file":
					application.OpenFile(uri.LocalPath);
					break;
				default:
					// Compared against the lowercased scheme.
					if (scheme == Integration.RegisteredUriScheme)
					{
						application.OpenCustomUrl(url);
					}
					else
					{
						application.OpenUrl(url);
					}
					break;
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	protected bool OnActivateApp(ref Message m)
	{
		if (m.WParam != IntPtr.Zero)
		{
			Activating?.Invoke(this, EventArgs.Empty);
		}
		else
		{
			Deactivating?.Invoke(this, EventArgs.Empty);
		}
		return false;
	}

	/// <summary>
	/// Replaces the native menu's contents with the cached items, reusing the same NSMenuItem
	/// instances on every update.
	/// </summary>
	private bool UpdateDockMenu(Message m)
	{
		if (GCHandle.FromIntPtr(m.LParam).Target is NSMenu menu && dockMenuItems != null)
		{
			menu.RemoveAllItems();
			foreach (var menuItem in dockMenuItems)
			{
				menu.AddItem(menuItem);
			}
		}
		return true;
	}

	private void OnJumplistChanged(NSNotification notification)
	{
		var jumplist = notification.UserInfo;
		if (jumplist != null)
		{
			dockMenuItems = CreateDockMenuItems(jumplist);
		}
	}

	/// <summary>
	/// Expects an "items" array of dictionaries; without one the result is empty, and the next dock
	/// update clears the menu.
	/// </summary>
	private List<NSMenuItem> CreateDockMenuItems(NSDictionary jumplist)
	{
		var result = new List<NSMenuItem>();

		if (jumplist.TryGetValue((NSString)"items", out var itemsObject) && itemsObject is NSArray items)
		{
			for (uint i = 0; i < items.Count; i++)
			{
				var item = items.GetItem<NSDictionary>(i);
				var menuItem = CreateMenuItem(item);
				if (menuItem != null)
				{
					result.Add(menuItem);
				}
			}
		}

		return result;
	}

	private NSMenu CreateMenu(NSArray array)
	{
		var result = new NSMenu();

		for (uint i = 0; i < array.Count; i++)
		{
			var jumpItem = array.GetItem<NSDictionary>(i);
			var menuItem = CreateMenuItem(jumpItem);
			if (menuItem != null)
			{
				result.AddItem(menuItem);
			}
		}

		return result;
	}

	/// <summary>
	/// A title of "-" yields a separator, a missing title yields null so the entry is skipped, and
	/// a nested "items" array builds a submenu recursively.
	/// </summary>
	private NSMenuItem CreateMenuItem(NSDictionary d)
	{
		NSMenuItem result = null;

		if (d != null)
		{
			if (d.ObjectForKey((NSString)"title") is NSString title)
			{
				string titleText = title.ToString();
				if (titleText == "-")
				{
					result = NSMenuItem.SeparatorItem;
				}
				else
				{
					result = new NSMenuItem(titleText, MenuItemClicked)
					{
						RepresentedObject = d,
					};
				}

				if (d.ObjectForKey((NSString)"items") is NSArray subitems)
				{
					var menu = CreateMenu(subitems);
					if (menu != null)
					{
						result.Submenu = menu;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// The "args" array comes from the dictionary stored as RepresentedObject at creation; entries
	/// that come back null are skipped.
	/// </summary>
	private void MenuItemClicked(object sender, EventArgs e)
	{
		if (sender is NSMenuItem menuItem)
		{
			if (menuItem.RepresentedObject is NSDictionary dict)
			{
				if (dict.ObjectForKey((NSString)"args") is NSArray args)
				{
					var argsL = new List<string>();

					for (uint i = 0; i < args.Count; i++)
					{
						var item = args.GetItem<NSString>(i);
						if (item != null)
						{
							argsL.Add(item.ToString());
						}
					}

					Program.ForwardToPreviousInstance(argsL, out int exitCode);

					// If application was started with /new but first instance
					// was already running we need to bring instance to the front
					if (exitCode == 0 && argsL.Count > 0 && argsL[0].StartsWith("/new", StringComparison.OrdinalIgnoreCase))
					{
						NSRunningApplication.CurrentApplication.Activate(NSApplicationActivationOptions.ActivateIgnoringOtherApps);
					}
				}
			}
		}
	}

	protected void RemoveOldTemporaryFiles()
	{
		// Runs on the thread pool so that directory scanning and deletion stay off the UI thread.
		ThreadPool.QueueUserWorkItem(_ =>
		{
			RemoveOldTempFilesFromShareExtension();
		});
	}

	protected void RemoveOldTempFilesFromShareExtension()
	{
		try
		{
			var shareIdentifier = NSBundle.MainBundle.BundleIdentifier;
			// The temp path is percent-decoded, joined with the bundle id, and then ".share" is
			// appended, so "/tmp/" and "x.mail" give "/tmp/x.mail.share".
			var directory = Path.Combine(new NSString(NSFileManager.DefaultManager.GetTemporaryDirectory().Path).CreateStringByRemovingPercentEncoding().ToString(), shareIdentifier) + ".share";
			// We don't need to be precise here. We just need to know that temporary files created by
			// share extension are very old
			var now = DateTime.UtcNow;
			// 3 min should be enough
			var tempTime = now.AddMinutes(-3);

			if (Directory.Exists(directory))
			{
				// Share extension can't delete its own files because it doesn't get
				// lost notification. When send/fail is received application is no longer valid.
				// That's why we create temp folders not related to mail message to which
				// they are related.
				foreach (var tempDirectory in Directory.EnumerateDirectories(directory))
				{
					// With now at 12:10 the cutoff is 12:07, so a folder created at 12:05 is
					// deleted recursively and one created at 12:08 is kept.
					if (Directory.GetCreationTimeUtc(tempDirectory) < tempTime)
					{
						try
						{
							Directory.Delete(tempDirectory, true);
						}
						catch
						{
							// Nothing to do here, skip once more if it can't be deleted
						}
					}
				}
			}
		}
		catch (Exception)
		{
			// Cleanup folder should never be critical we don't need any error here
		}
	}
}
