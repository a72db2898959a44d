/*
 * Shows notifications on macOS, either as in-app forms or through the system user-notification
 * center. MacNotificationPresenter routes each notification: a forced popup goes to the form
 * presenter while the application is active, anything else to the system presenter, and removal
 * and shutdown go to both. MojaveNotificationPresenter sets itself as the notification-center
 * delegate, asks for badge and sound permission, and turns each visual from the handler into its
 * own native request.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Mac;
using AppKit;
using Foundation;
using ObjCRuntime;
using UserNotifications;

namespace MailClient.UI.Notifications;

public class MacNotificationPresenter : INotificationPresenter
{
    private readonly SystemNotificationPresenter systemPresenter;
    private readonly FormNotificationPresenter formPresenter;

	public MacNotificationPresenter(Notifier notifier)
	{
		this.systemPresenter = new SystemNotificationPresenter(notifier);
		this.formPresenter = new FormNotificationPresenter(notifier);
	}

	public void RemoveNotification(INotificationHandler notHandler, Notification notification)
	{
		this.systemPresenter.RemoveNotification(notHandler, notification);
		this.formPresenter.RemoveNotification(notHandler, notification);
	}

	public void RemoveNotificationForItem(object item)
	{
		this.systemPresenter.RemoveNotificationForItem(item);
		this.formPresenter.RemoveNotificationForItem(item);
	}

	public bool ShowNotification(INotificationHandler notHandler, Notification notification, string soundPath = null)
	{
		// A forced popup uses the form presenter only while the application is active; when it
		// isn't, the system presenter is used.
		INotificationPresenter presenter = notHandler.IsForcedPopup && NSApplication.SharedApplication.Active
			? this.formPresenter
			: this.systemPresenter;

		return presenter.ShowNotification(notHandler, notification, soundPath);
	}

	public void Uninitialize()
	{
		this.systemPresenter.Uninitialize();
		this.formPresenter.Uninitialize();
	}
}

class MojaveNotificationPresenter : UNUserNotificationCenterDelegate, INotificationPresenter
{
    private readonly Notifier notifier;
    private readonly ConcurrentDictionary<string, Notification> notifications
        = new ConcurrentDictionary<string, Notification>();

    public MojaveNotificationPresenter(Notifier notifier)
    {
        this.notifier = notifier;
        // The center keeps a single delegate, so creating this object routes its presentation and
        // response callbacks here.
        UNUserNotificationCenter.Current.Delegate = this;
        RequestAuthorizationIfNecessary();
    }

    public bool ShowNotification(INotificationHandler handler, Notification notification, string soundPath = null)
    {
        // Each visual becomes a separate system notification, and true is returned without waiting
        // for the requests to be accepted.
        foreach (NotificationVisual visual in handler.GetVisual(notification)) {
			AddNativeNotificationRequest (handler, visual, notification, soundPath);
        }
        return true;
    }

    protected virtual void AddNativeNotificationRequest(INotificationHandler handler, NotificationVisual visual, Notification notification, string soundPath)
	{
		Console.WriteLine($"AddNativeNotificationRequest({visual.Caption}, {visual.Text})");

		var categories = new List<UNNotificationCategory>();
		var options = UNNotificationCategoryOptions.None;

		// A reply button becomes a text-input action under a fixed "TextInput" category
		// identifier; it falls back to "Reply" for both its identifier and title.
		NotificationButton replyButton = visual.Buttons.FirstOrDefault(b => b.IsReplyButton);
		if (replyButton != null)
		{
			var replyText = replyButton.Text ?? "Reply";
			var replyAction = UNTextInputNotificationAction.FromIdentifier(
				replyButton.Action ?? "Reply",
				replyText,
				UNNotificationActionOptions.Foreground,
				replyText,
				visual.TextBoxDefaultText ?? string.Empty
			);
			var textInputCategory = UNNotificationCategory.FromIdentifier(
				"TextInput",
				new UNNotificationAction[] {replyAction},
				new string[] {}, options
			);
			categories.Add(textInputCategory);
		}

		// Each other button gets its own single-action category named by its action, or "Action0",
		// "Action1"… by position when it has none.
		var actionButtons = visual.Buttons.Where(b => b != replyButton).ToArray();
		for (int k = 0; k < actionButtons.Length; k++)
		{
			var button = actionButtons[k];
			var action = button.Action ?? $"Action{k}";
			var notificationAction = UNNotificationAction.FromIdentifier(action, button.Text ?? string.Empty, UNNotificationActionOptions.Foreground);
			var category = UNNotificationCategory.FromIdentifier(action, new UNNotificationAction[] { notificationAction }, new string[] { }, options);
			categories.Add(category);
		}

		// The category set passed here replaces the one registered before, so each request sets
		// the categories of its own buttons.
		UNUserNotificationCenter.Current.SetNotificationCategories(new NSSet<UNNotificationCategory>(categories.ToArray()));

		var content = new UNMutableNotificationContent
		{
			Title = visual.Caption ?? string.Empty,
			Body = visual.Text ?? string.Empty,
		};
		if (soundPath != null) {
			content.Sound = UNNotificationSound.GetSound(soundPath);
		}

		// Highest-priority notifications on Monterey or later are marked time-sensitive so they
		// show through Do Not Disturb.
		if (NSProcessInfo.ProcessInfo.IsMontereyOrHigher() && handler.Priority == NotificationPriorty.Highest)
        {
            // be visible through Do Not Disturb...
            content.InterruptionLevel = UNNotificationInterruptionLevel.TimeSensitive;
        }

		// Fires once, one second after the request is added.
		var trigger = UNTimeIntervalNotificationTrigger.CreateTrigger (1.0, false);
		var identifier = Guid.NewGuid().ToString();
		var request = UNNotificationRequest.FromIdentifier(identifier, content, trigger);

		// The notification is stored under the request's GUID only once the center accepts it;
		// failed requests are dropped without a record.
		UNUserNotificationCenter.Current.AddNotificationRequest(request, error => {
			if (error != null) {
				return;
			}

			notifications [identifier] = notification;
		});
	}

	protected virtual void RegisterCategory(INotificationHandler handler, NotificationVisual visual, Notification notification)
	{
	}

    public void RemoveNotification(INotificationHandler notHandler, Notification n) { }

    public void RemoveNotificationForItem(object item) { }

	public void Uninitialize()
	{
		Console.WriteLine ("Uninitailize");
	}

	public void RequestAuthorizationIfNecessary()
	{
        var center = UNUserNotificationCenter.Current;
        // Settings are read first and authorization for badges and sounds is then requested, with
        // both results only written to the console.
        center.GetNotificationSettings (settings => {
			Console.WriteLine ($"GetNotificationSettings => {settings}");
			var options = UNAuthorizationOptions.Badge | UNAuthorizationOptions.Sound;
            center.RequestAuthorization (options, (granted, error) => {
                Console.WriteLine ($"RequestAuthorization => {granted}, {error}");
            });
        });
    }

	public override void WillPresentNotification (UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
	{
		Console.WriteLine ($"WillPresentNotification: {notification}");
		// A notification arriving while the application is in front is put in the notification
		// list only, without other presentation options.
		completionHandler (UNNotificationPresentationOptions.List);
	}

	public override void DidReceiveNotificationResponse (UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler)
	{
		Console.WriteLine ($"DidReceiveNotificationResponse: {response}");
		completionHandler ();
	}
}
