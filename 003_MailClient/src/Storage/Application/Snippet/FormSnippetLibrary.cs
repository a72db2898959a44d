using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Snippet.Data;
using ControlsResources = MailClient.Resources.UI.Controls_base;
using FormsResources = MailClient.Resources.UI.Forms;

namespace MailClient.Storage.Application.Snippet;

/// <summary>
/// The library of the snippets of one kind (signatures or quick texts) kept in the snippet storage:
/// the user picks one, and <see cref="SelectedSnippet"/> hands it back as a new snippet (a copy,
/// so that saving it under another name keeps the original).
/// </summary>
public class FormSnippetLibrary : System.Windows.Forms.Form
{
	private readonly SnippetType type;
	private readonly ListBox listSnippets;
	private readonly Button buttonOk;

	public FormSnippetLibrary(SnippetType type)
	{
		this.type = type;

		Text = type == SnippetType.Signature ? ControlsResources.SignatureLibrary : ControlsResources.QuickTextLibrary;
		StartPosition = FormStartPosition.CenterParent;
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ClientSize = new Size(420, 300);

		listSnippets = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		listSnippets.SelectedIndexChanged += (s, e) => buttonOk!.Enabled = listSnippets.SelectedItem != null;
		listSnippets.DoubleClick += (s, e) =>
		{
			if (listSnippets.SelectedItem != null)
			{
				DialogResult = DialogResult.OK;
			}
		};

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
		var buttonCancel = new Button { Text = FormsResources.Cancel, Width = 100, DialogResult = DialogResult.Cancel };
		buttonOk = new Button { Text = ControlsResources.Ok, Width = 100, DialogResult = DialogResult.OK, Enabled = false };
		buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOk });
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;

		Controls.Add(listSnippets);
		Controls.Add(buttons);

		foreach (Snippet snippet in GetSnippets())
		{
			listSnippets.Items.Add(snippet);
		}
	}

	/// <summary>
	/// A copy of the picked snippet, placed after the last one of its kind; null when none is picked.
	/// </summary>
	public Snippet? SelectedSnippet
	{
		get
		{
			if (listSnippets.SelectedItem is not Snippet picked)
			{
				return null;
			}
			int order = GetSnippets().Select(s => s.Order).DefaultIfEmpty(-1).Max() + 1;
			return new Snippet(picked.Type, picked.Name, order, true, picked.Body, picked.Styles);
		}
	}

	private List<Snippet> GetSnippets()
	{
		IEnumerable<Snippet> snippets = type switch
		{
			SnippetType.Signature => Program.Snippets.SortedSignatures,
			SnippetType.QuickText or SnippetType.Quicktext => Program.Snippets.SortedQuickTexts,
			_ => Program.Snippets.Where(s => s.Type == type).OrderBy(s => s.Order).ThenBy(s => s.Name, StringComparer.CurrentCultureIgnoreCase),
		};
		return snippets.ToList();
	}
}
