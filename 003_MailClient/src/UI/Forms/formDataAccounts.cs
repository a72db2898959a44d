/*
 * Keeps a single non-modal window that lists the DataFileAccount entries of the account manager
 * and refreshes itself when the account collection changes. ShowAccountProperties either creates
 * the window or refreshes and activates the open one. The private constructor subscribes to
 * CollectionChanged. OnFormClosed unsubscribes and clears the static reference, so the next call
 * builds a new window. The Properties button and a double click both pass the selected account to
 * formAccounts.ShowAccountProperties.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the accounts kept in data files of their own; the properties of the selected one open
/// in the account manager.
/// </summary>
public class formDataAccounts : Form
{
	/// <summary>The single open instance, reused while it is open.</summary>
	private static formDataAccounts? openedForm;

	private readonly ListBox listAccounts;
	private readonly Button buttonProperties;

	private formDataAccounts()
	{
		Text = "Data Files";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new Size(420, 300);

		listAccounts = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		// Each item shows its account name, with " (failed to open)" added for a DataFileAccount
		// whose FailedToOpen is true.
		listAccounts.Format += (sender, e) =>
		{
			if (e.ListItem is IAccount account)
				e.Value = account.Configuration.AccountName + (((object)account as DataFileAccount)?.FailedToOpen == true ? " (failed to open)" : string.Empty);
		};
		listAccounts.SelectedIndexChanged += (sender, e) => buttonProperties.Enabled = listAccounts.SelectedItem != null;
		listAccounts.DoubleClick += (sender, e) => ShowSelectedProperties();

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true };
		close.Click += (sender, e) => Close();
		buttonProperties = new Button { Text = "Properties", AutoSize = true, Enabled = false };
		buttonProperties.Click += (sender, e) => ShowSelectedProperties();
		buttons.Controls.Add(close);
		buttons.Controls.Add(buttonProperties);
		Controls.Add(listAccounts);
		Controls.Add(buttons);
		CancelButton = close;

		// The subscription is removed in OnFormClosed; without that, a closed window would keep
		// being called and reloading.
		Program.AccountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;
		ReloadAccounts();
	}

	/// <summary>
	/// Shows the list of the data-file accounts (the open window is brought back if there is one).
	/// </summary>
	public static void ShowAccountProperties()
	{
		// A second call doesn't open a second window; it reloads the open one and brings it to the
		// front.
		if (openedForm != null)
		{
			openedForm.ReloadAccounts();
			openedForm.Activate();
			return;
		}
		openedForm = new formDataAccounts();
		openedForm.Show();
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		Program.AccountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
		// The reference is cleared only if it still points to this window.
		if (openedForm == this)
			openedForm = null;
		base.OnFormClosed(e);
	}

	private void Accounts_CollectionChanged(object? sender, MailClient.Collections.NotifyCollectionChangedEventArgs<IAccount> e)
	{
		// The event can be raised off the UI thread, so BeginInvoke posts the reload to the
		// window's thread. Before the handle exists there is nothing to post to, and the
		// constructor has already loaded the list.
		if (IsHandleCreated)
			BeginInvoke(new System.Action(ReloadAccounts));
	}

	private void ReloadAccounts()
	{
		// The selection is kept so that it can be restored if the same account object is still in
		// the list after the reload.
		var selected = listAccounts.SelectedItem;
		listAccounts.BeginUpdate();
		try
		{
			listAccounts.Items.Clear();
			// The loop walks a copy of the accounts, not the live collection.
			foreach (var account in Program.AccountManager.Accounts.ToList())
			{
				if ((object)account is DataFileAccount)
					listAccounts.Items.Add(account);
			}
			if (selected != null && listAccounts.Items.Contains(selected))
				listAccounts.SelectedItem = selected;
		}
		finally
		{
			listAccounts.EndUpdate();
		}
		// The button follows the restored selection and is disabled when nothing is selected.
		buttonProperties.Enabled = listAccounts.SelectedItem != null;
	}

	private void ShowSelectedProperties()
	{
		if (listAccounts.SelectedItem is IAccount account)
			formAccounts.ShowAccountProperties(account);
	}
}
