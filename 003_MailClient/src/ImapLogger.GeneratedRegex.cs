using System.Text.RegularExpressions;

namespace MailClient;

/// <summary>
/// The other parts of ImapLogger's [GeneratedRegex] methods (on .NET Framework no generator writes them).
/// </summary>
partial class ImapLogger
{
	private static partial Regex HeaderRegex() => GeneratedRegexAttribute.RegexFor(typeof(ImapLogger), nameof(HeaderRegex));

	private static partial Regex ConnectionMsgRegex() => GeneratedRegexAttribute.RegexFor(typeof(ImapLogger), nameof(ConnectionMsgRegex));
}
