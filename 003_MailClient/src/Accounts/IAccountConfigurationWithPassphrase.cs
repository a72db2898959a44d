namespace MailClient.Accounts;

/// <summary>A chat account configuration with an end-to-end encryption passphrase.</summary>
public interface IAccountConfigurationWithPassphrase
{
	PassphraseConfiguration Passphrase { get; set; }
}
