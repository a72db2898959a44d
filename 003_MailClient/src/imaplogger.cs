/*
 * Declares an entry check that returns false for any arguments, plus generated regexes for
 * timestamped log lines.
 */
using System.Text.RegularExpressions;
using MailClient.Utils;

namespace MailClient;

partial class ImapLogger
{
    public static bool TryRunAsImapLogger(string[] args)
    {
        return false;
    }

    [GeneratedRegex(@"^(?<time>\d\d:\d\d:\d\d\.\d{3})\|(?<thread>[0-9A-F]{3})\|")]
    private static partial Regex HeaderRegex();

    /// <summary>
    /// Captures a connection number, then a * marker, an A-number tag, a --- marker or a + marker,
    /// then the message.
    /// </summary>
    [GeneratedRegex(@"^(?<connection>\d+):\s+((?<notification>\*)|A(?<tag>\d+)|(?<debug>---)|(?<literal>\+))\s+(?<message>.*)")]
    private static partial Regex ConnectionMsgRegex();
}
