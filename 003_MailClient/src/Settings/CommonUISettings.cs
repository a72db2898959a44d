namespace MailClient.Settings;

/// <summary>
/// The settings that the shared UI parts keep (the custom colors of the color dialogs). The
/// program loads them at start and stores what changes, by key, when SettingsChanged says so.
/// </summary>
public static class CommonUISettings
{
	/// <summary>A setting changed: its key (as the settings store names it) and new value.</summary>
	public class SettingsChangedEventArgs : EventArgs
	{
		public SettingsChangedEventArgs(string key, object? value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; }

		public object? Value { get; }
	}

	private static string serializedCustomColors = string.Empty;

	/// <summary>The custom colors of the color dialogs, as the settings keep them.</summary>
	public static string SerializedCustomColors
	{
		get => serializedCustomColors;
		set
		{
			value ??= string.Empty;
			if (serializedCustomColors == value)
				return;
			serializedCustomColors = value;
			SettingsChanged?.Invoke(null, new SettingsChangedEventArgs(nameof(SerializedCustomColors), value));
		}
	}

	public static event EventHandler<SettingsChangedEventArgs>? SettingsChanged;
}
