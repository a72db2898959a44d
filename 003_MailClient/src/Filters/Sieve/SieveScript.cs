/*
 * Parses Sieve script text into a tree of Command, Test and Argument objects that SieveInterpreter
 * walks. A single-use Parser keeps a position in the text; its reading methods skip whitespace and
 * comments (through Peek or SkipWhiteSpace) before looking at the next character, then move
 * position past what they consumed. A command is read as an identifier, its arguments, an optional
 * test or parenthesised test list, and then ';' or a '{' block that is parsed recursively. Only
 * the syntax is checked here: command and test names are not validated. Errors throw
 * FormatException naming the line of the current position.
 */
using System.Globalization;
using System.Text;

namespace MailClient.Filters.Sieve;

/// <summary>
/// A Sieve script (RFC 5228) read into its commands: each command has its arguments (tags,
/// numbers, string lists), its tests and, for control commands, a block of commands.
/// </summary>
public sealed class SieveScript
{
	/// <summary>
	/// Private, so instances come only from Parse.
	/// </summary>
	private SieveScript(IReadOnlyList<Command> commands)
	{
		Commands = commands;
	}

	public IReadOnlyList<Command> Commands { get; }

	/// <summary>An argument: a tag (":is"), a number, or a string list (one string is a list of one).</summary>
	public sealed class Argument
	{
		public Argument(string? tag, long? number, IReadOnlyList<string>? strings)
		{
			Tag = tag;
			Number = number;
			Strings = strings;
		}

		/// <summary>The tag without its colon, in lower case.</summary>
		public string? Tag { get; }

		public long? Number { get; }

		public IReadOnlyList<string>? Strings { get; }
	}

	/// <summary>A test: its name (lower case), arguments and nested tests (allof, anyof, not).</summary>
	public sealed class Test
	{
		public Test(string name, IReadOnlyList<Argument> arguments, IReadOnlyList<Test> tests)
		{
			Name = name;
			Arguments = arguments;
			Tests = tests;
		}

		public string Name { get; }

		public IReadOnlyList<Argument> Arguments { get; }

		public IReadOnlyList<Test> Tests { get; }
	}

	/// <summary>A command: its name (lower case), arguments, tests, and block (null when it has none).</summary>
	public sealed class Command
	{
		public Command(string name, IReadOnlyList<Argument> arguments, IReadOnlyList<Test> tests, IReadOnlyList<Command>? block)
		{
			Name = name;
			Arguments = arguments;
			Tests = tests;
			Block = block;
		}

		public string Name { get; }

		public IReadOnlyList<Argument> Arguments { get; }

		public IReadOnlyList<Test> Tests { get; }

		public IReadOnlyList<Command>? Block { get; }
	}

	/// <summary>Reads a script; throws FormatException (with the line) when it is not valid Sieve.</summary>
	public static SieveScript Parse(string text)
	{
		// Null text is read as empty, which gives a script with no commands.
		var parser = new Parser(text ?? string.Empty);
		var commands = parser.ParseCommands(topLevel: true);
		return new SieveScript(commands);
	}

	private sealed class Parser
	{
		private readonly string text;
		private int position;

		public Parser(string text)
		{
			this.text = text;
		}

		private FormatException Error(string message)
		{
			int line = 1;
			for (int i = 0; i < position && i < text.Length; i++)
			{
				if (text[i] == '\n')
					line++;
			}
			return new FormatException(string.Format(CultureInfo.InvariantCulture, "Sieve, line {0}: {1}", line, message));
		}

		/// <summary>
		/// Skips whitespace, '#' comments up to the newline (which is then skipped as whitespace)
		/// and bracketed comments.
		/// </summary>
		private void SkipWhiteSpace()
		{
			while (position < text.Length)
			{
				char c = text[position];
				if (char.IsWhiteSpace(c))
				{
					position++;
				}
				else if (c == '#')
				{
					while (position < text.Length && text[position] != '\n')
						position++;
				}
				else if (c == '/' && position + 1 < text.Length && text[position + 1] == '*')
				{
					int end = text.IndexOf("*/", position + 2, StringComparison.Ordinal);
					if (end < 0)
						throw Error("unterminated comment");
					position = end + 2;
				}
				else
				{
					break;
				}
			}
		}

		private char Peek()
		{
			SkipWhiteSpace();
			// '\0' stands for the end of the text.
			return position < text.Length ? text[position] : '\0';
		}

		private void Expect(char c)
		{
			if (Peek() != c)
				throw Error("'" + c + "' expected");
			position++;
		}

		/// <summary>
		/// Accepts letters, digits and '_', but not a leading digit; the name is lower-cased, so
		/// "IF" and "if" read alike.
		/// </summary>
		private string ReadIdentifier()
		{
			SkipWhiteSpace();
			int start = position;
			while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_'))
				position++;
			if (start == position || char.IsDigit(text[start]))
				throw Error("identifier expected");
			return text.Substring(start, position - start).ToLowerInvariant();
		}

		/// <summary>
		/// At the top level the list ends at the end of the text; inside a block it ends at '}',
		/// which is left for the caller's Expect.
		/// </summary>
		public List<Command> ParseCommands(bool topLevel)
		{
			var commands = new List<Command>();
			while (true)
			{
				char c = Peek();
				if (c == '\0')
				{
					if (!topLevel)
						throw Error("'}' expected");
					return commands;
				}
				if (c == '}')
				{
					if (topLevel)
						throw Error("unexpected '}'");
					return commands;
				}
				commands.Add(ParseCommand());
			}
		}

		/// <summary>
		/// A test is recognised by a leading letter, because every argument starts with ':', a
		/// digit, '"', '[' or "text:", and ParseArguments consumes those first.
		/// </summary>
		private Command ParseCommand()
		{
			string name = ReadIdentifier();
			var arguments = ParseArguments();
			var tests = new List<Test>();
			char c = Peek();
			if (c == '(')
				tests.AddRange(ParseTestList());
			else if (char.IsLetter(c))
				tests.Add(ParseTest());
			c = Peek();
			if (c == ';')
			{
				position++;
				return new Command(name, arguments, tests, null);
			}
			// A block is closed by its '}' alone; no ';' follows it.
			if (c == '{')
			{
				position++;
				var block = ParseCommands(topLevel: false);
				Expect('}');
				return new Command(name, arguments, tests, block);
			}
			throw Error("';' or '{' expected after " + name);
		}

		/// <summary>
		/// Needs at least one test, so "()" fails with "identifier expected".
		/// </summary>
		private List<Test> ParseTestList()
		{
			Expect('(');
			var tests = new List<Test> { ParseTest() };
			while (Peek() == ',')
			{
				position++;
				tests.Add(ParseTest());
			}
			Expect(')');
			return tests;
		}

		/// <summary>
		/// Same shape as a command without the terminator; nested tests are how not, allof and
		/// anyof hold their operands.
		/// </summary>
		private Test ParseTest()
		{
			string name = ReadIdentifier();
			var arguments = ParseArguments();
			var tests = new List<Test>();
			char c = Peek();
			if (c == '(')
				tests.AddRange(ParseTestList());
			else if (char.IsLetter(c))
				tests.Add(ParseTest());
			return new Test(name, arguments, tests);
		}

		/// <summary>
		/// A tag is ':' followed by an identifier, so ":Over" is stored as "over"; the loop ends at
		/// the first character that cannot start an argument.
		/// </summary>
		private List<Argument> ParseArguments()
		{
			var arguments = new List<Argument>();
			while (true)
			{
				char c = Peek();
				if (c == ':')
				{
					position++;
					arguments.Add(new Argument(ReadIdentifier(), null, null));
				}
				else if (char.IsDigit(c))
				{
					arguments.Add(new Argument(null, ReadNumber(), null));
				}
				else if (c == '"' || c == '[' || (c == 't' && string.Compare(text, position, "text:", 0, 5, StringComparison.OrdinalIgnoreCase) == 0))
				{
					arguments.Add(new Argument(null, null, ReadStringList()));
				}
				else
				{
					return arguments;
				}
			}
		}

		/// <summary>
		/// An optional K, M or G suffix right after the digits multiplies by powers of 1024 in
		/// either case, so "100K" gives 102400; too many digits make long.Parse throw
		/// OverflowException.
		/// </summary>
		private long ReadNumber()
		{
			int start = position;
			while (position < text.Length && char.IsDigit(text[position]))
				position++;
			long value = long.Parse(text.Substring(start, position - start), CultureInfo.InvariantCulture);
			if (position < text.Length)
			{
				switch (char.ToUpperInvariant(text[position]))
				{
					case 'K':
						value *= 1024;
						position++;
						break;
					case 'M':
						value *= 1024 * 1024;
						position++;
						break;
					case 'G':
						value *= 1024L * 1024 * 1024;
						position++;
						break;
				}
			}
			return value;
		}

		/// <summary>
		/// A single string comes back as a one-element list; a bracketed list must hold at least
		/// one string.
		/// </summary>
		private List<string> ReadStringList()
		{
			if (Peek() != '[')
				return new List<string> { ReadString() };
			position++;
			var strings = new List<string> { ReadString() };
			while (Peek() == ',')
			{
				position++;
				strings.Add(ReadString());
			}
			Expect(']');
			return strings;
		}

		/// <summary>
		/// In a quoted string a backslash makes the next character literal, so the text "a\"b"
		/// reads as a"b.
		/// </summary>
		private string ReadString()
		{
			char c = Peek();
			if (c == '"')
			{
				position++;
				var sb = new StringBuilder();
				while (true)
				{
					if (position >= text.Length)
						throw Error("unterminated string");
					char ch = text[position++];
					if (ch == '"')
						return sb.ToString();
					if (ch == '\\' && position < text.Length)
						ch = text[position++];
					sb.Append(ch);
				}
			}
			// The rest of the "text:" line is ignored. The string runs until a line holding only
			// ".", with a leading ".." reduced to one dot and every line ending in CRLF: lines
			// "hi", "..x", "." give "hi\r\n.x\r\n".
			if (string.Compare(text, position, "text:", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
			{
				position += 5;
				int lineEnd = text.IndexOf('\n', position);
				if (lineEnd < 0)
					throw Error("multi-line string expected");
				position = lineEnd + 1;
				var sb = new StringBuilder();
				while (true)
				{
					if (position >= text.Length)
						throw Error("unterminated multi-line string");
					int end = text.IndexOf('\n', position);
					// The trailing CR is removed, so scripts with CRLF and with LF line ends read
					// the same.
					string line = (end < 0 ? text.Substring(position) : text.Substring(position, end - position)).TrimEnd('\r');
					position = end < 0 ? text.Length : end + 1;
					if (line == ".")
						return sb.ToString();
					if (line.StartsWith("..", StringComparison.Ordinal))
						line = line.Substring(1);
					sb.Append(line).Append("\r\n");
				}
			}
			throw Error("string expected");
		}
	}
}
