/*
 * Finds a server endpoint in an account configuration through reflection, trying public instance
 * properties under several common names. The same lookup decides whether a configuration can be
 * tested and, at test time, where the tester connects. The tester opens a TCP connection within a
 * time limit, adds a TLS handshake when asked, and turns timeouts, cancellation, socket, I/O and
 * authentication errors into result codes.
 */
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Protocols;

namespace MailClient.UI.Controls;

/// <summary>
/// Creates the testers of account configurations. A configuration is testable when it names the
/// server it connects to (a host name and a port); its tester connects to that server (with TLS
/// when the configuration asks for it).
/// </summary>
public static class ConfigurationTesterFactory
{
	/// <summary>
	/// Tried in this order, and the first property holding a non-empty string wins, so "Server"
	/// beats "Host" when both are set.
	/// </summary>
	private static readonly string[] hostProperties = { "Server", "Host", "HostName", "ServerName", "ServerAddress" };
	/// <summary>
	/// The first of these that is a bool decides TLS, even when it is false. When none is found,
	/// TLS is not used.
	/// </summary>
	private static readonly string[] tlsProperties = { "UseSsl", "UseSSL", "Ssl", "UseTls", "UseTLS" };

	/// <summary>
	/// Whether the configuration names a server that can be tested.
	/// </summary>
	public static bool IsTestableConfiguration(IAccountConfiguration? configuration)
	{
		// A null configuration is never testable, and the reflection lookup is skipped for it.
		return configuration != null && GetEndpoint(configuration, out _, out _, out _);
	}

	/// <summary>
	/// The tester of the configuration.
	/// </summary>
	public static IConfigurationTester GetConfigurationTester(IAccountConfiguration configuration, MailAddress address, string productName, string productVersion, IAppInteractionController interactionController)
	{
		// The arguments are not used. Each call gives a new tester whose Timeout is 0, so the
		// 15-second default applies until it is set.
		return new ServerConfigurationTester();
	}

	private static bool GetEndpoint(IAccountConfiguration configuration, out string host, out int port, out bool useTls)
	{
		host = string.Empty;
		port = 0;
		useTls = false;
		Type type = configuration.GetType();
		foreach (string name in hostProperties)
		{
			if (type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(configuration) is string value && value.Length > 0)
			{
				host = value;
				break;
			}
		}
		// Only an int property named exactly "Port" counts. Anything else leaves the port at 0,
		// and the endpoint is then unusable.
		if (type.GetProperty("Port", BindingFlags.Public | BindingFlags.Instance)?.GetValue(configuration) is int configuredPort)
			port = configuredPort;
		foreach (string name in tlsProperties)
		{
			if (type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(configuration) is bool tls)
			{
				useTls = tls;
				break;
			}
		}
		// Needs a host and a port from 1 to 65535, so a host with port 0 is not testable.
		return host.Length > 0 && port > 0 && port < 65536;
	}

	/// <summary>
	/// Connects to the server of the configuration.
	/// </summary>
	private sealed class ServerConfigurationTester : IConfigurationTester
	{
		private const int DefaultTimeout = 15000;

		public int Timeout { get; set; }

		public IAccountConfiguration GetTestConfiguration(IBindingAccountConfiguration? bindingConfiguration, IAccountConfiguration configuration)
		{
			return configuration;
		}

		public async Task<ConfigurationTestResult> TestConfigurationAsync(IAccountConfiguration configuration, CancellationToken cancellationToken)
		{
			if (!GetEndpoint(configuration, out string host, out int port, out bool useTls))
				return new ConfigurationTestResult(ConfigurationTestResultCode.GeneralFailure);
			using (var client = new TcpClient())
			{
				try
				{
					Task connect = client.ConnectAsync(host, port);
					// The delay races the connect. If the token is cancelled, the canceled delay
					// wins WhenAny without throwing, and the result is ServerNotResponding.
					Task finished = await Task.WhenAny(connect, Task.Delay(Timeout > 0 ? Timeout : DefaultTimeout, cancellationToken)).ConfigureAwait(false);
					// A connect that failed also finishes first. Connected is then false, so it
					// reports ServerNotResponding without the error message.
					if (finished != connect || !client.Connected)
						return new ConfigurationTestResult(ConfigurationTestResultCode.ServerNotResponding);
					await connect.ConfigureAwait(false);
					if (useTls)
					{
						// Passing false means disposing the SslStream also closes the network
						// stream. A failed handshake raises AuthenticationException, which becomes
						// GeneralFailure.
						using (var ssl = new SslStream(client.GetStream(), false))
							await ssl.AuthenticateAsClientAsync(host).ConfigureAwait(false);
					}
					return new ConfigurationTestResult(ConfigurationTestResultCode.Success);
				}
				catch (OperationCanceledException)
				{
					return new ConfigurationTestResult(ConfigurationTestResultCode.GeneralFailure);
				}
				catch (SocketException ex)
				{
					return new ConfigurationTestResult(ConfigurationTestResultCode.ServerNotResponding, ex.Message);
				}
				catch (Exception ex) when (ex is IOException || ex is System.Security.Authentication.AuthenticationException)
				{
					return new ConfigurationTestResult(ConfigurationTestResultCode.GeneralFailure, ex.Message);
				}
			}
		}

		public void ApplyTestConfiguration(IBindingAccountConfiguration? bindingConfiguration, IAccountConfiguration testedConfiguration, IAccountConfiguration account)
		{
			// Only the credentials are copied back, and only when the tested object is a different
			// instance from the account's configuration.
			if (!ReferenceEquals(testedConfiguration, account))
				account.Credentials = testedConfiguration.Credentials;
		}
	}
}
