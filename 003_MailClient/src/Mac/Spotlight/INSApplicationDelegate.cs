namespace MailClient.Mac.Spotlight;

/// <summary>An application delegate: the native object the application's events go to.</summary>
public interface INSApplicationDelegate
{
	nint Handle { get; }
}
