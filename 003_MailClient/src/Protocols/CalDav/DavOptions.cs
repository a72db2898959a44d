namespace MailClient.Protocols.CalDav;

/// <summary>What a WebDAV account takes from its server: calendars (CalDAV), address books (CardDAV).</summary>
[Flags]
public enum DavOptions
{
	None = 0,
	Calendar = 1,
	CardDav = 2,
	CalendarServerMask = Calendar,
	AddressBookServerMask = CardDav,
}
