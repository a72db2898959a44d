using System.Xml;

namespace MailClient;

/// <summary>
/// The settings that an administrator's server sets for the user: the names of those the user
/// may not change are kept in the settings (';'-separated) once imported.
/// </summary>
public class ServerSettings
{
	private const string LockedSettingsKey = "ServerSettings_Locked";

	public static ServerSettings Instance { get; } = new ServerSettings();

	/// <summary>
	/// Raised after settings from the server were imported.
	/// </summary>
	public event Action? ServerSettingsImported;

	/// <summary>
	/// Whether the user may change the setting (the server did not lock it).
	/// </summary>
	public bool IsSettingAllowedToEdit(string settingName)
	{
		string locked = Program.Settings.GetDynamicKeyStringValue(LockedSettingsKey, string.Empty);
		return !locked.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Contains(settingName, StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Imports the settings of the XML document: each element under the root is a setting, named
	/// by its name (or its "name" attribute), its value the text (or the "value" attribute). The
	/// startup password settings go to the master password manager too. With
	/// <paramref name="lockImported"/> (or an element's locked="true") the user may no longer
	/// change the setting. Tells <see cref="ServerSettingsImported"/> at the end.
	/// </summary>
	/// <param name="xmlDoc">The settings.</param>
	/// <param name="importFlag">How the import was asked for.</param>
	/// <param name="startupPassword">The startup password the settings are protected with, or null.</param>
	/// <param name="owner">The window questions belong to, or null.</param>
	/// <param name="silentMode">Whether the user may be asked.</param>
	/// <param name="lockImported">The imported settings are locked.</param>
	public void ImportXml(XmlDocument xmlDoc, MailClient.Import.SettingImport importFlag, string? startupPassword, System.Windows.Forms.IWin32Window? owner, MailClient.Common.UI.SilentMode silentMode, bool lockImported)
	{
		if (xmlDoc?.DocumentElement == null)
			return;
		var settings = Program.Settings;
		var locked = new HashSet<string>(settings.GetDynamicKeyStringValue(LockedSettingsKey, string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);
		var nodes = new List<KeyValuePair<string, object>>();
		foreach (var element in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
		{
			string name = element.HasAttribute("name") ? element.GetAttribute("name") : element.LocalName;
			if (string.IsNullOrEmpty(name))
				continue;
			string value = element.HasAttribute("value") ? element.GetAttribute("value") : element.InnerText;
			nodes.Add(new KeyValuePair<string, object>(name, value));
			settings.SetDynamicKeyStringValue(name, value);
			if (lockImported || string.Equals(element.GetAttribute("locked"), "true", StringComparison.OrdinalIgnoreCase))
				locked.Add(name);
		}
		Program.MasterPasswordManager.OnSettingImport(nodes, startupPassword);
		settings.SetDynamicKeyStringValue(LockedSettingsKey, string.Join(";", locked));
		ServerSettingsImported?.Invoke();
	}

	private const string ServerSettingsHashKey = "ServerSettings_Hash";

	/// <summary>The settings document of the last update check that offered new settings.</summary>
	private XmlDocument? pendingSettings;

	/// <summary>
	/// The server settings part of an update document: root/server-settings, holding the settings
	/// (its "settings" element, or the element itself) and their "hash"; removed="true" when the
	/// server no longer sets anything.
	/// </summary>
	private static XmlElement? GetServerSettingsNode(XmlDocument? updateDocument) => updateDocument?["root"]?["server-settings"];

	/// <summary>
	/// Whether the update document tells that the server settings imported before are withdrawn.
	/// </summary>
	public bool IsServerSettingsRemoved(XmlDocument? updateDocument)
	{
		var node = GetServerSettingsNode(updateDocument);
		if (node == null || !string.Equals(node.GetAttribute("removed"), "true", StringComparison.OrdinalIgnoreCase))
			return false;
		return !string.IsNullOrEmpty(Program.Settings.GetDynamicKeyStringValue(ServerSettingsHashKey, string.Empty))
			|| !string.IsNullOrEmpty(Program.Settings.GetDynamicKeyStringValue(LockedSettingsKey, string.Empty));
	}

	/// <summary>
	/// Forgets the server settings: the user may change every setting again.
	/// </summary>
	public void RemoveServerSettings()
	{
		pendingSettings = null;
		Program.Settings.SetDynamicKeyStringValue(LockedSettingsKey, string.Empty);
		Program.Settings.SetDynamicKeyStringValue(ServerSettingsHashKey, string.Empty);
	}

	/// <summary>
	/// Whether the update document holds server settings other than those offered last; they are
	/// kept for <see cref="LoadServerSettings"/>. <paramref name="hash"/> is their hash (the one the
	/// server gives, else one of their XML).
	/// </summary>
	public bool CheckSettings(XmlDocument? updateDocument, out string hash)
	{
		hash = string.Empty;
		var node = GetServerSettingsNode(updateDocument);
		if (node == null || string.Equals(node.GetAttribute("removed"), "true", StringComparison.OrdinalIgnoreCase))
			return false;

		var settingsNode = node["settings"] ?? node;
		var settings = new XmlDocument();
		var root = settings.CreateElement("settings");
		foreach (var element in settingsNode.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName != "hash"))
			root.AppendChild(settings.ImportNode(element, true));
		settings.AppendChild(root);
		if (!root.HasChildNodes)
			return false;

		hash = node["hash"]?.InnerText ?? string.Empty;
		if (string.IsNullOrEmpty(hash))
		{
			using var sha = System.Security.Cryptography.SHA256.Create();
			hash = BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(root.OuterXml))).Replace("-", string.Empty);
		}

		if (string.Equals(hash, Program.Settings.GetDynamicKeyStringValue(ServerSettingsHashKey, string.Empty), StringComparison.OrdinalIgnoreCase))
			return false;

		pendingSettings = settings;
		return true;
	}

	/// <summary>
	/// Offers the settings found by <see cref="CheckSettings"/> to the user (a notification whose
	/// Yes imports them) and remembers their hash, so they are offered once.
	/// </summary>
	public void LoadServerSettings(string hash)
	{
		var settings = pendingSettings;
		if (settings == null)
			return;
		pendingSettings = null;
		Program.Settings.SetDynamicKeyStringValue(ServerSettingsHashKey, hash ?? string.Empty);
		MailClient.UI.Notifications.Notifier.Instance.AddNotification(new MailClient.UI.Notifications.ServerSettingsInfo(settings, new MailClient.Import.SettingImport()));
	}
}
