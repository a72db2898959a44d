namespace MailClient.UI.Shortcuts;

/// <summary>
/// One keyboard shortcut of a form as the shortcut settings list it: the menu item or control it
/// belongs to, the key combination the form's resources give it and the one the user set, and
/// the texts it is shown with.
/// </summary>
public class Shortcut
{
	public Shortcut(string formFullName, string key, string settingsKey, int defaultData)
	{
		FormFullName = formFullName;
		Key = key;
		SettingsKey = settingsKey;
		DefaultData = defaultData;
	}

	/// <summary>The full type name of the form the shortcut belongs to.</summary>
	public string FormFullName { get; }

	/// <summary>The path of the menu item or control within the form ("menuItem_Main.menuItem_Main_Import").</summary>
	public string Key { get; }

	/// <summary>The form's full name and the key joined by a dot; with a prefix it is the key of the stored user value.</summary>
	public string SettingsKey { get; }

	/// <summary>The key combination (<see cref="System.Windows.Forms.Keys"/>) from the form's resources.</summary>
	public int DefaultData { get; }

	/// <summary>The key combination the user set; 0 when he set none and the default applies.</summary>
	public int Data { get; set; }

	/// <summary>The shown name (the menu caption).</summary>
	public string Name { get; set; } = string.Empty;

	/// <summary>The shown name of the form's group.</summary>
	public string GroupName { get; set; } = string.Empty;

	/// <summary>The group's name in the invariant resources, for comparing regardless of language.</summary>
	public string GroupNameInvariant { get; set; } = string.Empty;
}
