using MailClient.Mail;
using MailClient.Protocols.AI;

namespace MailClient.UI.Forms;

/// <summary>
/// A chat service of an AI provider that writes texts for the user.
/// </summary>
public interface IChatAIService
{
	/// <summary>The most tokens the service takes in one request.</summary>
	int MaxTokens { get; }

	/// <summary>
	/// Writes a reply of the given kind to a message, in the given language, piece by piece.
	/// </summary>
	IAsyncEnumerable<string> ComposeEmailReplyAsync(ReplyWithAI replyWithAI, string content, string language, string? additionalData, MailAddress? sendingAddress, CancellationToken cancellationToken);

	/// <summary>
	/// Rewrites a text as the instruction and tone ask, piece by piece.
	/// </summary>
	IAsyncEnumerable<string> RewriteTextAsync(string instruction, string text, string language, CancellationToken cancellationToken);
}
