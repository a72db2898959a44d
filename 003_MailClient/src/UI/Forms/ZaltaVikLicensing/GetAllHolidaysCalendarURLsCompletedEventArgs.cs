/*
 * EventArgs subclass with no members of its own, so it carries no data.
 */
namespace MailClient.UI.Forms.ZaltaVikLicensing;

public class GetAllHolidaysCalendarURLsCompletedEventArgs : EventArgs
{
}
