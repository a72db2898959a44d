using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.UI.Controls.ControlSidebar;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The box of the right spine that lists the invitations (events waiting for an answer) of the
/// invitations folder, newest start last; opening one raises InviteOpened.
/// </summary>
public class ControlSidebarBoxInvitations : ControlSidebarBox
{
	private readonly ListBox listInvitations;
	private readonly Label labelCount;
	private Folder? invitationsFolder;
	private int invitationCount;

	public ControlSidebarBoxInvitations()
	{
		labelCount = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 22, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
		listInvitations = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false };
		listInvitations.Format += (sender, e) =>
		{
			if (e.ListItem is EventItem item)
				e.Value = item.Start.ToString("g") + "  " + item.Summary;
		};
		listInvitations.DoubleClick += (sender, e) => OpenSelected();
		listInvitations.KeyDown += (sender, e) =>
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				OpenSelected();
			}
		};
		Controls.Add(listInvitations);
		Controls.Add(labelCount);
		UpdateCount();
	}

	/// <summary>Raised when the user opens an invitation of the list.</summary>
	public event EventHandler<ItemEventArgs<EventItem>>? InviteOpened;

	/// <summary>The folder whose events are the invitations shown.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Folder? InvitationsFolder
	{
		get => invitationsFolder;
		set
		{
			invitationsFolder = value;
			ReloadInvitations();
		}
	}

	/// <summary>How many invitations wait for an answer; a change reloads the list.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int InvitationCount
	{
		get => invitationCount;
		set
		{
			if (invitationCount == value)
				return;
			invitationCount = value;
			ReloadInvitations();
		}
	}

	private void ReloadInvitations()
	{
		listInvitations.BeginUpdate();
		try
		{
			listInvitations.Items.Clear();
			if (invitationsFolder != null)
			{
				foreach (EventItem item in invitationsFolder.EventItems.OrderBy(i => i.Start))
					listInvitations.Items.Add(item);
			}
		}
		finally
		{
			listInvitations.EndUpdate();
		}
		UpdateCount();
	}

	private void UpdateCount()
	{
		labelCount.Text = Math.Max(invitationCount, listInvitations.Items.Count).ToString(System.Globalization.CultureInfo.CurrentCulture);
	}

	private void OpenSelected()
	{
		if (listInvitations.SelectedItem is EventItem item)
			InviteOpened?.Invoke(this, new ItemEventArgs<EventItem>(new[] { item }));
	}
}
