using System;
using System.Collections;
using System.Collections.Generic;
using MailClient.Accounts;

namespace MailClient.UI.Notifications;

/// <summary>
/// Notification for multiple items
/// </summary>
public class GroupedNotification : Notification
{
	readonly List<Notification> innerList;

	/// <summary>
	/// Get all notification items grouped
	/// </summary>
	public IReadOnlyList<Notification> Items
	{
		// Returns a copy, so callers cannot change the group; each read allocates a new list.
		get => new List<Notification>(innerList);
	}

	/// <summary>
	/// Create new grouped notification instance
	/// </summary>
	public GroupedNotification(IEnumerable items, IAccount account, string soundFilename) : base(items, account, soundFilename)
	{
		innerList = new List<Notification>();

		foreach(var item in items)
		{
			// Every item becomes its own Notification with the shared account but no sound file.
			innerList.Add(new Notification(item, account));
		}
        // Replaces the raw items passed to the base constructor with the wrapped list.
        Item = innerList;
    }

    /// <summary>
    /// Reports the type of the first entry; an empty group falls back to the base type.
    /// </summary>
    public override Type ContentType
    {
        get
        {
            if (Items != null)
            {
                foreach (var item in Items)
                    return item.GetType();
            }
            return base.ContentType;
        }
    }

	/// <summary>
	/// True when any entry matches; an empty group gives false.
	/// </summary>
	public override bool IsContentOfType(Type type)
	{
		if (Items != null)
		{
			foreach (var item in Items)
			{
				if (item.IsContentOfType(type))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes single notification from group list
	/// </summary>
	public void RemoveNotification(Notification notification)
	{
		innerList.Remove(notification);
	}
}
