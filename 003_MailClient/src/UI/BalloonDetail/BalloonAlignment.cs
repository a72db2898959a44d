/*
 * Names the four sides a balloon can be aligned to.
 */
namespace MailClient.UI.BalloonDetail
{
    public enum BalloonAlignment
    {
        Top,
        Left,
        Bottom,
        Right
    }
}
