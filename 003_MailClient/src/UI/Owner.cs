/*
 * A static class that declares no members and holds no state.
 */
namespace MailClient.UI;

public static class Owner
{
}
