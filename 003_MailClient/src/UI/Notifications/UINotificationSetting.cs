using System.IO;

namespace MailClient.UI.Notifications;

/// <summary>
/// The application-wide choices for one kind of notification (one handler): show a pop-up, play
/// a sound (which one) and show the tray icon. Values the user never changed follow the handler's
/// defaults. Changes are kept by <see cref="SaveSetting"/>. An account may override them (see
/// AccountNotificationSetting).
/// </summary>
public class UINotificationSetting
{
	private const string KeyPrefix = "Notification.";

	private readonly INotificationHandler handler;
	private readonly string key;
	private readonly string displayName;
	private readonly string defaultSoundPath;

	private bool showPopup;
	private bool playSound;
	private bool showTrayIcon;
	private string soundPath;

	/// <param name="handler">The kind of notification.</param>
	/// <param name="key">A part of that kind with its own choices (a chat, a folder...), or null
	/// for the kind as a whole.</param>
	/// <param name="displayName">The name shown for the part, or null for the handler's name.</param>
	/// <param name="defaultSoundPath">The sound of the part when the user chose none, or null for
	/// the handler's sound.</param>
	public UINotificationSetting(INotificationHandler handler, string key = null, string displayName = null, string defaultSoundPath = null)
	{
		this.handler = handler ?? throw new ArgumentNullException(nameof(handler));
		this.key = key;
		this.displayName = displayName;
		this.defaultSoundPath = defaultSoundPath;
		Reload();
	}

	public INotificationHandler Handler => handler;

	/// <summary>The name under which the choices are stored (and accounts keep theirs).</summary>
	public string SettingsName => string.IsNullOrEmpty(key) ? handler.SettingsName : handler.SettingsName + "." + key;

	public string DisplayName => displayName ?? handler.DisplayName;

	public bool ShowPopup
	{
		get => showPopup;
		set => showPopup = value;
	}

	public bool PlaySound
	{
		get => playSound;
		set => playSound = value;
	}

	public bool ShowTrayIcon
	{
		get => showTrayIcon;
		set => showTrayIcon = value;
	}

	/// <summary>The full path of the sound to play. Setting null or an empty path goes back to the
	/// default sound.</summary>
	public string SoundPath
	{
		get => string.IsNullOrEmpty(soundPath) ? DefaultSoundFullPath : soundPath;
		set => soundPath = string.IsNullOrEmpty(value) || string.Equals(value, DefaultSoundFullPath, StringComparison.OrdinalIgnoreCase) ? null : value;
	}

	/// <summary>True when the user chose a sound of their own.</summary>
	public bool IsSoundPathOverridden => !string.IsNullOrEmpty(soundPath);

	/// <summary>The default sound as a full path: a bare file name is one of the sounds shipped with
	/// the application.</summary>
	public string DefaultSoundFullPath
	{
		get
		{
			string path = defaultSoundPath ?? handler.DefaultSoundPath;
			if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path))
				return path;
			return Path.Combine(Program.ResourcePath, "Sounds", path);
		}
	}

	/// <summary>Reads the stored choices again, dropping unsaved changes.</summary>
	public void Reload()
	{
		var settings = Program.Settings;
		string prefix = KeyPrefix + SettingsName + ".";
		showPopup = settings.GetDynamicKeyBoolValue(prefix + "Popup", handler.DefaultShowPopup);
		playSound = settings.GetDynamicKeyBoolValue(prefix + "Sound", handler.DefaultPlaySound);
		showTrayIcon = settings.GetDynamicKeyBoolValue(prefix + "Icon", handler.DefaultShowNotifyIcon);
		soundPath = settings.GetDynamicKeyStringValue(prefix + "SoundPath", string.Empty);
		if (string.IsNullOrEmpty(soundPath))
			soundPath = null;
	}

	/// <summary>Stores the current choices.</summary>
	public void SaveSetting()
	{
		var settings = Program.Settings;
		string prefix = KeyPrefix + SettingsName + ".";
		settings.SetDynamicKeyBoolValue(prefix + "Popup", showPopup);
		settings.SetDynamicKeyBoolValue(prefix + "Sound", playSound);
		settings.SetDynamicKeyBoolValue(prefix + "Icon", showTrayIcon);
		settings.SetDynamicKeyStringValue(prefix + "SoundPath", soundPath ?? string.Empty);
	}

	/// <summary>Goes back to the handler's defaults (not stored until <see cref="SaveSetting"/>).</summary>
	public void ResetToDefaults()
	{
		showPopup = handler.DefaultShowPopup;
		playSound = handler.DefaultPlaySound;
		showTrayIcon = handler.DefaultShowNotifyIcon;
		soundPath = null;
	}
}
