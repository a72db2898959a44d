// Stand-in for the UTTypes of macOS (UniformTypeIdentifiers): the system's well-known types.
namespace Foundation;

public static class UTTypes
{
	public static UTType Data => UTType.Data;

	public static UTType Pdf => UTType.Pdf;

	public static UTType EmailMessage => UTType.EmailMessage;

	public static UTType VCard => UTType.VCard;

	public static UTType CalendarEvent => UTType.CalendarEvent;
}
