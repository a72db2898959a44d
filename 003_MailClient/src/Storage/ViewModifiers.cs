namespace MailClient.Storage;

/// <summary>
/// Options of a view: whether a search may also ask the server.
/// </summary>
public class ViewModifiers
{
	public static ViewModifiers Default => new ViewModifiers { UseServerSearch = true };

	public static ViewModifiers NoServerSearch => new ViewModifiers { UseServerSearch = false };

	public bool UseServerSearch { get; set; }
}
