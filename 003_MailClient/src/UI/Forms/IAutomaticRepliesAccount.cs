using System.Threading;

namespace MailClient.UI.Forms;

/// <summary>
/// An account whose server answers incoming messages by itself while the user is away
/// ("automatic replies", "out of office", "vacation").
/// </summary>
public interface IAutomaticRepliesAccount
{
	/// <summary>The automatic replies as the server has them now.</summary>
	Task<AutomaticRepliesSettings> GetAutomaticRepliesAsync(CancellationToken cancellationToken);

	/// <summary>Sets the automatic replies on the server.</summary>
	Task SetAutomaticRepliesAsync(AutomaticRepliesSettings settings, CancellationToken cancellationToken);

	/// <summary>Whether the server can reply differently to people outside the user's organization.</summary>
	bool SupportsExternalReplies { get; }
}

/// <summary>Who outside the user's organization gets the automatic reply.</summary>
public enum AutomaticRepliesAudience
{
	/// <summary>Nobody outside the organization.</summary>
	None,
	/// <summary>Only the user's contacts.</summary>
	Known,
	/// <summary>Everybody.</summary>
	All,
}

/// <summary>The automatic replies of an account.</summary>
public class AutomaticRepliesSettings
{
	/// <summary>Whether the server replies automatically.</summary>
	public bool Enabled { get; set; }

	/// <summary>Whether the replies are limited to <see cref="Start"/> – <see cref="End"/>.</summary>
	public bool Scheduled { get; set; }

	/// <summary>When the replies start (local time), when <see cref="Scheduled"/>.</summary>
	public DateTime Start { get; set; }

	/// <summary>When the replies end (local time), when <see cref="Scheduled"/>.</summary>
	public DateTime End { get; set; }

	/// <summary>The subject of the reply (servers without subjects ignore it).</summary>
	public string Subject { get; set; } = string.Empty;

	/// <summary>The reply (plain text) to people of the organization, or to everybody when the server makes no difference.</summary>
	public string Message { get; set; } = string.Empty;

	/// <summary>Who outside the organization gets a reply.</summary>
	public AutomaticRepliesAudience ExternalAudience { get; set; } = AutomaticRepliesAudience.All;

	/// <summary>The reply (plain text) to people outside the organization.</summary>
	public string ExternalMessage { get; set; } = string.Empty;
}
