namespace MailClient.UI.Mail;

/// <summary>The display handlers by media type ("text/plain", or "text/*" for every text type).</summary>
public class DisplayHandlerRegistry
{
	private readonly Dictionary<string, IDisplayHandler> handlers = new Dictionary<string, IDisplayHandler>(StringComparer.OrdinalIgnoreCase);

	public DisplayHandlerRegistry((string MediaType, IDisplayHandler Handler)[] handlers)
	{
		foreach (var (mediaType, handler) in handlers)
			this.handlers[mediaType] = handler;
	}

	/// <summary>The registry of the application (set by InitHandlerRegistry at startup).</summary>
	public static DisplayHandlerRegistry HandlerRegistry { get; private set; }

	public static void InitHandlerRegistry(DisplayHandlerRegistry registry) => HandlerRegistry = registry;

	/// <summary>The handler of the media type, else of its top-level type ("type/*"), else null.</summary>
	public IDisplayHandler? Get(string mediaType)
	{
		if (handlers.TryGetValue(mediaType, out var handler))
			return handler;
		int slash = mediaType.IndexOf('/');
		if (slash > 0 && handlers.TryGetValue(mediaType.Substring(0, slash) + "/*", out handler))
			return handler;
		return null;
	}
}
