using System.Collections.Generic;
using MailClient.UI.Notifications;

namespace MailClient.UI.Forms;

/// <summary>
/// An account's notification choices, one <see cref="NotificationSetting"/> per kind of
/// notification, keyed by the handler's settings name. A kind without an entry follows the
/// application-wide setting: reading it gives null. Stored with the account configuration.
/// </summary>
public class NotificationSettingCollection : Dictionary<string, NotificationSetting>
{
	public NotificationSettingCollection()
		: base(System.StringComparer.Ordinal)
	{
	}

	public NotificationSettingCollection(IDictionary<string, NotificationSetting> settings)
		: base(settings, System.StringComparer.Ordinal)
	{
	}

	/// <summary>
	/// The choice for one kind of notification, or null when the account has none. Setting null
	/// (or a choice that follows the defaults everywhere) removes the entry.
	/// </summary>
	public new NotificationSetting this[string settingsName]
	{
		get => settingsName != null && TryGetValue(settingsName, out var setting) ? setting : null;
		set
		{
			if (value == null || value.IsDefault)
				Remove(settingsName);
			else
				base[settingsName] = value;
		}
	}

	public NotificationSettingCollection Clone()
	{
		var copy = new NotificationSettingCollection();
		foreach (var pair in this)
			copy.Add(pair.Key, pair.Value?.Clone());
		return copy;
	}
}
