/*
 * An empty class: it declares no members and holds no state.
 */
namespace MailClient.Emoji;

public class BalloonEmoji
{
}
