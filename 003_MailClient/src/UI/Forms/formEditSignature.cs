/*
 * Dialog that edits a snippet's name and body in plain text boxes, either updating a snippet
 * passed in or creating a new one of a given type. Save checks the name, fills Signature and
 * passes it to Program.Snippets before closing with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Snippet.Data;

namespace MailClient.UI.Forms;

/// <summary>
/// Edits a signature or quick text: its name and its HTML body; OK saves it in the program's
/// snippet list.
/// </summary>
public class formEditSignature : Form
{
	private readonly TextBox textName;
	private readonly TextBox textBody;
	private readonly Snippet? existing;
	private readonly SnippetType type;

	/// <summary>Edits an existing snippet.</summary>
	public formEditSignature(Snippet snippet)
		: this(snippet.Type)
	{
		// The type constructor has already built the controls, so they can be filled here. A
		// non-null existing makes Save edit instead of create.
		existing = snippet;
		textName.Text = snippet.Name;
		textBody.Text = snippet.Body;
	}

	/// <summary>Creates a new snippet of the type.</summary>
	public formEditSignature(SnippetType type)
	{
		this.type = type;
		// Any type other than Signature is titled as a quick text.
		Text = type == SnippetType.Signature ? "Signature" : "Quick text";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(560, 420);

		var top = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
		top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		textName = new TextBox { Dock = DockStyle.Fill };
		top.Controls.Add(new Label { Text = "Name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		top.Controls.Add(textName, 1, 0);

		// AcceptsReturn and AcceptsTab keep Enter and Tab inside the body instead of moving focus.
		textBody = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, AcceptsTab = true, WordWrap = false, Dock = DockStyle.Fill };

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		// OK has no DialogResult, so the form stays open unless Save closes it.
		var ok = new Button { Text = "OK", AutoSize = true };
		ok.Click += (s, e) => Save();
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);

		// Added first so that it is docked after the top and bottom panels and fills the space
		// between them.
		Controls.Add(textBody);
		Controls.Add(top);
		Controls.Add(buttons);
		CancelButton = cancel;
	}

	/// <summary>The saved snippet (after OK).</summary>
	public Snippet Signature { get; private set; } = null!;

	private void Save()
	{
		string name = textName.Text.Trim();
		// A name that is empty after trimming keeps the dialog open.
		if (name.Length == 0)
		{
			MessageBox.Show(this, "Enter a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}

		if (existing != null)
		{
			// Edits change the passed snippet in place, and Signature returns that same object.
			existing.Name = name;
			existing.Body = textBody.Text;
			Signature = existing;
		}
		else
		{
			// The order is the count of stored snippets of the same type, for example 3 when three
			// quick texts exist.
			int order = Program.Snippets.Count(s => s.Type == type);
			Signature = new Snippet(type, name, order, true, textBody.Text, string.Empty);
		}
		Program.Snippets.Add(Signature);
		DialogResult = DialogResult.OK;
		Close();
	}
}
