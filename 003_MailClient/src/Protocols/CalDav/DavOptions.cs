namespace MailClient.Protocols.CalDav;

public enum DavOptions
{
	AddressBookServerMask,
	Calendar,
	CalendarServerMask,
	CardDav,
}
