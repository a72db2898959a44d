using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Contact;
using FormsResources = MailClient.Resources.UI.Forms;
using NotificationsResources = MailClient.Resources.UI.Notifications;

namespace MailClient.UI.Forms;

/// <summary>
/// The chat contacts that asked to see the user's presence (to be authorized): one window for all the
/// requests of all the accounts. Accepting adds the contact to its account (which authorizes it),
/// declining takes the authorization away; either way the request leaves the list.
/// </summary>
public class FormIMContactSubscription : Form
{
	private static FormIMContactSubscription? instance;

	private readonly ListView listRequests;
	private readonly Button buttonAccept;
	private readonly Button buttonDecline;

	/// <summary>The one window of the requests; a new one once the last was closed.</summary>
	public static FormIMContactSubscription Instance
	{
		get
		{
			if (instance == null || instance.IsDisposed)
				instance = new FormIMContactSubscription();
			return instance;
		}
	}

	private FormIMContactSubscription()
	{
		Text = NotificationsResources.Authorization;
		StartPosition = FormStartPosition.CenterScreen;
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		MinimizeBox = false;
		MaximizeBox = false;
		ClientSize = new Size(460, 260);

		listRequests = new ListView { Dock = DockStyle.Fill, View = View.Details, HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true, HideSelection = false };
		listRequests.Columns.Add(string.Empty, 260);
		listRequests.Columns.Add(string.Empty, 170);
		listRequests.SelectedIndexChanged += (s, e) => UpdateButtons();

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
		Button buttonClose = new Button { Text = FormsResources.Close, AutoSize = true, DialogResult = DialogResult.Cancel };
		buttonClose.Click += (s, e) => Close();
		buttonDecline = new Button { Text = NotificationsResources.Decline, AutoSize = true };
		buttonDecline.Click += (s, e) => AnswerSelected(accept: false);
		buttonAccept = new Button { Text = NotificationsResources.Accept, AutoSize = true };
		buttonAccept.Click += (s, e) => AnswerSelected(accept: true);
		buttons.Controls.AddRange(new Control[] { buttonClose, buttonDecline, buttonAccept });
		CancelButton = buttonClose;

		Controls.Add(listRequests);
		Controls.Add(buttons);
		UpdateButtons();
	}

	/// <summary>Puts the request of the contact into the list (once) and shows the window.</summary>
	public void AddContactAndShow(IAccount account, ContactIM contactIM)
	{
		bool listed = listRequests.Items.Cast<ListViewItem>().Any(i =>
			i.Tag is Request r && r.Account == account && r.Contact.IMType == contactIM.IMType && r.Contact.Uin == contactIM.Uin);
		if (!listed)
		{
			string name = string.IsNullOrEmpty(contactIM.DisplayName) || contactIM.DisplayName == contactIM.Uin
				? contactIM.Uin
				: $"{contactIM.DisplayName} ({contactIM.Uin})";
			var item = new ListViewItem(new[] { name, account.ToString() ?? string.Empty }) { Tag = new Request(account, contactIM) };
			listRequests.Items.Add(item);
			if (listRequests.SelectedItems.Count == 0)
				item.Selected = true;
		}

		if (!Visible)
			Show();
		Activate();
	}

	private void AnswerSelected(bool accept)
	{
		foreach (ListViewItem item in listRequests.SelectedItems.Cast<ListViewItem>().ToList())
		{
			if (item.Tag is not Request request)
				continue;
			if (request.Account is IIMAccount imAccount)
			{
				if (accept)
					imAccount.AddContact(request.Contact);
				else
					imAccount.RemoveAuthorization(request.Contact);
			}
			listRequests.Items.Remove(item);
		}

		if (listRequests.Items.Count == 0)
			Close();
		else
			UpdateButtons();
	}

	private void UpdateButtons()
	{
		buttonAccept.Enabled = buttonDecline.Enabled = listRequests.SelectedItems.Count > 0;
	}

	private sealed class Request
	{
		public Request(IAccount account, ContactIM contact)
		{
			Account = account;
			Contact = contact;
		}

		public IAccount Account { get; }

		public ContactIM Contact { get; }
	}
}
