/*
 * Declares TlsType with two members, SSL2 and StartTLS.
 */
namespace MailClient.UI.Forms;

public enum TlsType
{
	SSL2,
	StartTLS,
}
