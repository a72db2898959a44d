using MailClient.Accounts;

namespace MailClient.UI.Controls;

/// <summary>
/// Tests whether the server of an account configuration answers (and accepts the credentials).
/// </summary>
public interface IConfigurationTester
{
	/// <summary>
	/// Milliseconds a test waits for the server; 0 for the default.
	/// </summary>
	int Timeout { get; set; }

	/// <summary>
	/// The configuration to test for an account (of a binding account, or null).
	/// </summary>
	IAccountConfiguration GetTestConfiguration(IBindingAccountConfiguration? bindingConfiguration, IAccountConfiguration configuration);

	/// <summary>
	/// Tests the configuration.
	/// </summary>
	Task<ConfigurationTestResult> TestConfigurationAsync(IAccountConfiguration configuration, CancellationToken cancellationToken);

	/// <summary>
	/// Writes a tested (or discovered) configuration back to the account.
	/// </summary>
	void ApplyTestConfiguration(IBindingAccountConfiguration? bindingConfiguration, IAccountConfiguration testedConfiguration, IAccountConfiguration account);
}
