using System.Windows.Forms;
using MailClient.Filters.UserRules;
using MailClient.UI.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Edits the addresses of the blocked-senders rule: the rule's entries are shown in the address
/// selector and the ones taken out or put in are written back through <see cref="BlockList"/>.
/// </summary>
public static class wizardRuleFormBlacklistAddressSelector
{
	public static void Show(IWin32Window owner, LocalRule rule)
	{
		var before = BlockList.Entries.ToArray();
		using var form = new wizardRuleFormAddressSelector(before, new RuleFromAddressUIConfiguration());
		form.Text = rule.Name;
		if (form.ShowDialog(owner) != DialogResult.OK)
			return;

		var after = form.Addresses;
		var removed = before.Where(a => !after.Contains(a, StringComparer.OrdinalIgnoreCase)).ToList();
		var added = after.Where(a => !before.Contains(a, StringComparer.OrdinalIgnoreCase)).ToList();
		if (removed.Count > 0)
			BlockList.Remove(removed);
		if (added.Count > 0)
			BlockList.Add(added);
	}
}
