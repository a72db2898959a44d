namespace MailClient.UI.Forms;

public enum XMPPTrace
{
	TraceVerbose,
}
