/*
 * Interprets a parsed SieveScript against one MimeMessage and returns the actions the script asks
 * for, without carrying any of them out. Run walks the commands in order and tracks the outcome of
 * an if/elsif chain, so that elsif and else know whether an earlier branch ran. RunAction turns
 * action commands into ISieveAction objects and marks the shared State as Disposed when an action
 * cancels the implicit keep. Evaluate computes tests; for header, address, envelope and body tests
 * it extracts the values and hands them with the keys to Match, where the comparator and the match
 * type decide. When nothing disposed of the message, a KeepAction is put first.
 */
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace MailClient.Filters.Sieve;

/// <summary>
/// Runs a Sieve script (RFC 5228 with fileinto, copy, imap4flags, body, regex, reject) against a
/// message and tells which actions the script asks for. When no action disposes of the message,
/// the implicit keep is among them.
/// </summary>
public static class SieveInterpreter
{
	/// <summary>
	/// Each call gets a new State, so one parsed script can be run for many messages. For example,
	/// "fileinto :copy "A";" gives [keep, fileinto A with copy], while "discard;" gives only
	/// [discard].
	/// </summary>
	public static IReadOnlyList<ISieveAction> Execute(SieveScript script, MimeMessage message, long size)
	{
		var state = new State(message, size);
		Run(script.Commands, state);
		if (!state.Disposed)
			state.Actions.Insert(0, new KeepAction());
		return state.Actions;
	}

	/// <summary>Runs the script as <see cref="Execute(SieveScript, MimeMessage, long)"/> does and also tells whether it ran a stop.</summary>
	public static IReadOnlyList<ISieveAction> Execute(SieveScript script, MimeMessage message, long size, out bool stopped)
	{
		var state = new State(message, size);
		Run(script.Commands, state);
		if (!state.Disposed)
			state.Actions.Insert(0, new KeepAction());
		stopped = state.Stopped;
		return state.Actions;
	}

	/// <summary>
	/// Per-run state shared by the recursive Run calls, so actions and a stop inside nested blocks
	/// are seen at the outer levels too.
	/// </summary>
	private sealed class State
	{
		public State(MimeMessage message, long size)
		{
			Message = message;
			Size = size;
		}

		public MimeMessage Message { get; }

		public long Size { get; }

		public List<ISieveAction> Actions { get; } = new List<ISieveAction>();

		/// <summary>Set once an action cancels the implicit keep.</summary>
		public bool Disposed { get; set; }

		/// <summary>
		/// Checked before each command at every nesting level, so a stop unwinds all enclosing
		/// blocks.
		/// </summary>
		public bool Stopped { get; set; }
	}

	private static void Run(IReadOnlyList<SieveScript.Command> commands, State state)
	{
		// Null means no if chain is open; any command other than elsif or else closes the chain.
		bool? previousTest = null;
		foreach (var command in commands)
		{
			if (state.Stopped)
				return;
			switch (command.Name)
			{
				// Accepted without checking the extensions it lists.
				case "require":
					previousTest = null;
					break;
				case "if":
					previousTest = RunConditional(command, state);
					break;
				case "elsif":
					if (previousTest == null)
						throw new FormatException("Sieve: elsif without if");
					// Once a branch has run, || skips the later elsif tests and the chain stays
					// true, so the else is skipped too.
					previousTest = previousTest.Value || RunConditional(command, state);
					break;
				case "else":
					if (previousTest == null)
						throw new FormatException("Sieve: else without if");
					if (!previousTest.Value)
						Run(command.Block ?? Array.Empty<SieveScript.Command>(), state);
					previousTest = null;
					break;
				default:
					previousTest = null;
					RunAction(command, state);
					break;
			}
		}
	}

	/// <summary>
	/// Requires exactly one test, runs the block only when the test is true, and returns the result
	/// for the elsif and else that follow.
	/// </summary>
	private static bool RunConditional(SieveScript.Command command, State state)
	{
		if (command.Tests.Count != 1)
			throw new FormatException("Sieve: " + command.Name + " needs one test");
		bool result = Evaluate(command.Tests[0], state.Message, state.Size);
		if (result)
			Run(command.Block ?? Array.Empty<SieveScript.Command>(), state);
		return result;
	}

	private static void RunAction(SieveScript.Command command, State state)
	{
		// Worked out for every command, though only fileinto and redirect use it.
		bool copy = HasTag(command.Arguments, "copy");
		switch (command.Name)
		{
			case "stop":
				state.Stopped = true;
				break;
			case "keep":
				state.Actions.Add(new KeepAction());
				// An explicit keep also cancels the implicit keep, so the keep is not added twice.
				state.Disposed = true;
				break;
			case "discard":
				state.Actions.Add(new DiscardAction());
				state.Disposed = true;
				break;
			case "reject":
			case "ereject":
				// reject and ereject become discards that carry the reason, which is the first
				// string of the last string list.
				state.Actions.Add(new DiscardAction(command.Name, FirstString(command)));
				state.Disposed = true;
				break;
			case "fileinto":
				state.Actions.Add(new FileIntoAction(FirstString(command), copy));
				// Flags from :flags become a separate addflag action right after the fileinto.
				var flagTag = TagValue(command.Arguments, "flags");
				if (flagTag != null)
					state.Actions.Add(new FlagAction("addflag", SplitFlags(flagTag)));
				if (!copy)
					state.Disposed = true;
				break;
			case "redirect":
				state.Actions.Add(new RedirectAction(FirstString(command), copy));
				if (!copy)
					state.Disposed = true;
				break;
			case "setflag":
			case "addflag":
			case "removeflag":
				var lists = command.Arguments.Where(a => a.Strings != null).ToList();
				// With two lists the first names a variable; flags are always the last list.
				state.Actions.Add(new FlagAction(command.Name, SplitFlags(lists.LastOrDefault()?.Strings ?? Array.Empty<string>())));
				break;
			default:
				// Any other command, including unknown extensions, makes the whole run throw
				// NotSupportedException.
				throw new NotSupportedException("Sieve: unsupported command " + command.Name);
		}
	}

	/// <summary>
	/// A string may hold several flags separated by spaces: ["\\Seen \\Flagged", "\\Draft"] gives
	/// three flags.
	/// </summary>
	private static IReadOnlyList<string> SplitFlags(IEnumerable<string> flags) => flags.SelectMany(f => f.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToList();

	/// <summary>
	/// Takes the last string-list argument, so an earlier tagged list does not count: fileinto
	/// :flags "\\Seen" "Box" gives "Box".
	/// </summary>
	private static string FirstString(SieveScript.Command command)
	{
		var strings = command.Arguments.LastOrDefault(a => a.Strings != null)?.Strings;
		if (strings == null || strings.Count == 0)
			throw new FormatException("Sieve: " + command.Name + " needs a string");
		return strings[0];
	}

	private static bool HasTag(IReadOnlyList<SieveScript.Argument> arguments, string tag) => arguments.Any(a => a.Tag == tag);

	/// <summary>The string list that follows a tag (":flags [..]", ":comparator "..""), or null.</summary>
	private static IReadOnlyList<string>? TagValue(IReadOnlyList<SieveScript.Argument> arguments, string tag)
	{
		// Stops before the last argument, since a tag there has no value; the result is null when
		// the next argument is not a string list.
		for (int i = 0; i < arguments.Count - 1; i++)
		{
			if (arguments[i].Tag == tag)
				return arguments[i + 1].Strings;
		}
		return null;
	}

	/// <summary>The string lists that are not the value of a tag, in order.</summary>
	private static List<IReadOnlyList<string>> PositionalStrings(IReadOnlyList<SieveScript.Argument> arguments)
	{
		// Skips :comparator and :flags together with the value that follows each; other tags have
		// no Strings and so drop out on their own. For example, header :comparator "i;octet"
		// :contains "Subject" "x" gives [["Subject"], ["x"]].
		var result = new List<IReadOnlyList<string>>();
		for (int i = 0; i < arguments.Count; i++)
		{
			if (arguments[i].Tag is "comparator" or "flags")
			{
				i++;
				continue;
			}
			if (arguments[i].Strings != null)
				result.Add(arguments[i].Strings!);
		}
		return result;
	}

	/// <summary>
	/// allof and anyof stop at the first deciding test; an empty allof is true and an empty anyof
	/// is false.
	/// </summary>
	public static bool Evaluate(SieveScript.Test test, MimeMessage message, long size)
	{
		switch (test.Name)
		{
			case "true":
				return true;
			case "false":
				return false;
			case "not":
				// Single throws InvalidOperationException unless not wraps exactly one test.
				return !Evaluate(test.Tests.Single(), message, size);
			case "allof":
				return test.Tests.All(t => Evaluate(t, message, size));
			case "anyof":
				return test.Tests.Any(t => Evaluate(t, message, size));
			case "size":
				// The limit is the first numeric argument, and :over is checked before :under; for
				// example, :over 100K is true for a size of 102401.
				long limit = test.Arguments.FirstOrDefault(a => a.Number.HasValue)?.Number ?? throw new FormatException("Sieve: size needs a number");
				if (HasTag(test.Arguments, "over"))
					return size > limit;
				if (HasTag(test.Arguments, "under"))
					return size < limit;
				throw new FormatException("Sieve: size needs :over or :under");
			case "exists":
				// True only when every named header is present; exactly one positional list is
				// required.
				return PositionalStrings(test.Arguments).Single().All(name => message.Headers.Contains(name));
			case "header":
			{
				var lists = PositionalStrings(test.Arguments);
				// Header names match case-insensitively; every occurrence of a repeated header
				// contributes its own trimmed value.
				var values = lists[0].SelectMany(name => message.Headers.Where(h => string.Equals(h.Field, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value.Trim()));
				return Match(test.Arguments, values, lists[1]);
			}
			case "address":
			case "envelope":
			{
				var lists = PositionalStrings(test.Arguments);
				var values = lists[0].SelectMany(name => Addresses(message, name, test.Name == "envelope")).Select(a => AddressPart(test.Arguments, a));
				return Match(test.Arguments, values, lists[1]);
			}
			case "body":
			{
				var lists = PositionalStrings(test.Arguments);
				// Prefers the plain-text body, then the HTML body with its tags removed, then an
				// empty string.
				string body = message.TextBody ?? StripTags(message.HtmlBody) ?? string.Empty;
				var arguments = test.Arguments;
				// A body test compares with :contains unless the script says otherwise.
				if (!arguments.Any(a => a.Tag is "is" or "matches" or "regex"))
					arguments = arguments.Concat(new[] { new SieveScript.Argument("contains", null, null) }).ToList();
				// The whole body is a single value, and the keys are the last positional list.
				return Match(arguments, new[] { body }, lists.Last());
			}
			default:
				throw new NotSupportedException("Sieve: unsupported test " + test.Name);
		}
	}

	/// <summary>
	/// Each tag becomes a space so that the words on either side do not join, and entities are then
	/// decoded.
	/// </summary>
	private static string? StripTags(string? html) => html == null ? null : System.Net.WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " "));

	/// <summary>
	/// For envelope tests the parts come from headers: from is Sender when present, otherwise the
	/// From mailboxes, and to is To, Cc and Bcc together; any other part matches nothing. Header
	/// values that fail to parse as address lists are skipped.
	/// </summary>
	private static IEnumerable<MailboxAddress> Addresses(MimeMessage message, string header, bool envelope)
	{
		if (envelope)
		{
			switch (header.ToLowerInvariant())
			{
				case "from":
					if (message.Sender != null)
						return new[] { message.Sender };
					return message.From.Mailboxes;
				case "to":
					return message.To.Mailboxes.Concat(message.Cc.Mailboxes).Concat(message.Bcc.Mailboxes);
				default:
					return Enumerable.Empty<MailboxAddress>();
			}
		}
		var result = new List<MailboxAddress>();
		foreach (var h in message.Headers.Where(h => string.Equals(h.Field, header, StringComparison.OrdinalIgnoreCase)))
		{
			if (InternetAddressList.TryParse(h.Value, out InternetAddressList list))
				result.AddRange(list.Mailboxes);
		}
		return result;
	}

	private static string AddressPart(IReadOnlyList<SieveScript.Argument> arguments, MailboxAddress address)
	{
		string full = address.Address ?? string.Empty;
		int at = full.LastIndexOf('@');
		if (HasTag(arguments, "localpart"))
			return at < 0 ? full : full.Substring(0, at);
		if (HasTag(arguments, "domain"))
			return at < 0 ? string.Empty : full.Substring(at + 1);
		return full;
	}

	private static bool Match(IReadOnlyList<SieveScript.Argument> arguments, IEnumerable<string> values, IReadOnlyList<string> keys)
	{
		// Only i;octet is case-sensitive; the default, or any other comparator name, compares
		// case-insensitively.
		var comparator = TagValue(arguments, "comparator")?.FirstOrDefault() ?? "i;ascii-casemap";
		bool caseSensitive = string.Equals(comparator, "i;octet", StringComparison.OrdinalIgnoreCase);
		var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
		var options = caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
		// Returns true at the first value and key that match, so an empty list of values or keys
		// gives false; without a match-type tag the comparison is exact equality.
		foreach (string value in values)
		{
			foreach (string key in keys)
			{
				bool matched;
				if (HasTag(arguments, "contains"))
					matched = value.IndexOf(key, comparison) >= 0;
				else if (HasTag(arguments, "matches"))
					matched = Regex.IsMatch(value, WildcardToRegex(key), options | RegexOptions.Singleline);
				else if (HasTag(arguments, "regex"))
					matched = Regex.IsMatch(value, key, options);
				else
					matched = string.Equals(value, key, comparison);
				if (matched)
					return true;
			}
		}
		return false;
	}

	private static string WildcardToRegex(string pattern)
	{
		var sb = new StringBuilder("^");
		for (int i = 0; i < pattern.Length; i++)
		{
			char c = pattern[i];
			if (c == '\\' && i + 1 < pattern.Length)
				sb.Append(Regex.Escape(pattern[++i].ToString()));
			else if (c == '*')
				sb.Append(".*");
			else if (c == '?')
				sb.Append('.');
			else
				sb.Append(Regex.Escape(c.ToString()));
		}
		return sb.Append('$').ToString();
	}
}
