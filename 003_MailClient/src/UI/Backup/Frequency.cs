/*
 * Lists backup intervals, from one day up to six months, in ascending order.
 */
namespace MailClient.UI.Backup
{
    public enum Frequency
    {
        Day1,
        Day3,
        Week1,
        Week2,
        Month1,
        Month2,
        Month3,
        Month6
    }
}
