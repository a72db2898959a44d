/*
 * Declares an empty public class that holds no state and defines no members.
 */
namespace MailClient.UI.BalloonDetail;

public class ControlBalloonDetailMember
{
}
