using System.Globalization;
using System.Windows.Forms;
using MailClient.UI;
using MailClient.UI.Forms;

namespace MailClient.Dictionaries;

/// <summary>
/// The spell checking of one window: its settings (which dictionary, whether to check) and the
/// menu that picks the dictionary among the installed ones.
/// </summary>
public class SpellCheckerHandler
{
	public SpellCheckerHandler(SpellCheckerSettings spellCheckerSettings, IWin32Window owner)
	{
		SpellCheckerSettings = spellCheckerSettings;
		Owner = owner;
		DictionaryManager.FilesReloaded += (s, e) => SpellCheckerNeedsUpdate?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// The window the checking belongs to; questions about dictionaries are shown over it.
	/// </summary>
	public IWin32Window Owner { get; }

	/// <summary>
	/// The settings the window checks with.
	/// </summary>
	public SpellCheckerSettings SpellCheckerSettings { get; }

	/// <summary>
	/// Raised when another dictionary was picked.
	/// </summary>
	public event EventHandler? SpellCheckerChanged;

	/// <summary>
	/// Raised when the installed dictionaries were reloaded, so the spell checker must be fetched again.
	/// </summary>
	public event EventHandler? SpellCheckerNeedsUpdate;

	/// <summary>
	/// Fills the menu with the installed dictionaries (by their language's name), the one in use
	/// checked; picking one makes it the dictionary of these settings.
	/// </summary>
	public void CreateContextMenu(ToolStripItemCollection items)
	{
		string current = SpellCheckerSettings.DictionaryCulture;
		string? currentPath = DictionaryManager.GetDictionaryPath(current);
		foreach (KeyValuePair<string, string> dictionary in DictionaryManager.Dictionaries.OrderBy(d => GetLanguageName(d.Key), StringComparer.CurrentCultureIgnoreCase))
		{
			string culture = dictionary.Key;
			var item = new ToolStripMenuItem(GetLanguageName(culture))
			{
				Tag = culture,
				Checked = string.Equals(dictionary.Value, currentPath, StringComparison.OrdinalIgnoreCase),
			};
			item.Click += (s, e) =>
			{
				SpellCheckerSettings.DictionaryCulture = culture;
				SpellCheckerChanged?.Invoke(this, EventArgs.Empty);
			};
			items.Add(item);
		}
		if (items.Count == 0)
		{
			items.Add(new ToolStripMenuItem(MailClient.Resources.UI.Forms.DictionaryNotFound) { Enabled = false });
		}
	}

	private static string GetLanguageName(string culture)
	{
		try
		{
			return CultureInfo.GetCultureInfo(culture).NativeName;
		}
		catch (CultureNotFoundException)
		{
			return culture;
		}
	}

	/// <summary>
	/// Asked for when the dictionary of these settings is not installed. This edition has no place to download
	/// dictionaries from, so the dictionary stays missing: that is told over the window, and false is returned.
	/// </summary>
	public bool DownloadDictionary()
	{
		MailClient.Common.UI.MessageBox.Show(Owner, string.Format(MailClient.Resources.UI.Forms.SpellCheckDictionaryNotFound, SpellCheckerSettings.DictionaryCulture),
			MailClient.Resources.UI.Forms.DictionaryNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return false;
	}
}
