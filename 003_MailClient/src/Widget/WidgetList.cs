/*
 * Keeps the user's widgets in a list that is loaded from one XML settings string and written back
 * to it. The constructor parses that string; when nothing is stored and a feed address is given,
 * it adds one RSS widget instead and saves it at once. Adding, removing, or any Changed event of a
 * held widget rewrites the whole XML. A lock guards the list, and the XML is built under that lock
 * but stored outside it.
 */
using System.Collections;
using System.Xml.Linq;
using MailClient.Storage.Data;
using MailClient.Storage.Widget;

namespace MailClient.Widget;

/// <summary>
/// The user's widgets, kept as XML in the program settings. A new profile starts with the
/// product's news feed.
/// </summary>
public class WidgetList : IEnumerable<WidgetPattern>, IDisposable
{
	private const string SettingsKey = "Widgets";

	private readonly MailClient.Settings.Settings settings;
	private readonly List<WidgetPattern> widgets = new List<WidgetPattern>();
	private readonly object sync = new object();

	public WidgetList(DataStore dataStore, MailClient.Settings.Settings settings, string productName, string rssUrl)
	{
		this.settings = settings;
		string stored = settings.GetDynamicKeyStringValue(SettingsKey, string.Empty);
		if (string.IsNullOrEmpty(stored))
		{
			if (!string.IsNullOrEmpty(rssUrl))
			{
				string title = productName + " News";
				Attach(new WidgetPattern(title, title, WidgetType.RSS, rssUrl));
				Save();
			}
		}
		else
		{
			foreach (var element in XElement.Parse(stored).Elements("widget"))
			{
				// Elements with no type attribute, or one naming no WidgetType, are skipped, so
				// they disappear at the next save.
				if (!Enum.TryParse((string)element.Attribute("type"), out WidgetType type))
					continue;
				// Missing attributes become empty strings, and a missing enabled attribute counts
				// as enabled.
				var pattern = new WidgetPattern((string)element.Attribute("name") ?? string.Empty, (string)element.Attribute("title") ?? string.Empty, type, (string)element.Attribute("properties") ?? string.Empty)
				{
					Enabled = (bool?)element.Attribute("enabled") ?? true
				};
				Attach(pattern);
			}
		}
	}

	public void AddWidget(WidgetPattern pattern)
	{
		lock (sync)
			Attach(pattern);
		Save();
	}

	public void RemoveWidget(WidgetPattern pattern)
	{
		lock (sync)
		{
			// Removing a widget that is not in the list saves nothing.
			if (!widgets.Remove(pattern))
				return;
			pattern.Changed -= Pattern_Changed;
		}
		Save();
	}

	public IEnumerator<WidgetPattern> GetEnumerator()
	{
		// Callers enumerate a copy, so they may add or remove widgets while looping.
		lock (sync)
			return widgets.ToList().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <summary>
	/// Takes no lock itself: the constructor calls it before the list is shared, and AddWidget
	/// calls it while holding the lock.
	/// </summary>
	private void Attach(WidgetPattern pattern)
	{
		widgets.Add(pattern);
		pattern.Changed += Pattern_Changed;
	}

	private void Pattern_Changed(object? sender, EventArgs e) => Save();

	private void Save()
	{
		XElement root;
		lock (sync)
		{
			root = new XElement("widgets", widgets.Select(w => new XElement("widget",
				new XAttribute("name", w.Name ?? string.Empty),
				new XAttribute("title", w.Title ?? string.Empty),
				new XAttribute("type", w.Type.ToString()),
				new XAttribute("properties", w.Properties ?? string.Empty),
				new XAttribute("enabled", w.Enabled))));
		}
		settings.SetDynamicKeyStringValue(SettingsKey, root.ToString(SaveOptions.DisableFormatting));
	}

	/// <summary>Stops saving the widgets on their changes.</summary>
	public void Dispose()
	{
		lock (sync)
			foreach (var pattern in widgets)
				pattern.Changed -= Pattern_Changed;
	}
}
