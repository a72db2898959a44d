using System.Linq;
using System.Text;
using MailClient.Filters.UserRules;
using MailClient.UI.Forms;

namespace MailClient.UI.Mail;

/// <summary>
/// The blocked senders: addresses ("someone@example.com") and domains ("@example.com") whose
/// messages go to the junk folder as they arrive. They are kept as one local rule of the block
/// list kind: its Sieve script does the filing, its serialized form is the list itself, one entry
/// per line.
/// </summary>
public static class BlockList
{
	public const string RuleName = "Blocked senders";
	public const string JunkFolderName = "Junk";

	private static RuleManager Rules => Program.MailFilterManager.UserRules;

	private static LocalRule FindRule() => Rules.GetRules().FirstOrDefault(r => r.Type == RuleType.BlacklistAddresses);

	/// <summary>The blocked addresses and domains.</summary>
	public static IReadOnlyList<string> Entries => Parse(FindRule()?.Serialized);

	/// <summary>True when the address, or its domain, is blocked.</summary>
	public static bool IsBlocked(string address)
	{
		if (string.IsNullOrEmpty(address))
			return false;
		var entries = Entries;
		string domain = "@" + address.Substring(address.LastIndexOf('@') + 1);
		return entries.Contains(address, StringComparer.OrdinalIgnoreCase) || entries.Contains(domain, StringComparer.OrdinalIgnoreCase);
	}

	public static void Add(IEnumerable<string> entries)
	{
		var list = Entries.ToList();
		foreach (var entry in entries ?? Enumerable.Empty<string>())
		{
			string value = entry?.Trim();
			if (!string.IsNullOrEmpty(value) && !list.Contains(value, StringComparer.OrdinalIgnoreCase))
				list.Add(value);
		}
		Save(list);
	}

	public static void Remove(IEnumerable<string> entries)
	{
		var removed = new HashSet<string>((entries ?? Enumerable.Empty<string>()).Select(e => e?.Trim()).Where(e => !string.IsNullOrEmpty(e)), StringComparer.OrdinalIgnoreCase);
		if (removed.Count == 0)
			return;
		Save(Entries.Where(e => !removed.Contains(e)).ToList());
	}

	/// <summary>Replaces the rule by one for the list (none for an empty list).</summary>
	private static void Save(IReadOnlyList<string> entries)
	{
		var existing = FindRule();
		var current = Parse(existing?.Serialized);
		if (current.Count == entries.Count && !current.Except(entries, StringComparer.OrdinalIgnoreCase).Any())
			return;
		if (existing != null)
			Rules.DeleteRule(existing);
		if (entries.Count == 0)
			return;
		Rules.CreateRule(RuleName, true, RuleInvocation.Receive, ToSieve(entries), RuleScope.All, null, RuleType.BlacklistAddresses,
			string.Join("\n", entries), 1);
	}

	private static IReadOnlyList<string> Parse(string serialized)
		=> (serialized ?? string.Empty).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToList();

	/// <summary>The Sieve script (RFC 5228) that files messages from the blocked senders into the junk folder.</summary>
	public static string ToSieve(IEnumerable<string> entries)
	{
		var addresses = entries.Where(e => !e.StartsWith("@", StringComparison.Ordinal)).ToList();
		var domains = entries.Where(e => e.StartsWith("@", StringComparison.Ordinal)).Select(e => e.Substring(1)).ToList();
		var script = new StringBuilder("require [\"fileinto\"];\r\n");
		void AppendTest(string comparator, IReadOnlyList<string> values)
		{
			script.Append("if address ").Append(comparator).Append(" :is \"from\" [")
				.Append(string.Join(", ", values.Select(v => "\"" + v.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")))
				.Append("] {\r\n\tfileinto \"").Append(JunkFolderName).Append("\";\r\n\tstop;\r\n}\r\n");
		}
		if (addresses.Count > 0)
			AppendTest(":all", addresses);
		if (domains.Count > 0)
			AppendTest(":domain", domains);
		return script.ToString();
	}
}
