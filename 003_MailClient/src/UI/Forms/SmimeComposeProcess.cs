using MailClient.Security;

namespace MailClient.UI.Forms;

/// <summary>The S/MIME side of signing and encrypting a message composed in a window.</summary>
public class SmimeComposeProcess
{
	public SmimeComposeProcess(SmimeComposeProcessUIInteraction interaction, SecurityManager securityManager)
	{
		Interaction = interaction;
		SecurityManager = securityManager;
	}

	public SmimeComposeProcessUIInteraction Interaction { get; }

	public SecurityManager SecurityManager { get; }
}
