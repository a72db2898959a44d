using System.Threading;

namespace MailClient.UI.Forms;

/// <summary>An account whose server can forward incoming messages to other addresses.</summary>
public interface IMailForwarderAccount
{
	/// <summary>The forwarding as the server has it now.</summary>
	Task<MailForwardingSettings> GetForwardingAsync(CancellationToken cancellationToken);

	/// <summary>Sets the forwarding on the server.</summary>
	Task SetForwardingAsync(MailForwardingSettings settings, CancellationToken cancellationToken);
}

/// <summary>The forwarding of an account's incoming messages.</summary>
public class MailForwardingSettings
{
	/// <summary>Whether incoming messages are forwarded.</summary>
	public bool Enabled { get; set; }

	/// <summary>The addresses the messages are forwarded to.</summary>
	public List<string> ForwardTo { get; set; } = new List<string>();

	/// <summary>Whether the account keeps a copy of each forwarded message.</summary>
	public bool KeepCopy { get; set; } = true;
}
