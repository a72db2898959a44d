using MailClient.Storage.Widget;

namespace MailClient.Widget;

/// <summary>
/// One widget the user set up: a web page or an RSS feed, shown on the widget view when enabled.
/// </summary>
public class WidgetPattern
{
	private string name;
	private string title;
	private string properties;
	private bool enabled = true;

	public WidgetPattern(string name, string title, WidgetType type, string properties)
	{
		this.name = name;
		this.title = title;
		Type = type;
		this.properties = properties;
	}

	/// <summary>Raised when a stored property changes, so the list can save itself.</summary>
	public event EventHandler? Changed;

	public string Name
	{
		get => name;
		set => Set(ref name, value);
	}

	public string Title
	{
		get => title;
		set => Set(ref title, value);
	}

	public WidgetType Type { get; }

	/// <summary>The address of the page or the feed.</summary>
	public string Properties
	{
		get => properties;
		set => Set(ref properties, value);
	}

	public bool Enabled
	{
		get => enabled;
		set => Set(ref enabled, value);
	}

	private void Set<T>(ref T field, T value)
	{
		if (EqualityComparer<T>.Default.Equals(field, value))
			return;
		field = value;
		Changed?.Invoke(this, EventArgs.Empty);
	}
}
