/*
 * Keeps the locally stored rules in the Rules table of rules.dat and mirrors them in a list that
 * is loaded once and then edited in place. Each change writes the database first, then the cached
 * list, under one lock, and raises its event only after the lock is released. ExecuteSieveRule is
 * static and touches neither the table nor the cache: it parses a rule's script, runs it on one
 * message and carries out folder, flag and discard actions.
 */
using MailClient.Accounts;
using MailClient.Filters.Sieve;
using MailClient.Protocols;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Data;
using MailClient.UI.Forms;
using Microsoft.Data.Sqlite;

namespace MailClient.Filters.UserRules;

/// <summary>
/// The rules kept on this computer (in rules.dat of the data store), in their order, and the
/// notices of their changes.
/// </summary>
public class RuleManager
{
	private const string FileName = "rules.dat";
	private const string Table = "Rules";

	private readonly DataStore dataStore;
	private readonly object sync = new object();
	/// <summary>
	/// Null until the first Load; after that it is the live cache that CreateRule, DeleteRule, Swap
	/// and UpdateRule change directly.
	/// </summary>
	private List<LocalRule>? rules;

	public RuleManager(DataStore dataStore, AccountManager accountManager)
	{
		this.dataStore = dataStore;
		using var connection = dataStore.OpenConnection(FileName);
		DataStore.Execute(connection, $"CREATE TABLE IF NOT EXISTS {Table} (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT NOT NULL, active INTEGER NOT NULL, invocation INTEGER NOT NULL, sieve TEXT NOT NULL, scope INTEGER NOT NULL, scopeData TEXT, type INTEGER NOT NULL, serialized TEXT, version INTEGER NOT NULL, ruleOrder INTEGER NOT NULL)");
	}

	public event EventHandler<RuleEventArgs>? RuleAdded;

	public event EventHandler<RuleEventArgs>? RuleRemoved;

	public event EventHandler<RuleEventArgs>? RuleChanged;

	/// <summary>The rules, in the order they run.</summary>
	public IReadOnlyList<LocalRule> GetRules()
	{
		// Hands out a copy, so callers can enumerate it while another thread changes the cache.
		lock (sync)
			return Load().ToList();
	}

	/// <summary>The active rules that run at the invocation for messages of the account.</summary>
	public IReadOnlyList<LocalRule> GetRulesFor(RuleInvocation invocation, IAccount account)
	{
		// An account-scoped rule matches when its ScopeData is the root account's ConfigurationUID
		// or the account's own, so a rule bound to a root account also covers the accounts under
		// it; rules of any other scope match every account.
		string? root = account.GetRootAccount().Configuration.ConfigurationUID;
		return GetRules().Where(r => r.Active && r.Invocation == invocation && (r.Scope != RuleScope.Account || r.ScopeData == root || r.ScopeData == account.Configuration.ConfigurationUID)).ToList();
	}

	public LocalRule CreateRule(string name, bool active, RuleInvocation invocation, string sieveCode, RuleScope scope, string? scopeData, RuleType type, string? serialized, int version)
	{
		LocalRule rule;
		lock (sync)
		{
			var current = Load();
			// The new rule goes last. For example, orders 0, 1 and 4 give 5; an empty list gives
			// 0. Gaps left by deletions are harmless because only the relative order counts.
			int order = current.Count == 0 ? 0 : current.Max(r => r.Order) + 1;
			using var connection = dataStore.OpenConnection(FileName);
			DataStore.Execute(connection, $"INSERT INTO {Table} (name, active, invocation, sieve, scope, scopeData, type, serialized, version, ruleOrder) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
				name, active ? 1 : 0, (int)invocation, sieveCode, (int)scope, scopeData, (int)type, serialized, version, order);
			// last_insert_rowid is read on the same connection as the INSERT, so it returns that
			// row's id.
			using var idCommand = DataStore.CreateCommand(connection, "SELECT last_insert_rowid()");
			ulong id = Convert.ToUInt64(idCommand.ExecuteScalar());
			rule = new LocalRule(id, name, active, invocation, sieveCode, scope, scopeData, type, serialized, version, order);
			current.Add(rule);
		}
		RuleAdded?.Invoke(this, new RuleEventArgs());
		return rule;
	}

	public void DeleteRule(IRule rule)
	{
		// Only local rules live in this table; any other IRule is ignored and raises no event.
		if (rule is not LocalRule localRule)
			return;
		lock (sync)
		{
			using var connection = dataStore.OpenConnection(FileName);
			DataStore.Execute(connection, $"DELETE FROM {Table} WHERE id = @p0", (long)localRule.Id);
			// Removes the rule from the cache too, so later reads need no reload.
			Load().RemoveAll(r => r.Id == localRule.Id);
		}
		RuleRemoved?.Invoke(this, new RuleEventArgs());
	}

	/// <summary>Moves the rule one place up (it runs earlier).</summary>
	public void IncreaseRuleOrder(IRule rule) => Swap(rule, -1);

	/// <summary>Moves the rule one place down (it runs later).</summary>
	public void DecreaseRuleOrder(IRule rule) => Swap(rule, +1);

	private void Swap(IRule rule, int direction)
	{
		if (rule is not LocalRule localRule)
			return;
		lock (sync)
		{
			var current = Load();
			int index = current.FindIndex(r => r.Id == localRule.Id);
			int other = index + direction;
			// A rule not found, or one already first (direction -1) or last (+1), leaves
			// everything unchanged, and no RuleChanged is raised.
			if (index < 0 || other < 0 || other >= current.Count)
				return;
			var a = current[index];
			var b = current[other];
			(a.Order, b.Order) = (b.Order, a.Order);
			// The list positions are swapped as well as the Order values, so the cache stays
			// sorted without a reload. For example, index 2 with direction -1 swaps with index 1.
			current[index] = b;
			current[other] = a;
			using var connection = dataStore.OpenConnection(FileName);
			// Both updates are committed together, so the stored orders are never left half
			// swapped.
			using var transaction = connection.BeginTransaction();
			DataStore.Execute(connection, $"UPDATE {Table} SET ruleOrder = @p1 WHERE id = @p0", (long)a.Id, a.Order);
			DataStore.Execute(connection, $"UPDATE {Table} SET ruleOrder = @p1 WHERE id = @p0", (long)b.Id, b.Order);
			transaction.Commit();
		}
		RuleChanged?.Invoke(this, new RuleEventArgs());
	}

	private List<LocalRule> Load()
	{
		// Returns the cached list itself, not a copy; callers that change it must hold sync.
		if (rules != null)
			return rules;
		var loaded = new List<LocalRule>();
		// Sorting by id after ruleOrder gives a fixed order when two rows share a ruleOrder.
		using (var connection = dataStore.OpenConnection(FileName))
		using (var command = DataStore.CreateCommand(connection, $"SELECT id, name, active, invocation, sieve, scope, scopeData, type, serialized, version, ruleOrder FROM {Table} ORDER BY ruleOrder, id"))
		using (var reader = command.ExecuteReader())
		{
			while (reader.Read())
			{
				loaded.Add(new LocalRule((ulong)reader.GetInt64(0), reader.GetString(1), reader.GetInt64(2) != 0, (RuleInvocation)reader.GetInt32(3), reader.GetString(4),
					(RuleScope)reader.GetInt32(5), reader.IsDBNull(6) ? null : reader.GetString(6), (RuleType)reader.GetInt32(7), reader.IsDBNull(8) ? null : reader.GetString(8), reader.GetInt32(9), reader.GetInt32(10)));
			}
		}
		return rules = loaded;
	}

	/// <summary>
	/// Runs one Sieve rule on a stored message and carries out what it asks for: fileinto moves
	/// (or with :copy copies) the message into the folder that <paramref name="getFolder"/> gives
	/// for the path, and <paramref name="currentFolder"/> follows a move; flag actions change the
	/// message's flags; discard is handed back as <see cref="MailAction.Delete"/>. The actions not
	/// carried out here (e.g. a subject change or a redirect) are handed back in
	/// <paramref name="newActions"/>. Errors are handed back in the result, not thrown.
	/// </summary>
	public static SieveRuleResult ExecuteSieveRule(ISieveRule rule, MailItem mailItem, Func<string, Folder> getFolder, out MailItem newMailItem, out List<ISieveAction> newActions, ref Folder currentFolder)
	{
		newMailItem = mailItem;
		newActions = new List<ISieveAction>();
		var result = new SieveRuleResult();
		try
		{
			var message = MailKitSupport.ToMimeMessage(mailItem);
			// The message's stored Size is used when it is positive; otherwise the length of its
			// MIME text stands in.
			var actions = SieveInterpreter.Execute(SieveScript.Parse(rule.SieveCode), message, mailItem.Size > 0 ? mailItem.Size : message.ToString().Length, out bool stopped);
			result.TerminateProcessing = stopped;
			// With an explicit keep present, every fileinto copies and a discard is ignored, so
			// the message stays where it is.
			bool kept = actions.Any(a => a is KeepAction);
			Folder? moveTarget = null;
			foreach (var action in actions)
			{
				switch (action)
				{
					case KeepAction:
						break;
					case FlagAction flagAction:
						MailFilterManager.ApplyFlags(mailItem, flagAction);
						break;
					case FileIntoAction fileInto:
						var target = getFolder(fileInto.FolderPath);
						if (target == null)
							throw new InvalidOperationException("No folder " + fileInto.FolderPath);
						// Filing into the folder the message is already in does nothing.
						if (target == currentFolder)
							break;
						// Only the first plain fileinto becomes the move target; any later
						// fileinto, and each :copy, copies from the current folder straight away.
						if (fileInto.Copy || kept || moveTarget != null)
							currentFolder.MailItems.Copy(mailItem, target);
						else
							moveTarget = target;
						break;
					case DiscardAction:
						// A discard wins over a pending move: the move below is skipped and the
						// caller gets Delete.
						if (!kept)
							result.Action = MailAction.Delete;
						break;
					default:
						newActions.Add(action);
						break;
				}
			}
			// The move happens after the loop, so every copy has already been made from the
			// original folder.
			if (moveTarget != null && result.Action != MailAction.Delete)
			{
				currentFolder.MailItems.Move(mailItem, moveTarget);
				currentFolder = moveTarget;
			}
		}
		catch (Exception ex) when (ex is FormatException or NotSupportedException or InvalidOperationException or IOException)
		{
			result.Exception = ex;
		}
		return result;
	}

	/// <summary>Writes the changed name, state, script and composer data of a kept rule.</summary>
	public void UpdateRule(LocalRule rule, string name, bool active, RuleInvocation invocation, string sieveCode, RuleScope scope, string? scopeData, string? serialized, int version)
	{
		// Type and Order are left unchanged by an update.
		lock (sync)
		{
			using var connection = dataStore.OpenConnection(FileName);
			DataStore.Execute(connection, $"UPDATE {Table} SET name = @p0, active = @p1, invocation = @p2, sieve = @p3, scope = @p4, scopeData = @p5, serialized = @p6, version = @p7 WHERE id = @p8",
				name, active ? 1 : 0, (int)invocation, sieveCode, (int)scope, scopeData, serialized, version, (long)rule.Id);
			// The caller's instance may not be the cached one. Both are updated so neither holds
			// old values, and a rule missing from the cache is updated only in the caller's copy.
			var kept = Load().FirstOrDefault(r => r.Id == rule.Id) ?? rule;
			foreach (var target in kept == rule ? new[] { rule } : new[] { kept, rule })
			{
				target.Name = name;
				target.Active = active;
				target.Invocation = invocation;
				target.SieveCode = sieveCode;
				target.Scope = scope;
				target.ScopeData = scopeData;
				target.Serialized = serialized;
				target.Version = version;
			}
		}
		RuleChanged?.Invoke(this, new RuleEventArgs());
	}
}
