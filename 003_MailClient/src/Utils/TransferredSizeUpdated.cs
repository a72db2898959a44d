/*
 * An empty class; it declares no members, fields or behaviour.
 */
namespace MailClient.Utils;

public class TransferredSizeUpdated
{
}
