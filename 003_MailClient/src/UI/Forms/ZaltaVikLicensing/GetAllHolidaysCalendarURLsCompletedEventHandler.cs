/*
 * Declares the handler type for the completion event of the all-holidays-calendar URL request.
 */
namespace MailClient.UI.Forms.ZaltaVikLicensing
{
    public delegate void GetAllHolidaysCalendarURLsCompletedEventHandler(object sender, GetAllHolidaysCalendarURLsCompletedEventArgs e);
}
