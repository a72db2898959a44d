/*
 * Builds a three-page dialog (conditions, actions, finish) that turns check box choices into a
 * Sieve script and saves that script as a rule. The static ShowWizard methods fill the controls,
 * pick the opening page and show the dialog modally. ShowPage moves between pages, and when the
 * composedChanged flag says a condition or action changed, it rebuilds the script with
 * ComposeSieve. Finish wraps the name, state and script in a UIRule. It then either converts the
 * rule for the account's server and sends it through a long operation, or writes it to the local
 * user rules. Static helpers also convert rules for a server and render a rule as HTML for the
 * rule manager.
 */
using System.Drawing;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Rules;
using MailClient.Filters.Sieve;
using MailClient.Filters.UserRules;
using MailClient.Mail;
using MailClient.UI.Rules;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms;

/// <summary>
/// The wizard that makes a new mail rule or changes one: the conditions a message must meet, the
/// actions done on it and, last, the rule's name, state and Sieve script. The composed rule
/// (<see cref="UIRule"/>) is kept on this computer, or on the server of the account given.
/// </summary>
public class wizardRule : Form
{
	/// <summary>
	/// Indexes into pages, in the order the constructor builds them; ShowPage clamps any index to
	/// the range PageConditions to PageFinish.
	/// </summary>
	private const int PageConditions = 0;
	private const int PageActions = 1;
	private const int PageFinish = 2;

	/// <summary>
	/// Null for a new rule; for a changed one it supplies the invocation, scope, account and id
	/// kept when saving.
	/// </summary>
	private readonly IRule? existingRule;
	/// <summary>
	/// When set, Finish saves to this account's server; when null, to the local user rules.
	/// </summary>
	private readonly IServerRulesAccount? account;
	private readonly Panel[] pages;
	private int page;
	/// <summary>
	/// Set by any change to a condition or action control. While true, reaching the finish page or
	/// pressing Finish replaces the script text with a newly composed one, so hand edits to the
	/// script are lost after such a change.
	/// </summary>
	private bool composedChanged;

	private readonly RadioButton radioAll = new RadioButton { Text = "All conditions must be met", Checked = true, AutoSize = true };
	private readonly RadioButton radioAny = new RadioButton { Text = "Any condition is enough", AutoSize = true };
	private readonly CheckBox checkFrom = new CheckBox { Text = "Sender contains:", AutoSize = true };
	private readonly TextBox textFrom = new TextBox { Width = 260 };
	private readonly CheckBox checkTo = new CheckBox { Text = "Recipient contains:", AutoSize = true };
	private readonly TextBox textTo = new TextBox { Width = 260 };
	private readonly CheckBox checkSubject = new CheckBox { Text = "Subject contains:", AutoSize = true };
	private readonly TextBox textSubject = new TextBox { Width = 260 };

	private readonly CheckBox checkMove = new CheckBox { Text = "Move to folder:", AutoSize = true };
	private readonly TextBox textMoveFolder = new TextBox { Width = 260 };
	private readonly CheckBox checkCopy = new CheckBox { Text = "Copy to folder:", AutoSize = true };
	private readonly TextBox textCopyFolder = new TextBox { Width = 260 };
	private readonly CheckBox checkMarkRead = new CheckBox { Text = "Mark as read", AutoSize = true };
	private readonly CheckBox checkFlag = new CheckBox { Text = "Flag the message", AutoSize = true };
	private readonly CheckBox checkDelete = new CheckBox { Text = "Delete the message", AutoSize = true };
	private readonly CheckBox checkStop = new CheckBox { Text = "Stop processing more rules", AutoSize = true };

	private readonly TextBox textName = new TextBox { Width = 300 };
	private readonly CheckBox checkActive = new CheckBox { Text = "Turn this rule on", Checked = true, AutoSize = true };
	private readonly TextBox textScript = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9f) };

	private readonly Button buttonBack = new Button { Text = "< Back", AutoSize = true };
	private readonly Button buttonNext = new Button { Text = "Next >", AutoSize = true };
	private readonly Button buttonFinish = new Button { Text = "Finish", AutoSize = true };
	private readonly Button buttonCancel = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };

	private wizardRule(IRule? rule, IServerRulesAccount? account)
	{
		this.existingRule = rule;
		this.account = account;

		Text = rule == null ? "New Rule" : "Edit Rule";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(520, 400);
		MinimumSize = new Size(480, 360);

		this.pages = new[]
		{
			CreatePage("Which messages should the rule act on?", radioAll, radioAny, null, checkFrom, textFrom, checkTo, textTo, checkSubject, textSubject),
			CreatePage("What should be done with them?", checkMove, textMoveFolder, checkCopy, textCopyFolder, checkMarkRead, checkFlag, checkDelete, checkStop),
			CreateFinishPage(),
		};

		// With right-to-left flow the first control added sits furthest right, so the bar reads
		// Back, Next, Finish, Cancel from left to right.
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
		buttons.Controls.AddRange(new Control[] { buttonCancel, buttonFinish, buttonNext, buttonBack });
		foreach (var p in this.pages)
			Controls.Add(p);
		// The bar is added after the pages so it is docked first at the bottom, and the filled
		// pages take only the rest of the form.
		Controls.Add(buttons);
		CancelButton = buttonCancel;

		// Steps past either end are harmless because ShowPage clamps the index.
		buttonBack.Click += (s, e) => ShowPage(this.page - 1);
		buttonNext.Click += (s, e) => ShowPage(this.page + 1);
		buttonFinish.Click += (s, e) => Finish();

		// Only the condition and action controls are watched; edits to the name, state or script
		// leave composedChanged alone.
		foreach (var control in new Control[] { radioAll, radioAny, checkFrom, textFrom, checkTo, textTo, checkSubject, textSubject,
			checkMove, textMoveFolder, checkCopy, textCopyFolder, checkMarkRead, checkFlag, checkDelete, checkStop })
		{
			// Check boxes and radio buttons report through CheckedChanged, text boxes through
			// TextChanged.
			if (control is CheckBox check)
				check.CheckedChanged += (s, e) => this.composedChanged = true;
			else if (control is RadioButton radio)
				radio.CheckedChanged += (s, e) => this.composedChanged = true;
			else
				control.TextChanged += (s, e) => this.composedChanged = true;
		}
	}

	/// <summary>
	/// Makes a new rule (<paramref name="rule"/> null) or changes the one given; the rule is kept
	/// on the server of <paramref name="account"/>, or on this computer when it is null.
	/// </summary>
	public static void ShowWizard(IWin32Window owner, IRule? rule, IServerRulesAccount? account)
	{
		UIRule? composed = null;
		if (rule != null)
		{
			// Fails with InvalidOperationException when the stored rule cannot be shown in the
			// wizard, before any form is made.
			composed = UIRule.CreateFromComposer(rule, Program.ErrorReporterFactory);
			if (!composed.CanBeEditedInUI)
				throw new InvalidOperationException(global::MailClient.Resources.UI.Forms.CannotSaveRule);
		}

		using var wizard = new wizardRule(rule, account);
		if (composed != null)
		{
			wizard.textName.Text = composed.name;
			wizard.checkActive.Checked = composed.active;
			wizard.textScript.Text = composed.ToSieve(SieveConversionOptions.None);
			// Cleared so the finish page keeps the script made from the stored rule instead of one
			// built from the still empty condition and action controls.
			wizard.composedChanged = false;
			wizard.ShowPage(PageFinish);
		}
		else
		{
			wizard.ShowPage(PageConditions);
		}
		wizard.ShowDialog(owner);
	}

	/// <summary>
	/// Makes a new rule from a message: the sender and/or subject of <paramref name="mail"/> are
	/// the conditions the template <paramref name="rule"/> asks for. The rule is kept on the
	/// server of <paramref name="account"/>.
	/// </summary>
	public static void ShowWizard(IWin32Window owner, MailRule rule, IMail mail, IServerRulesAccount? account)
	{
		using var wizard = new wizardRule(null, account);
		var envelope = mail.Envelope;
		if (rule.UseFrom && envelope.From != null)
		{
			// The template rule is written to as well as the controls, and its FromAddress and
			// Subject then feed the default name.
			rule.FromAddress = envelope.From.Address;
			wizard.checkFrom.Checked = true;
			wizard.textFrom.Text = rule.FromAddress;
		}
		if (rule.UseSubject && !string.IsNullOrEmpty(envelope.Subject))
		{
			rule.Subject = envelope.Subject;
			wizard.checkSubject.Checked = true;
			wizard.textSubject.Text = rule.Subject;
		}
		wizard.checkMove.Checked = rule.AskForFolder;
		// Subject wins over sender for the name; with neither, the name is empty and Finish will
		// ask for one.
		wizard.textName.Text = !string.IsNullOrEmpty(rule.Subject) ? rule.Subject : rule.FromAddress ?? string.Empty;
		// Set so the finish page composes a script from the filled controls rather than showing an
		// empty one.
		wizard.composedChanged = true;
		// A quick rule or one that skips its conditions opens on the page of actions.
		wizard.ShowPage(rule.QuickRule || rule.SkipConditions ? PageActions : PageConditions);
		wizard.ShowDialog(owner);
	}

	/// <summary>
	/// The rule as the server of <paramref name="account"/> keeps it; throws
	/// <see cref="UnsupportedConversionException"/> when the server cannot keep it.
	/// </summary>
	public static IRule ConvertComposedRuleToServerRule(UIRule rule, IServerRulesAccount account) =>
		ConvertComposedRuleToServerRule(rule, account, 0);

	/// <summary>
	/// The id is 0 for a new rule and the existing rule's id when one is changed.
	/// </summary>
	private static IRule ConvertComposedRuleToServerRule(UIRule rule, IServerRulesAccount account, ulong id)
	{
		if (!account.SupportsServerRules || !rule.CanBeEditedInUI)
			throw new UnsupportedConversionException();
		return new SieveServerRule(id, rule.name, rule.active, rule.invocation, account.Configuration.ConfigurationUID,
			rule.ToSieve(SieveConversionOptions.ServerSide));
	}

	/// <summary>The description of the rule shown in the rule manager, as HTML.</summary>
	public static void BuildRulePreviewHtml(UIRule rule, IAccount? account, StringBuilder text)
	{
		// Name and script are HTML-encoded, so a rule named A&B shows as A&amp;B in the bold
		// heading, followed by (off) when it is turned off.
		text.Append("<p><b>").Append(WebUtility.HtmlEncode(rule.name)).Append("</b>");
		if (!rule.active)
			text.Append(" (off)");
		text.Append("</p>");
		text.Append("<p>Runs when messages are received");
		// A given account is named; without one, a rule scoped to an account with stored account
		// data only says it runs in one account.
		if (account != null)
			text.Append(" in ").Append(WebUtility.HtmlEncode(account.ToString()));
		else if (rule.usingAccount && !string.IsNullOrEmpty(rule.usingAccountData))
			text.Append(" in one account");
		text.Append(".</p>");
		// The script is shown only for rules the wizard can edit.
		if (rule.CanBeEditedInUI)
			text.Append("<pre>").Append(WebUtility.HtmlEncode(rule.ToSieve(SieveConversionOptions.None))).Append("</pre>");
	}

	private static Panel CreatePage(string title, params Control?[] controls)
	{
		var page = new Panel { Dock = DockStyle.Fill, Visible = false };
		var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(12) };
		flow.Controls.Add(new Label { Text = title, AutoSize = true, Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold), Margin = new Padding(0, 0, 0, 10) });
		foreach (var control in controls)
		{
			// A null entry becomes a small empty label, used as a gap between the radio buttons
			// and the condition check boxes.
			if (control == null)
				flow.Controls.Add(new Label { AutoSize = true, Height = 6 });
			else
				flow.Controls.Add(control);
		}
		page.Controls.Add(flow);
		return page;
	}

	private Panel CreateFinishPage()
	{
		var page = new Panel { Dock = DockStyle.Fill, Visible = false };
		var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5, Padding = new Padding(12) };
		table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		// The first four rows size to their content and the last takes all remaining height, so
		// the script box grows with the form.
		table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		table.Controls.Add(new Label { Text = "Name of the rule:", AutoSize = true }, 0, 0);
		table.Controls.Add(textName, 0, 1);
		table.Controls.Add(checkActive, 0, 2);
		table.Controls.Add(new Label { Text = "Sieve script of the rule:", AutoSize = true }, 0, 3);
		textScript.Dock = DockStyle.Fill;
		table.Controls.Add(textScript, 0, 4);
		page.Controls.Add(table);
		return page;
	}

	private void ShowPage(int index)
	{
		// Clamps the index, so -1 shows the conditions page and 3 the finish page.
		index = Math.Max(PageConditions, Math.Min(PageFinish, index));
		// The script is made again from the conditions and actions when they were changed.
		if (index == PageFinish && this.composedChanged)
		{
			this.textScript.Text = ComposeSieve();
			this.composedChanged = false;
		}
		for (int i = 0; i < this.pages.Length; i++)
			this.pages[i].Visible = i == index;
		this.page = index;
		this.buttonBack.Enabled = index > PageConditions;
		this.buttonNext.Enabled = index < PageFinish;
		this.buttonFinish.Enabled = index == PageFinish;
		// Enter presses Finish on the last page and Next elsewhere.
		AcceptButton = index == PageFinish ? this.buttonFinish : this.buttonNext;
	}

	private string ComposeSieve()
	{
		var requires = new List<string>();
		var tests = new List<string>();
		// A condition, or a copy or move action, counts only when its box is checked and its text
		// is not empty after trimming; delete and stop need no text.
		if (checkFrom.Checked && textFrom.Text.Trim().Length > 0)
			tests.Add("address :contains \"from\" " + Quote(textFrom.Text.Trim()));
		if (checkTo.Checked && textTo.Text.Trim().Length > 0)
			tests.Add("address :contains [\"to\", \"cc\"] " + Quote(textTo.Text.Trim()));
		if (checkSubject.Checked && textSubject.Text.Trim().Length > 0)
			tests.Add("header :contains \"subject\" " + Quote(textSubject.Text.Trim()));

		var actions = new List<string>();
		if (checkMarkRead.Checked)
			actions.Add("addflag \"\\\\Seen\";");
		if (checkFlag.Checked)
			actions.Add("addflag \"\\\\Flagged\";");
		// imap4flags is required once even when both flag actions are chosen.
		if (checkMarkRead.Checked || checkFlag.Checked)
			requires.Add("imap4flags");
		if (checkCopy.Checked && textCopyFolder.Text.Trim().Length > 0)
		{
			// Copy is added before move, so a rule with both files the copy first; the copy and
			// fileinto extensions are both required.
			actions.Add("fileinto :copy " + Quote(textCopyFolder.Text.Trim()) + ";");
			requires.Add("fileinto");
			requires.Add("copy");
		}
		if (checkMove.Checked && textMoveFolder.Text.Trim().Length > 0)
		{
			actions.Add("fileinto " + Quote(textMoveFolder.Text.Trim()) + ";");
			// fileinto may already be required by the copy action, so it is not added twice.
			if (!requires.Contains("fileinto"))
				requires.Add("fileinto");
		}
		if (checkDelete.Checked)
			actions.Add("discard;");
		if (checkStop.Checked)
			actions.Add("stop;");

		var code = new StringBuilder();
		// Extensions are listed in the order first met, at most ["imap4flags", "fileinto",
		// "copy"].
		if (requires.Count > 0)
			code.Append("require [").Append(string.Join(", ", requires.Select(Quote))).Append("];\n");
		string indent = string.Empty;
		if (tests.Count > 0)
		{
			code.Append("if ");
			code.Append(tests.Count == 1 ? tests[0] : (radioAny.Checked ? "anyof" : "allof") + " (" + string.Join(", ", tests) + ")");
			code.Append("\n{\n");
			indent = "    ";
		}
		foreach (var action in actions)
			code.Append(indent).Append(action).Append('\n');
		if (tests.Count > 0)
			code.Append("}\n");
		return code.ToString();
	}

	/// <summary>
	/// Backslashes are doubled before quotes are escaped, so the backslash added for a quote is not
	/// doubled again; a"b\c becomes "a\"b\\c".
	/// </summary>
	private static string Quote(string value) =>
		"\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

	private void Finish()
	{
		// A name that is empty after trimming keeps the wizard open with a warning.
		string name = textName.Text.Trim();
		if (name.Length == 0)
		{
			MessageBox.Show(this, "Enter a name for the rule.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		if (this.composedChanged)
			this.textScript.Text = ComposeSieve();

		// Invocation and account scope come from the rule being changed; a new rule runs on
		// receive and is not tied to an account.
		var rule = new UIRule(name, checkActive.Checked, textScript.Text)
		{
			invocation = this.existingRule?.Invocation ?? RuleInvocation.Receive,
			usingAccount = this.existingRule?.Scope == RuleScope.Account,
			usingAccountData = this.existingRule?.Scope == RuleScope.Account ? this.existingRule.AccountId : null,
		};
		// The script box can be edited by hand, so the built rule is checked, and an invalid
		// script keeps the wizard open.
		if (!rule.CanBeEditedInUI)
		{
			MessageBox.Show(this, "The Sieve script of the rule is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}

		if (this.account != null)
		{
			IRule serverRule;
			try
			{
				// A server that cannot keep the rule shows CannotSaveRule and leaves the wizard
				// open.
				serverRule = ConvertComposedRuleToServerRule(rule, this.account, this.existingRule?.Id ?? 0);
			}
			catch (UnsupportedConversionException)
			{
				MessageBox.Show(this, global::MailClient.Resources.UI.Forms.CannotSaveRule, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// saved is set inside the operation only on Complete and read once InitOperation
			// returns; unless it is true by then, the wizard stays open.
			bool saved = false;
			var serverAccount = this.account;
			Program.LongOperationService.InitOperation(global::MailClient.Resources.UI.Forms.SaveRule, (CancellationToken cancellationToken) =>
			{
				var result = serverAccount.SetRule(serverRule, cancellationToken);
				if (result.CompletionStatus == CompletionStatus.Complete)
				{
					saved = true;
					return;
				}
				// The error shown is the exception's message when there is one, else Cancelled or
				// UnknownError according to the completion status.
				MessageBox.Show(this,
					result.Exception?.Message ?? (result.CompletionStatus == CompletionStatus.Cancelled
						? global::MailClient.Resources.UI.Forms.Cancelled
						: global::MailClient.Resources.UI.Forms.UnknownError),
					global::MailClient.Resources.UI.Forms.CannotSaveRule,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			});
			if (!saved)
				return;
		}
		else
		{
			// Local rules store the script converted with Normalize and ForceV2, plus the
			// serialized UIRule and its code version.
			string sieve = rule.ToSieve(SieveConversionOptions.Normalize | SieveConversionOptions.ForceV2);
			var scope = rule.usingAccount ? RuleScope.Account : RuleScope.All;
			// Only an existing LocalRule is updated in place; with any other existing rule, or
			// none, a new client rule is created.
			if (this.existingRule is LocalRule localRule)
			{
				Program.MailFilterManager.UserRules.UpdateRule(localRule, rule.name, rule.active, rule.invocation, sieve, scope,
					rule.usingAccount ? rule.usingAccountData : null, rule.Serialize(), UIRule.SieveCodeVersion);
			}
			else
			{
				Program.MailFilterManager.UserRules.CreateRule(rule.name, rule.active, rule.invocation, sieve, scope,
					rule.usingAccount ? rule.usingAccountData : null, RuleType.Client, rule.Serialize(), UIRule.SieveCodeVersion);
			}
		}

		// Reached only after a successful save; every failure path above returns earlier.
		DialogResult = DialogResult.OK;
		Close();
	}
}
