using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Application.Snippet;
using MailClient.UI.Forms;
using FormsResources = MailClient.Resources.UI.Forms;

namespace MailClient.Storage.Snippet.Data;

/// <summary>
/// The manager of the snippets of one kind (signatures, quick texts, ...): lists them in their order
/// and adds, renames, deletes and reorders them. <see cref="WasChanged"/> tells the caller to reload
/// its menus.
/// </summary>
public class FormSnippets : Form
{
	private readonly SnippetType type;
	private readonly ListBox listSnippets;
	private readonly Button buttonNew;
	private readonly Button buttonRename;
	private readonly Button buttonDelete;
	private readonly Button buttonUp;
	private readonly Button buttonDown;

	public FormSnippets(SnippetType type)
	{
		this.type = type;

		Text = type == SnippetType.Signature ? FormsResources.SnippetsSignatures : FormsResources.QuickTexts;
		StartPosition = FormStartPosition.CenterParent;
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ClientSize = new Size(420, 300);

		listSnippets = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		listSnippets.SelectedIndexChanged += (s, e) => UpdateButtons();
		listSnippets.DoubleClick += (s, e) => Rename();

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 130, Padding = new Padding(6) };
		buttonNew = CreateButton(FormsResources.SnippetsNew, (s, e) => AddNew());
		buttonRename = CreateButton(FormsResources.SnippetsRename, (s, e) => Rename());
		buttonDelete = CreateButton(FormsResources.SnippetsDelete, (s, e) => DeleteSelected());
		buttonUp = CreateButton(FormsResources.SnippetsMoveUp, (s, e) => Move(-1));
		buttonDown = CreateButton(FormsResources.SnippetsMoveDown, (s, e) => Move(1));
		Button buttonClose = CreateButton(FormsResources.Close, (s, e) => Close());
		buttonClose.DialogResult = DialogResult.OK;
		CancelButton = buttonClose;
		buttons.Controls.AddRange(new Control[] { buttonNew, buttonRename, buttonDelete, buttonUp, buttonDown, buttonClose });

		Controls.Add(listSnippets);
		Controls.Add(buttons);

		ReloadList(null);
	}

	/// <summary>
	/// True when a snippet was added, renamed, deleted or moved.
	/// </summary>
	public bool WasChanged { get; private set; }

	private static Button CreateButton(string text, EventHandler click)
	{
		var button = new Button { Text = text, Width = 112 };
		button.Click += click;
		return button;
	}

	private List<Application.Snippet.Snippet> GetSnippets()
	{
		IEnumerable<Application.Snippet.Snippet> snippets = type switch
		{
			SnippetType.Signature => Program.Snippets.SortedSignatures,
			SnippetType.QuickText or SnippetType.Quicktext => Program.Snippets.SortedQuickTexts,
			_ => Program.Snippets.Where(s => s.Type == type).OrderBy(s => s.Order).ThenBy(s => s.Name, StringComparer.CurrentCultureIgnoreCase),
		};
		return snippets.ToList();
	}

	private void ReloadList(Application.Snippet.Snippet? select)
	{
		listSnippets.BeginUpdate();
		listSnippets.Items.Clear();
		foreach (Application.Snippet.Snippet snippet in GetSnippets())
		{
			listSnippets.Items.Add(snippet);
		}
		listSnippets.SelectedItem = select != null ? listSnippets.Items.Cast<Application.Snippet.Snippet>().FirstOrDefault(s => s.UniqueId == select.UniqueId) : null;
		listSnippets.EndUpdate();
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		var selected = listSnippets.SelectedItem as Application.Snippet.Snippet;
		buttonRename.Enabled = selected != null && selected.AllowEdit;
		buttonDelete.Enabled = selected != null && selected.AllowEdit;
		buttonUp.Enabled = selected != null && listSnippets.SelectedIndex > 0;
		buttonDown.Enabled = selected != null && listSnippets.SelectedIndex < listSnippets.Items.Count - 1;
	}

	private string? AskName(string name)
	{
		using var input = new FormInputBox(FormsResources.Name, FormsResources.Name, name, false);
		if (input.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(input.Result))
		{
			return null;
		}
		return input.Result.Trim();
	}

	private void AddNew()
	{
		string? name = AskName(string.Empty);
		if (name == null)
		{
			return;
		}
		int order = GetSnippets().Select(s => s.Order).DefaultIfEmpty(-1).Max() + 1;
		Application.Snippet.Snippet snippet = Program.Snippets.AddAndReturn(new Application.Snippet.Snippet(type, name, order, true, string.Empty, string.Empty));
		WasChanged = true;
		ReloadList(snippet);
	}

	private void Rename()
	{
		if (listSnippets.SelectedItem is not Application.Snippet.Snippet snippet || !snippet.AllowEdit)
		{
			return;
		}
		string? name = AskName(snippet.Name);
		if (name == null || name == snippet.Name)
		{
			return;
		}
		snippet.Name = name;
		Program.Snippets.Add(snippet);
		WasChanged = true;
		ReloadList(snippet);
	}

	private void DeleteSelected()
	{
		if (listSnippets.SelectedItem is not Application.Snippet.Snippet snippet || !snippet.AllowEdit)
		{
			return;
		}
		if (MailClient.Common.UI.MessageBox.Show(this, string.Format(FormsResources.SnippetsDeleteQuestion, snippet.Name), Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			return;
		}
		Program.Snippets.Remove(snippet);
		WasChanged = true;
		ReloadList(null);
	}

	private void Move(int offset)
	{
		List<Application.Snippet.Snippet> snippets = GetSnippets();
		int index = listSnippets.SelectedIndex;
		int target = index + offset;
		if (index < 0 || target < 0 || target >= snippets.Count)
		{
			return;
		}
		Application.Snippet.Snippet moved = snippets[index];
		snippets.RemoveAt(index);
		snippets.Insert(target, moved);
		// The order is written again for all, so equal or missing orders become distinct.
		for (int i = 0; i < snippets.Count; i++)
		{
			if (snippets[i].Order != i)
			{
				snippets[i].Order = i;
				Program.Snippets.Add(snippets[i]);
			}
		}
		WasChanged = true;
		ReloadList(moved);
	}
}
