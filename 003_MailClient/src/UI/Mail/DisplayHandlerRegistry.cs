using System.Linq;

namespace MailClient.UI.Mail;

/// <summary>
/// Which handler shows which kind of message part: handlers are registered for a media type
/// ("text/html") or for a whole type ("text/*"); the exact type wins over the wildcard. The
/// program sets up one registry at start (<see cref="InitHandlerRegistry"/>).
/// </summary>
public class DisplayHandlerRegistry
{
	private readonly Dictionary<string, IDisplayHandler> handlers = new(StringComparer.OrdinalIgnoreCase);

	public DisplayHandlerRegistry(IEnumerable<(string MediaType, IDisplayHandler Handler)> handlers)
	{
		foreach (var (mediaType, handler) in handlers ?? Enumerable.Empty<(string, IDisplayHandler)>())
		{
			if (!string.IsNullOrEmpty(mediaType) && handler != null)
				this.handlers[mediaType] = handler;
		}
	}

	/// <summary>The registry in use; an empty one until the program sets it up.</summary>
	public static DisplayHandlerRegistry HandlerRegistry { get; private set; } = new DisplayHandlerRegistry(null);

	/// <summary>Sets the registry the program uses.</summary>
	public static void InitHandlerRegistry(DisplayHandlerRegistry registry)
	{
		HandlerRegistry = registry ?? throw new ArgumentNullException(nameof(registry));
	}

	/// <summary>The handler for a media type ("text/html"), then for its type ("text/*"), or null.</summary>
	public IDisplayHandler Get(string mediaType)
	{
		if (string.IsNullOrEmpty(mediaType))
			return null;
		if (handlers.TryGetValue(mediaType, out var handler))
			return handler;
		int slash = mediaType.IndexOf('/');
		if (slash > 0 && handlers.TryGetValue(mediaType.Substring(0, slash) + "/*", out handler))
			return handler;
		return null;
	}

	/// <summary>True when a handler (exact or wildcard) is registered for the media type.</summary>
	public bool CanDisplay(string mediaType) => Get(mediaType) != null;

	public IEnumerable<string> MediaTypes => handlers.Keys;
}
