/*
 * A modal dialog that lists classifications by display name, with two check boxes for applying the
 * choice to similar messages and remembering it as a rule. The caller sets the properties before
 * showing it and reads them after it closes with OK. A list index is also an index into the
 * classifications array, so the two must keep the same order.
 */
using System.Windows.Forms;

namespace MailClient.Mail.Classification;

/// <summary>Asks which classification to apply, and whether to find similar messages and remember the choice as a rule.</summary>
public class FormNewClassificationSelector : Form
{
	private readonly ListBox listClassifications = new() { Dock = DockStyle.Fill, IntegralHeight = false };
	private readonly CheckBox checkLookupAllSimilar = new() { Dock = DockStyle.Bottom, Text = "Apply to all similar messages", AutoSize = true };
	private readonly CheckBox checkAddToCustomRules = new() { Dock = DockStyle.Bottom, Text = "Remember for future messages", AutoSize = true };
	/// <summary>
	/// Kept in the order the list items were added, so a list index picks the matching
	/// classification.
	/// </summary>
	private readonly MailClassification[] classifications;

	public FormNewClassificationSelector(MailClassification[] classifications)
	{
		this.classifications = classifications;
		Text = "Classification";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = ShowInTaskbar = false;
		ClientSize = new System.Drawing.Size(300, 260);

		foreach (var classification in classifications)
			listClassifications.Items.Add(classification.GetDisplayName());

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		AcceptButton = ok;
		CancelButton = cancel;

		// The fill-docked list is added first so it takes whatever space the bottom-docked check
		// boxes and buttons leave.
		Controls.Add(listClassifications);
		Controls.Add(checkAddToCustomRules);
		Controls.Add(checkLookupAllSimilar);
		Controls.Add(buttons);
		// A double click on empty space leaves SelectedIndex at -1 and the dialog stays open;
		// otherwise it closes as if OK were pressed.
		listClassifications.DoubleClick += (_, _) =>
		{
			if (listClassifications.SelectedIndex >= 0)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		};
	}

	/// <summary>The classification picked; -1 when none is.</summary>
	public MailClassification SelectedClassification
	{
		// With nothing picked this yields -1, which is MailClassification.Unset.
		get => listClassifications.SelectedIndex >= 0 ? classifications[listClassifications.SelectedIndex] : (MailClassification)(-1);
		// A value missing from the array makes IndexOf return -1, which clears the selection.
		set => listClassifications.SelectedIndex = Array.IndexOf(classifications, value);
	}

	public bool? LookupAllSimilar
	{
		get => checkLookupAllSimilar.Checked;
		// Null unchecks the box; the getter never returns null.
		set => checkLookupAllSimilar.Checked = value ?? false;
	}

	public bool? AddToCustomRules
	{
		get => checkAddToCustomRules.Checked;
		set => checkAddToCustomRules.Checked = value ?? false;
	}
}
