using System.Windows.Forms;
using MailClient.UI.Mail.Composing;

namespace MailClient.UI.Forms;

/// <summary>What the S/MIME side of composing asks of the compose window: its owner for dialogs and its sign and encrypt buttons.</summary>
public class SmimeComposeProcessUIInteraction
{
	internal SmimeComposeProcessUIInteraction(IWin32Window owner, IComposeWindowEncryptionButtons buttons)
	{
		Owner = owner;
		Buttons = buttons;
	}

	public IWin32Window Owner { get; }

	internal IComposeWindowEncryptionButtons Buttons { get; }
}
