using System;

#nullable disable
namespace MailClient.UI.Notifications;

/// <summary>
/// Notification event args
/// </summary>

public class NotificationEventArgs : EventArgs
{

	/// <summary>
	/// Both fields stay settable through the properties after construction.
	/// </summary>
	Notification notification;

	INotificationHandler handler;

	/// <summary>
	/// Get notification instance
	/// </summary>
	public Notification Notification
	{
		get => this.notification;
		set => this.notification = value;
	}

	/// <summary>
	/// Get notification handler instance
	/// </summary>
	public INotificationHandler Handler
	{
		get => this.handler;
		set => this.handler = value;
	}

	/// <summary>
	/// Create notification event args instance
	/// </summary>
	public NotificationEventArgs(INotificationHandler handler, Notification notification)
	{
		this.notification = notification;
		this.handler = handler;
	}
}
