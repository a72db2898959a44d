namespace MailClient.UI.Notifications;

/// <summary>
/// An account's own choice for one kind of notification: for the pop-up, the sound and the tray
/// icon, Default follows the application-wide setting, Custom turns it on and None turns it off.
/// </summary>
public class NotificationSetting
{
	public NotificationSetting()
	{
	}

	public NotificationSetting(NotificationSettingValue popup, NotificationSettingValue sound, NotificationSettingValue icon, string soundFile = null)
	{
		Popup = popup;
		Sound = sound;
		Icon = icon;
		SoundFile = soundFile;
	}

	public NotificationSettingValue Popup { get; set; } = NotificationSettingValue.Default;

	public NotificationSettingValue Sound { get; set; } = NotificationSettingValue.Default;

	public NotificationSettingValue Icon { get; set; } = NotificationSettingValue.Default;

	/// <summary>The account's own sound, used when it is set and the file exists.</summary>
	public string SoundFile { get; set; }

	/// <summary>True when every choice follows the application-wide setting.</summary>
	public bool IsDefault => Popup == NotificationSettingValue.Default && Sound == NotificationSettingValue.Default
		&& Icon == NotificationSettingValue.Default && string.IsNullOrEmpty(SoundFile);

	public NotificationSetting Clone() => new NotificationSetting(Popup, Sound, Icon, SoundFile);
}
