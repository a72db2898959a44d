/*
 * Keeps at most one manager window open through the static field: ShowQuickActions refreshes and
 * brings back an open window instead of building another, and OnFormClosed clears the field so the
 * next call creates a new one. The list is rebuilt from Program.QuickActionsManager after every
 * edit and every confirmed delete, and the earlier selection is kept by Id. Edit opens
 * formQuickAction as a modal dialog, with null meaning a new quick action.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.QuickActions;
using MailClient.UI.Shortcuts;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the user's quick actions, with their shortcuts, to add, edit or delete them.
/// </summary>
public class formQuickActionManager : Form
{
	/// <summary>The single open instance, reused while it is open.</summary>
	private static formQuickActionManager? openedForm;

	private readonly ListBox listQuickActions;
	private readonly Button buttonEdit;
	private readonly Button buttonDelete;

	private formQuickActionManager()
	{
		Text = "Quick Actions";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new Size(440, 320);

		listQuickActions = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		listQuickActions.Format += (sender, e) =>
		{
			if (e.ListItem is IQuickAction quickAction)
			{
				// A Shortcut of 0 means none; in that case, or when the sequence text comes back
				// empty, only the name is shown, otherwise the sequence is added in brackets after
				// two spaces.
				string shortcut = quickAction.Shortcut != 0 ? ShortcutManager.GetSequenceString(quickAction.Shortcut, out bool valid) : string.Empty;
				e.Value = string.IsNullOrEmpty(shortcut) ? quickAction.Name : quickAction.Name + "  (" + shortcut + ")";
			}
		};
		listQuickActions.SelectedIndexChanged += (sender, e) => UpdateButtons();
		listQuickActions.DoubleClick += (sender, e) => EditSelected();

		// With RightToLeft flow the first control added sits at the right edge, so the buttons
		// read New, Edit, Delete, Close from left to right.
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true };
		close.Click += (sender, e) => Close();
		buttonDelete = new Button { Text = "Delete", AutoSize = true };
		buttonDelete.Click += (sender, e) => DeleteSelected();
		buttonEdit = new Button { Text = "Edit...", AutoSize = true };
		buttonEdit.Click += (sender, e) => EditSelected();
		var buttonNew = new Button { Text = "New...", AutoSize = true };
		buttonNew.Click += (sender, e) => Edit(null);
		buttons.Controls.Add(close);
		buttons.Controls.Add(buttonDelete);
		buttons.Controls.Add(buttonEdit);
		buttons.Controls.Add(buttonNew);
		Controls.Add(listQuickActions);
		Controls.Add(buttons);
		CancelButton = close;

		ReloadQuickActions();
	}

	/// <summary>
	/// Shows the quick action manager (the open window is brought back if there is one).
	/// </summary>
	public static void ShowQuickActions()
	{
		if (openedForm != null)
		{
			openedForm.ReloadQuickActions();
			openedForm.Activate();
			return;
		}
		openedForm = new formQuickActionManager();
		openedForm.Show();
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		// Only clears the field when it still points to this instance.
		if (openedForm == this)
			openedForm = null;
		base.OnFormClosed(e);
	}

	private void ReloadQuickActions()
	{
		// The Id is taken before Items.Clear, and the new item is matched by Id rather than by
		// reference; a null Id reselects an item only if that item's Id is null too.
		var selected = (listQuickActions.SelectedItem as IQuickAction)?.Id;
		listQuickActions.BeginUpdate();
		try
		{
			listQuickActions.Items.Clear();
			foreach (var quickAction in Program.QuickActionsManager.GetQuickActions())
			{
				listQuickActions.Items.Add(quickAction);
				if (quickAction.Id == selected)
					listQuickActions.SelectedItem = quickAction;
			}
		}
		finally
		{
			listQuickActions.EndUpdate();
		}
		// Called after EndUpdate so Edit and Delete follow whatever selection the rebuilt list
		// ended with, including none.
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		buttonEdit.Enabled = buttonDelete.Enabled = listQuickActions.SelectedItem != null;
	}

	private void EditSelected()
	{
		if (listQuickActions.SelectedItem is IQuickAction quickAction)
			Edit(quickAction);
	}

	/// <summary>Opens the quick action editor (a new quick action for null).</summary>
	private void Edit(IQuickAction? quickAction)
	{
		using (var form = new formQuickAction(quickAction))
		{
			form.ShowDialog(this);
		}
		// The list is reloaded whatever the editor returned, as its dialog result is not checked.
		ReloadQuickActions();
	}

	private void DeleteSelected()
	{
		if (listQuickActions.SelectedItem is not IQuickAction quickAction)
			return;
		// Anything but a Yes answer leaves the quick action in place.
		if (MessageBox.Show(this, string.Format("Delete the quick action \"{0}\"?", quickAction.Name), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return;
		Program.QuickActionsManager.DeleteQuickAction(quickAction);
		ReloadQuickActions();
	}
}
