using System.Windows.Forms;
using MailClient.UI.Mail.Composing;

namespace MailClient.UI.Forms;

/// <summary>What signing and encrypting a composed message asks of the compose window: its owner for dialogs and its sign and encrypt buttons.</summary>
public class CryptoComposeProcessUIInteraction
{
	internal CryptoComposeProcessUIInteraction(IWin32Window owner, IComposeWindowEncryptionButtons buttons)
	{
		Owner = owner;
		Buttons = buttons;
	}

	public IWin32Window Owner { get; }

	internal IComposeWindowEncryptionButtons Buttons { get; }
}
