/*
 * Clears chat end-to-end passphrases once they are more than five minutes old, but only while the
 * remember policy is ActiveClient. A PeriodicTimer created in the constructor drives a background
 * loop that does the clearing. Initialize subscribes to changes of the remember setting and sets
 * the tick period: five seconds under ActiveClient, five minutes otherwise. On each policy change,
 * every account configuration that has a passphrase is rebuilt so that its remember flag is true
 * only under Permanently, and the period is set again.
 */
using MailClient.Accounts;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MailClient.Security
{
	public class EndToEndEncryptionKeyManager : IDisposable
	{
		#region Private Fields

		private PeriodicTimer timer;

		#endregion Private Fields

		#region Public Constructors

		public EndToEndEncryptionKeyManager()
		{
			// The loop starts right away with a five-minute period; Initialize or a policy change
			// shortens it to five seconds when ActiveClient is chosen.
			timer = new PeriodicTimer(TimeSpan.FromMinutes(5));

			// The task is discarded, not awaited. The loop ends when WaitForNextTickAsync returns
			// false after Dispose, and any exception inside it ends the loop silently.
			_ = CheckPassphraseValidity();
		}
		#endregion Public Constructors

		#region Public Methods

		public void Initialize()
		{
			Program.Settings.ChatEndToEndPassphraseRememberChanged += OnChatEndToEndPassphraseRememberChanged;

			if (Program.Settings.ChatEndToEndPassphraseRemember == PassphraseStoragePolicy.ActiveClient)
			{
				timer.Period = TimeSpan.FromSeconds(5);
			}
			else
			{
				timer.Period = TimeSpan.FromMinutes(5);
			}
		}

		public void Dispose()
		{
			timer.Dispose();
		}

		public void UpdateChatEndToEndPassphrases()
		{
			foreach (var configuration in Program.AccountManager.AccountConfigurations.OfType<IAccountConfigurationWithPassphrase>())
			{
				if (Program.Settings.ChatEndToEndPassphraseRemember == PassphraseStoragePolicy.Permanently)
				{
					// The passphrase text is kept as it is; only the second constructor argument
					// changes, true under Permanently and false for every other policy.
					configuration.Passphrase = new PassphraseConfiguration(configuration.Passphrase.Passphrase, true);
				}
				else
				{
					configuration.Passphrase = new PassphraseConfiguration(configuration.Passphrase.Passphrase, false);
				}
			}

			if (Program.Settings.ChatEndToEndPassphraseRemember == PassphraseStoragePolicy.ActiveClient)
			{
				timer.Period = TimeSpan.FromSeconds(5);
			}
			else
			{
				timer.Period = TimeSpan.FromMinutes(5);
			}
		}

		#endregion Public Methods

		#region Private Methods

		private async Task CheckPassphraseValidity()
		{
			try
			{
				while (await timer.WaitForNextTickAsync())
				{
					// Under any other policy the loop keeps ticking but does nothing, so switching
					// back to ActiveClient resumes clearing without a restart.
					if (Program.Settings.ChatEndToEndPassphraseRemember != PassphraseStoragePolicy.ActiveClient)
					{
						continue;
					}

					foreach (var configuration in Program.AccountManager.AccountConfigurations.OfType<IAccountConfigurationWithPassphrase>())
					{
						// Skips passphrases that are already clear or younger than five minutes.
						// For example, one created 3 minutes ago survives this tick, while one
						// created 6 minutes ago is cleared.
						if (configuration.Passphrase.IsClear || DateTime.UtcNow - configuration.Passphrase.Created < TimeSpan.FromMinutes(5))
						{
							continue;
						}

						// Replaces the passphrase with an empty, non-remembered one. The running
						// IM account with the same ConfigurationUID, if any, is then told to drop
						// its copy.
						configuration.Passphrase = new PassphraseConfiguration(MailClient.Common.UI.Sensitive.None, false);
						if (Program.AccountManager.Accounts.FirstOrDefault(a => a.Configuration.ConfigurationUID == ((IAccountConfiguration)configuration).ConfigurationUID) is IIMAccount imAccount)
						{
							imAccount.ClearPassphrase();
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnChatEndToEndPassphraseRememberChanged(object sender, EventArgs e)
		{
			UpdateChatEndToEndPassphrases();
		}

		#endregion Private Methods
	}
}
