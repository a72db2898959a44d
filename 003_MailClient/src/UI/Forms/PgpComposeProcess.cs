using System.Windows.Forms;
using MailClient.Security;
using MailClient.UI.Security;

namespace MailClient.UI.Forms;

/// <summary>
/// The PGP side of signing and encrypting a message composed in a window: it asks for passphrases
/// through the window's interaction and the program's passphrase source. Disposed with the window.
/// </summary>
public class PgpComposeProcess : IDisposable
{
	private IWin32Window? owner;
	private IPassphraseSourceUIInteraction? passphraseInteraction;

	public PgpComposeProcess(IWin32Window owner, IPassphraseSourceUIInteraction passphraseInteraction, SecurityManager securityManager, MailClient.Settings.Settings settings, PassphraseSource passphraseSource)
	{
		this.owner = owner;
		this.passphraseInteraction = passphraseInteraction;
		SecurityManager = securityManager;
		Settings = settings;
		PassphraseSource = passphraseSource;
	}

	public SecurityManager SecurityManager { get; }

	public MailClient.Settings.Settings Settings { get; }

	public PassphraseSource PassphraseSource { get; }

	/// <summary>The window composing the message; null once disposed.</summary>
	public IWin32Window? Owner => owner;

	/// <summary>Where passphrases are asked for; null once disposed.</summary>
	public IPassphraseSourceUIInteraction? PassphraseInteraction => passphraseInteraction;

	/// <summary>Lets go of the window, so no passphrase is asked for on it after it closed.</summary>
	public void Dispose()
	{
		owner = null;
		passphraseInteraction = null;
	}
}
