/*
 * Declares an interface with no members, so implementers need provide nothing.
 */
namespace MailClient.UI.Mail.Composing;

public interface IEnvelopeFactory
{
}
