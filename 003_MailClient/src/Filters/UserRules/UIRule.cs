using System.Text;
using MailClient.Accounts;
using MailClient.ErrorReporter;
using MailClient.Filters.Sieve;
using MailClient.Protocols.ZaltaVex.Settings;
using MailClient.UI.Forms;

namespace MailClient.Filters.UserRules;

/// <summary>
/// A rule as the rule windows compose it: its name, state, invocation, the account it is bound
/// to and its Sieve script. It is read from a rule's composer data (the serialized form kept
/// beside a local rule's script) or from a Sieve rule's script, and written back as script and
/// composer data.
/// </summary>
public class UIRule
{
	/// <summary>The version of the Sieve code the composer writes (kept with each saved rule).</summary>
	public const int SieveCodeVersion = 2;

	public string name;

	public bool active;

	public RuleInvocation invocation = RuleInvocation.Receive;

	/// <summary>True when the rule applies to one account only (<see cref="usingAccountData"/>).</summary>
	public bool usingAccount;

	/// <summary>The account the rule applies to, when <see cref="usingAccount"/>.</summary>
	public string? usingAccountData;

	/// <summary>True when the rule moves the message into a folder (fileinto).</summary>
	public bool moveToFolder;

	/// <summary>True when the rule copies the message into a folder (fileinto :copy).</summary>
	public bool moveCopyToFolder;

	/// <summary>The account the rule was taken from (for a copy/paste between accounts).</summary>
	public string? originalAccountId;

	private readonly string sieveCode;

	private readonly SieveScript? script;

	public UIRule(string name, bool active, string sieveCode)
	{
		this.name = name;
		this.active = active;
		this.sieveCode = sieveCode ?? string.Empty;
		if (this.sieveCode.Trim().Length > 0)
		{
			try
			{
				this.script = SieveScript.Parse(this.sieveCode);
			}
			catch (FormatException)
			{
				this.script = null;
			}
		}
		if (this.script != null)
			ScanFolderActions(this.script.Commands);
	}

	/// <summary>True when the rule has a script the rule windows can show and save.</summary>
	public bool CanBeEditedInUI => this.script != null;

	/// <summary>Reads a rule into its composed form; throws when it cannot be composed.</summary>
	public static UIRule CreateFromComposer(IRule rule, IErrorReporterFactory? errorReporterFactory)
	{
		if (rule is LocalRule localRule && localRule.Serialized != null)
		{
			try
			{
				return Deserialize(localRule.Serialized);
			}
			catch (FormatException ex)
			{
				errorReporterFactory?.Create().ReportException(ex, ReporterMode.Silent);
				throw;
			}
		}

		if (rule is ISieveRule sieveRule)
		{
			return new UIRule(rule.Name, rule.Active, sieveRule.SieveCode)
			{
				invocation = rule.Invocation,
				usingAccount = rule.Scope == RuleScope.Account,
				usingAccountData = rule.Scope == RuleScope.Account ? rule.AccountId : null,
			};
		}

		throw new UnsupportedConversionException();
	}

	/// <summary>
	/// The start of the folder paths of the mail account a settings account belongs to; a server
	/// rule's folder path put after it names the folder in the program.
	/// </summary>
	public static string GetFolderAccountPrefix(ZaltaVexSettingsAccount settingsAccount)
	{
		if (settingsAccount.GetRootAccount() is IAccountWithFolder accountWithFolder)
		{
			var accountFolder = accountWithFolder.FolderCache.AccountFolder;
			return accountFolder.Path + accountFolder.Delimiter;
		}
		return string.Empty;
	}

	/// <summary>The rule's Sieve script.</summary>
	public string ToSieve(SieveConversionOptions options)
	{
		if (this.script == null)
			throw new UnsupportedConversionException();

		string code = this.sieveCode;
		if ((options & SieveConversionOptions.Normalize) != 0)
			code = code.Replace("\r\n", "\n").Replace('\r', '\n').Trim() + "\n";
		return code;
	}

	/// <summary>The composer data kept beside the rule's script (read back by <see cref="CreateFromComposer"/>).</summary>
	public string Serialize()
	{
		var text = new StringBuilder();
		Append(text, "version", SieveCodeVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Append(text, "name", this.name);
		Append(text, "active", this.active ? "1" : "0");
		Append(text, "invocation", ((int)this.invocation).ToString(System.Globalization.CultureInfo.InvariantCulture));
		if (this.usingAccount)
			Append(text, "account", this.usingAccountData ?? string.Empty);
		Append(text, "sieve", this.sieveCode);
		return text.ToString();
	}

	private static void Append(StringBuilder text, string key, string value)
	{
		text.Append(key).Append('=').Append(Uri.EscapeDataString(value)).Append('\n');
	}

	private static UIRule Deserialize(string serialized)
	{
		var values = new Dictionary<string, string>(StringComparer.Ordinal);
		foreach (var line in serialized.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = line.IndexOf('=');
			if (equals <= 0)
				throw new FormatException("Rule composer data: bad line");
			values[line.Substring(0, equals)] = Uri.UnescapeDataString(line.Substring(equals + 1).TrimEnd('\r'));
		}

		if (!values.TryGetValue("name", out var name) || !values.TryGetValue("sieve", out var sieve))
			throw new FormatException("Rule composer data: name or script missing");

		var rule = new UIRule(name, values.TryGetValue("active", out var active) && active == "1", sieve);
		if (values.TryGetValue("invocation", out var invocation))
		{
			if (!int.TryParse(invocation, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int value))
				throw new FormatException("Rule composer data: bad invocation");
			rule.invocation = (RuleInvocation)value;
		}
		if (values.TryGetValue("account", out var account))
		{
			rule.usingAccount = true;
			rule.usingAccountData = account;
		}
		return rule;
	}

	private void ScanFolderActions(IReadOnlyList<SieveScript.Command> commands)
	{
		foreach (var command in commands)
		{
			if (command.Name == "fileinto")
			{
				if (command.Arguments.Any(a => string.Equals(a.Tag, "copy", StringComparison.OrdinalIgnoreCase)))
					this.moveCopyToFolder = true;
				else
					this.moveToFolder = true;
			}
			if (command.Block != null)
				ScanFolderActions(command.Block);
		}
	}
}
