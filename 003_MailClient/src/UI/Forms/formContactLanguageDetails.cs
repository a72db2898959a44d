/*
 * Dialog with a sorted checked list of the display names of the neutral cultures, plus OK and
 * Cancel. ReadLanguageList checks names taken from a stored string, adding any that are missing
 * from the list. LanguageList joins the checked names back into one string, so a list read in and
 * not changed comes back with ", " as the separator.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Picks the languages a contact speaks from the list of languages.
/// </summary>
public class formContactLanguageDetails : Form
{
	private readonly CheckedListBox list;

	public formContactLanguageDetails()
	{
		Text = "Languages";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(300, 400);

		list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Sorted = true };
		// The invariant culture has an empty Name and is left out, and Distinct drops repeated
		// display names.
		foreach (var name in CultureInfo.GetCultures(CultureTypes.NeutralCultures)
			.Where(c => !string.IsNullOrEmpty(c.Name))
			.Select(c => c.DisplayName)
			.Distinct())
			list.Items.Add(name);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		Controls.Add(list);
		Controls.Add(buttons);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>Checks the languages of a comma-separated list; names not in the list are added.</summary>
	public void ReadLanguageList(string languages)
	{
		// The string is split on commas and semicolons, and each name is trimmed, so "French;
		// German,," gives "French" and "German".
		foreach (var name in (languages ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0))
		{
			// IndexOf needs an exact match, so a name that differs in case is added as a new item.
			int index = list.Items.IndexOf(name);
			// In a sorted list, Add returns the position where the item was placed, and that index
			// is what gets checked.
			if (index < 0)
				index = list.Items.Add(name);
			list.SetItemChecked(index, true);
		}
	}

	/// <summary>The checked languages, separated by commas.</summary>
	public string LanguageList => string.Join(", ", list.CheckedItems.Cast<string>());
}
