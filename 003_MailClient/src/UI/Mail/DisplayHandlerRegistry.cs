namespace MailClient.UI.Mail;

/// <summary>
/// The display handlers by media type ("text/html", or "text/*" for a whole type).
/// </summary>
public class DisplayHandlerRegistry
{
	private readonly List<(string MediaType, IDisplayHandler Handler)> handlers;

	public DisplayHandlerRegistry(IEnumerable<(string, IDisplayHandler)> handlers)
	{
		this.handlers = handlers.Select(h => (h.Item1, h.Item2)).ToList();
	}

	/// <summary>
	/// The registry the program uses (set at start).
	/// </summary>
	public static DisplayHandlerRegistry? HandlerRegistry { get; private set; }

	public static void InitHandlerRegistry(DisplayHandlerRegistry registry) => HandlerRegistry = registry;

	/// <summary>
	/// The handler of the media type: the one registered for it, else the one for its whole type;
	/// null when none is.
	/// </summary>
	public IDisplayHandler? Get(string mediaType)
	{
		foreach (var (type, handler) in handlers)
		{
			if (string.Equals(type, mediaType, StringComparison.OrdinalIgnoreCase))
				return handler;
		}
		int slash = mediaType.IndexOf('/');
		string wildcard = (slash < 0 ? mediaType : mediaType.Substring(0, slash)) + "/*";
		foreach (var (type, handler) in handlers)
		{
			if (string.Equals(type, wildcard, StringComparison.OrdinalIgnoreCase))
				return handler;
		}
		return null;
	}
}
