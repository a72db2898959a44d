namespace MailClient.UI.Forms;

public enum AIInstruction
{
	Custom,
}
