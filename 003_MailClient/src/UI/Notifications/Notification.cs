/*
 * Pairs a notified item with its account, a sound file and a free-form Tag.
 */
using System;
using MailClient.Accounts;

namespace MailClient.UI.Notifications;

public class Notification
{

	public object Item { get; set; }

    public IAccount Account { get; set; }

    public string SoundFilename { get; set; }

    public object Tag { get; set; }

    public Notification(object item, IAccount account = null) : this(item, account, null) { }

	public Notification(object item, IAccount account, string soundFilename)
	{
		Item = item;
        Account = account;
        SoundFilename = soundFilename;
	}

    public virtual Type ContentType => Item.GetType();

    /// <summary>
    /// True when the given type is the item's runtime type or derives from it; a null item gives
    /// false.
    /// </summary>
    public virtual bool IsContentOfType(Type type) => (Item == null) ? false : Item.GetType().IsAssignableFrom(type);

    // for debugging
    public override string ToString() => $"Item=[{Item}], Tag=[{Tag}], Account=[{Account}]";
}
