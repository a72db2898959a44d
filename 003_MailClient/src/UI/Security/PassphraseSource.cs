using System.Security;

namespace MailClient.UI.Security;

/// <summary>
/// Gives the passwords of private keys: a password that opened a key is remembered (in memory,
/// for this session) and given again without asking; otherwise the user is asked. A password that
/// turned out wrong is forgotten.
/// </summary>
public class PassphraseSource
{
	private readonly object sync = new object();
	private readonly Dictionary<long, string> remembered = new Dictionary<long, string>();
	private readonly Dictionary<long, string> pending = new Dictionary<long, string>();

	/// <summary>
	/// Fills in the password of the key of <paramref name="args"/>: a remembered one, or (when
	/// <paramref name="showPasswordDialog"/>) the one the user enters; cancels the request when
	/// there is none.
	/// </summary>
	public async Task GetPassphraseAsync(PassphraseRequestEventArgs args, IPassphraseSourceUIInteraction interaction, bool showPasswordDialog)
	{
		if (args == null)
			throw new ArgumentNullException(nameof(args));

		if (!args.Retry)
		{
			lock (sync)
			{
				if (remembered.TryGetValue(args.KeyId, out string known))
				{
					args.Passphrase = known;
					args.Cancel = false;
					return;
				}
			}
		}
		else
		{
			Forget(args.KeyId);
		}

		string passphrase = null;
		if (interaction != null)
			passphrase = await interaction.AskForPasswordAsync(showPasswordDialog, args.UserId, args.KeyId).ConfigureAwait(true);

		if (passphrase == null)
		{
			args.Cancel = true;
			return;
		}
		args.Passphrase = passphrase;
		args.Cancel = false;
		lock (sync)
			pending[args.KeyId] = passphrase;
	}

	/// <summary>Remembers a password that opened its key, or forgets one that did not.</summary>
	public void ProcessPassphraseValidated(PassphraseValidatedEventArgs e)
	{
		if (e == null)
			return;
		lock (sync)
		{
			pending.Remove(e.KeyId);
			if (e.IsValid && e.Passphrase != null)
				remembered[e.KeyId] = e.Passphrase;
			else
				remembered.Remove(e.KeyId);
		}
	}

	/// <summary>Forgets the password of a key.</summary>
	public void Forget(long keyId)
	{
		lock (sync)
		{
			remembered.Remove(keyId);
			pending.Remove(keyId);
		}
	}

	/// <summary>Forgets every password (when the application locks or closes).</summary>
	public void Clear()
	{
		lock (sync)
		{
			remembered.Clear();
			pending.Clear();
		}
	}
}
