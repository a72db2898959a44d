/*
 * Shows a borderless dialog for creating a new chat channel or editing an existing one, covering
 * its name, topic, announcement, description and member list. Which fields, links and buttons are
 * usable is decided by the flags that IIMAccount.GetSupportedChannelActions returns for the
 * channel. In edit mode, members are fetched page by page from the account. The list then follows
 * membership events from the account and refresh events from the contact folder, which are
 * marshalled back to the UI thread. In create mode, the same list only collects contacts, and they
 * are invited after the account has created the channel and the new item appears in the contact
 * folder. Event handlers attached in the constructor, OnLoad and LoadMembersPage are detached in
 * OnClosing and OnClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.IM;
using MailClient.Resources.UI;
using MailClient.Storage;
using ImageList = MailClient.Common.UI.ImageList.ImageList;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms;

public class FormChatProperties : BorderlessBaseForm
{
	/// <summary>
	/// Set only by the edit constructor, after the chained constructors have run, so it stays null
	/// in create mode; several handlers rely on that null to tell the two modes apart.
	/// </summary>
	private readonly ContactItem channel;

	private readonly IIMAccount account;

	/// <summary>
	/// Bound to the members grid: in edit mode it holds the loaded members, in create mode the
	/// contacts chosen to be invited once the channel exists.
	/// </summary>
	private readonly BindableList<ContactItem> contacts;

	private readonly bool editChannel;

	private readonly bool isPrivate;

	/// <summary>
	/// A non-empty value makes a new channel a Thread rather than a Channel and is passed on to
	/// IIMAccount.CreateChannel.
	/// </summary>
	private readonly string parentId;

	/// <summary>
	/// ComponentUid of the item whose home-page URIs are used as the membership list; for a Team it
	/// is the first public channel found, otherwise the channel itself.
	/// </summary>
	private string membersChannelComponentUid;

	/// <summary>
	/// Opaque paging cursor from the previous ChatPage; null asks GetChannelMembers for the first
	/// page.
	/// </summary>
	private object nextMembersPage;

	private System.ComponentModel.IContainer components;

	private MailClient.Common.UI.Controls.ControlPanelSwitcher.ControlPanelTabSwitcher controlPanelTabSwitcher1;

	private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx1;

	private MailClient.Common.UI.Controls.RightAlignedLabel labelChannelName;

	private MailClient.Common.UI.Controls.RightAlignedLabel labelCreatedBy;

	private MailClient.Common.UI.Controls.RightAlignedLabel labelTopic;

	private MailClient.Common.UI.Controls.RightAlignedLabel labelDescription;

	private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBoxChannelName;

	private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBoxCreator;

	private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBoxTopic;

	private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBoxDescription;

	private MailClient.Common.UI.Controls.LinkLabelEx labelArchiveChannel;

	private MailClient.Common.UI.Controls.LinkLabelEx labelUnarchiveChannel;

	private MailClient.Common.UI.Controls.LinkLabelEx labelLeaveChannel;

	private MailClient.Common.UI.Controls.LinkLabelEx labelDeleteChannel;

	private MailClient.Common.UI.Controls.ControlButton buttonOk;

	private MailClient.Common.UI.Controls.ControlButton buttonCancel;

	private MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel switchPanelGeneral;

	private MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel switchPanelMembers;

	private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx2;

	private MailClient.UI.Controls.ControlChannelMembersDataGrid controlChannelMembersDataGrid1;

	private MailClient.Common.UI.Controls.ControlButton buttonRemoveMember;

	private MailClient.Common.UI.Controls.ControlButton buttonAddMember;

	private MailClient.UI.Controls.BorderPanel borderPanel1;

	private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx3;

	private MailClient.UI.Controls.BorderPanel borderPanel2;

	private MailClient.Common.UI.Controls.SplitterEx.SplitterEx splitterEx1;

	private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx4;

	private MailClient.Common.UI.Controls.PictureBoxEx pictureBoxArchiveChannel;

	private MailClient.Common.UI.Controls.PictureBoxEx pictureBoxUnarchiveChannel;

	private MailClient.Common.UI.Controls.PictureBoxEx pictureBoxLeaveChannel;

	private MailClient.Common.UI.Controls.PictureBoxEx pictureBoxDeleteChannel;

	private MailClient.Common.UI.Controls.ControlButton buttonCreate;

	private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx5;

	private MailClient.Common.UI.Controls.RightAlignedLabel labelAnnouncement;

	private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBoxAnnouncement;

	private MailClient.Common.UI.Controls.LinkLabelEx labelJoinChannel;

	private MailClient.Common.UI.Controls.PictureBoxEx pictureBoxJoinChannel;

	/// <summary>
	/// Shows Edit channel dialog.
	/// </summary>
	/// <param name="channel">Channel to edit.</param>
	public FormChatProperties(ContactItem channel)
		: this((IIMAccount)channel.Folder.Account!, channel, editChannel: true, isPrivate: false, null)
	{
		// Assigned here rather than in the private constructor, so everything that constructor
		// did, including setting the text boxes' Enabled flags, already ran with this field null.
		this.channel = channel;
		ContactIM ci = channel.PrimaryIM.EnsureNotNull();
		Text = channel.Caption;
		controlTextBoxChannelName.Text = channel.Caption;
		// These setters read the Enabled flags set by the private constructor, so a field stays
		// visible when it is editable or already has a value.
		SetTopic(channel);
		SetDescription(channel);
		SetAnnouncement(channel);
		SetCreator(ci);
		ActiveControl = controlTextBoxChannelName;
	}

	/// <summary>
	/// Shows dialog for creating a new channel.
	/// </summary>
	/// <param name="account">IM account to create the channel for.</param>
	/// <param name="editChannel">Is this instance used to edit or create channel?</param>
	/// <param name="isPrivate">Should the new channel be private?</param>
	public FormChatProperties(IIMAccount account, bool editChannel, bool isPrivate, string parentId)
		: this(account, null, editChannel, isPrivate, parentId)
	{
		// In create mode the title depends only on the privacy flag; the edit constructor uses the
		// channel caption instead.
		Text = (isPrivate ? Chat.NewPrivateChannelFormTitle : Chat.NewPublicChannelFormTitle);
	}

	private FormChatProperties(IIMAccount account, ContactItem channel, bool editChannel, bool isPrivate, string parentId)
		: this()
	{
		this.editChannel = editChannel;
		this.isPrivate = isPrivate;
		this.account = account;
		this.parentId = parentId;
		// The creator row starts hidden; only SetCreator, called in edit mode, can show it again.
		controlTextBoxCreator.Visible = false;
		labelCreatedBy.Visible = false;
		ChannelInfo ci = channel.GetChannelInfo();
		// With no channel info, a blank one is built so the account can still report which actions
		// a new channel of this kind and privacy would support.
		if (ci == null)
		{
			ci = new ChannelInfo();
			ci.Uid = string.Empty;
			ci.Name = string.Empty;
			ci.ContactType = parentId.IsNullOrEmpty() ? IMContactType.Channel : IMContactType.Thread;
			ci.IsPrivate = isPrivate;
		}
		// These flags decide which parts of the form are enabled, for example Topic needs
		// GetChannelExtendedData and renaming needs Rename.
		ChatChannelActionType channelActions = account.GetSupportedChannelActions(ci);
		ActiveControl = controlTextBoxChannelName;
		// Receives the channel parameter, because the channel field is not assigned yet at this
		// point.
		UpdateButtonsVisibility(account, channel, ci);
		SetMembersTab(channelActions.HasFlag(ChatChannelActionType.InviteMember), channelActions.HasFlag(ChatChannelActionType.KickMember));
		controlTextBoxTopic.Enabled = channelActions.HasFlag(ChatChannelActionType.GetChannelExtendedData);
		controlTextBoxDescription.Enabled = channelActions.HasFlag(ChatChannelActionType.GetChannelCompleteDescription);
		controlTextBoxAnnouncement.Enabled = channelActions.HasFlag(ChatChannelActionType.GetChannelWarningMessage);
		buttonCreate.Visible = !editChannel;
		buttonOk.Visible = editChannel;
		if (!channelActions.HasFlag(ChatChannelActionType.Rename))
		{
			controlTextBoxChannelName.Enabled = false;
		}
		// SetMembersTab above has already stored the tab's text template in Tag, so
		// UpdateNewChannelMembersCount can format it as soon as contacts changes.
		controlChannelMembersDataGrid1.SetDataSource(contacts);
		controlChannelMembersDataGrid1.SelectedIndicesChanged += ControlChannelMembersDataGrid1_SelectedIndicesChanged;
		account.ChannelMembersChanged += Account_ChannelMembersChanged;
		contacts.CollectionChanged += UpdateNewChannelMembersCount;
	}

	private void UpdateButtonsVisibility(IIMAccount account, ContactItem channel, ChannelInfo channelInfo)
	{
		// True only for an existing channel whose privacy class is not Private; a new channel
		// always counts as non-public here.
		bool public_channel = channel != null && channel.PrivacyClass.Class != StandardContactClass.Private;
		ChatChannelActionType customFlags = account.GetSupportedChannelActions(channelInfo);
		// Every action link needs both the account flag and edit mode. Leave is offered only for
		// public channels and Join only for non-public ones, so at most one of those two is shown.
		util_ifSetLinkAndPicture(customFlags.HasFlag(ChatChannelActionType.Archive) && editChannel, pictureBoxArchiveChannel, labelArchiveChannel);
		util_ifSetLinkAndPicture(customFlags.HasFlag(ChatChannelActionType.Unarchive) && editChannel, pictureBoxUnarchiveChannel, labelUnarchiveChannel);
		util_ifSetLinkAndPicture((customFlags.HasFlag(ChatChannelActionType.Leave) && editChannel) && public_channel, pictureBoxLeaveChannel, labelLeaveChannel);
		util_ifSetLinkAndPicture((customFlags.HasFlag(ChatChannelActionType.Join) && editChannel) && !public_channel, pictureBoxJoinChannel, labelJoinChannel);
		util_ifSetLinkAndPicture(customFlags.HasFlag(ChatChannelActionType.Delete) && editChannel, pictureBoxDeleteChannel, labelDeleteChannel);
		// Keeps each icon and its link label in step, so they are always shown or hidden together.
		static void util_ifSetLinkAndPicture(bool visible, Control pictureBox, Control linkLabel)
		{
			pictureBox.Visible = (linkLabel.Visible = visible);
		}
	}

	/// <summary>
	/// Detaches the handlers attached in the constructor, so the account and the list stop calling
	/// into a closed form.
	/// </summary>
	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		if (account != null)
		{
			account.ChannelMembersChanged -= Account_ChannelMembersChanged;
		}
		contacts.CollectionChanged -= UpdateNewChannelMembersCount;
	}

	private void ControlChannelMembersDataGrid1_SelectedIndicesChanged(object sender, EventArgs e)
	{
		// With no account, removing is always disabled because there is nothing to kick through.
		if (account == null)
		{
			buttonRemoveMember.Enabled = false;
			return;
		}
		ChatChannelActionType customFlags = account.GetSupportedChannelActions(channel.GetChannelInfoOrEmpty());
		buttonRemoveMember.Enabled = (customFlags.HasFlag(ChatChannelActionType.KickMember) && SelectedMember != null);
	}

	/// <summary>
	/// Raised by the account, possibly off the UI thread. Only events for this account and a
	/// channel with the same Uin are handled, and the flags are computed before the UI work is
	/// queued.
	/// </summary>
	private void Account_ChannelMembersChanged(object sender, IMChannelMembersChangedEventArgs e)
	{
		if (account != e.Account || channel?.PrimaryIM?.Uin != e.Channel.PrimaryIM?.Uin)
		{
			return;
		}
		ChatChannelActionType customFlags = e.Account.GetSupportedChannelActions(e.Channel.GetChannelInfoOrEmpty());
		// Removals are applied before additions, and additions skip contacts already present, so
		// repeated events do not duplicate rows.
		Marshalling.SafeBeginInvoke(this, delegate
		{
			SetMembersTab(customFlags.HasFlag(ChatChannelActionType.InviteMember), customFlags.HasFlag(ChatChannelActionType.KickMember));
			foreach (ContactItem removedMember in e.RemovedMembers)
			{
				contacts.Remove(removedMember);
			}
			foreach (ContactItem addedMember in e.AddedMembers)
			{
				if (!contacts.Contains(addedMember))
				{
					contacts.Add(addedMember);
				}
			}
		});
	}

	public FormChatProperties()
	{
		InitializeComponent();
		// The list is created after InitializeComponent, and the private constructor relies on it
		// when it binds the grid.
		contacts = new BindableList<ContactItem>();
	}

	/// <summary>
	/// Gets the selected member.
	/// </summary>
	/// <returns>Returns the selected member, or null if no member is selected.</returns>
	public ContactItem SelectedMember => controlChannelMembersDataGrid1.SelectedItems.FirstOrDefault() as ContactItem;

	/// <summary>
	/// Only edit mode with an IM entry loads members. The first page is loaded, then sorted by
	/// FileAs, then the tab counts and buttons are refreshed.
	/// </summary>
	protected override async void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		ContactIM im = channel?.PrimaryIM;
		if (account == null || im == null)
		{
			return;
		}
		controlChannelMembersDataGrid1.FocusedIndexChanged += ControlChannelMembersDataGrid1_FocusedIndexChanged;
		controlChannelMembersDataGrid1.LoadMoreItemsClick += ControlChannelMembersDataGrid1_LoadMoreItemsClick;
		await LoadMembersPage(account, im);
		contacts.Sort(Comparer<ContactItem>.Create((ContactItem c1, ContactItem c2) => c1.FileAs.CompareTo(c2.FileAs)));
		ChatChannelActionType channelActions = account.GetSupportedChannelActions(channel.GetChannelInfoOrEmpty());
		SetMembersTab(channelActions.HasFlag(ChatChannelActionType.InviteMember), channelActions.HasFlag(ChatChannelActionType.KickMember));
		// Public channels of type Channel lose the Members tab entirely; private ones and other
		// contact types keep it.
		if (im.ContactType == IMContactType.Channel && channel?.PrivacyClass.Class != StandardContactClass.Private)
		{
			controlPanelTabSwitcher1.RemovePanel(switchPanelMembers);
		}
		controlChannelMembersDataGrid1.Invalidate();
	}

	/// <summary>
	/// Passes the selected member as well, so the account can decide per member whether kicking is
	/// allowed.
	/// </summary>
	private void UpdateChannelMembersView()
	{
		if (channel?.PrimaryIM != null && account != null)
		{
			ChatChannelActionType channelActions = account.GetSupportedChannelActions(channel.GetChannelInfoOrEmpty(), SelectedMember);
			SetMembersTab(channelActions.HasFlag(ChatChannelActionType.InviteMember), channelActions.HasFlag(ChatChannelActionType.KickMember));
		}
	}

	private void ControlChannelMembersDataGrid1_FocusedIndexChanged(object sender, EventArgs e)
	{
		if (channel != null && account != null)
		{
			buttonRemoveMember.Enabled = account.GetSupportedChannelActions(channel.GetChannelInfoOrEmpty(), SelectedMember).HasFlag(ChatChannelActionType.KickMember);
		}
	}

	/// <summary>
	/// While the request runs, the grid is put in WaitForClick mode. Afterwards it is set to All
	/// when the page reports more items and to None when the last page has arrived.
	/// ContactItems_RefreshItems checks for None before it reloads.
	/// </summary>
	private async Task LoadMembersPage(IIMAccount account, ContactIM im)
	{
		controlChannelMembersDataGrid1.LoadMoreMode = ControlDataGrid.LoadMoreType.WaitForClick;
		ChatPage<IContact> page = await account.GetChannelMembers(im, null, nextMembersPage);
		nextMembersPage = page.NextPage;
		// Lets home-page and sendCount changes in the folder reach ContactItems_RefreshItems.
		channel.Folder.ContactItems.RefreshItems += ContactItems_RefreshItems;
		// For a Team, membership is tracked through its first public channel. If none is found,
		// membersChannelComponentUid keeps its earlier value.
		if (im.ContactType == IMContactType.Team)
		{
			ContactItem groupChannel = FindFirstTeamChannel(channel);
			if (groupChannel?.PrimaryIM != null)
			{
				membersChannelComponentUid = groupChannel.ComponentUid;
			}
		}
		else
		{
			membersChannelComponentUid = channel.ComponentUid;
		}
		// Only ContactItem members are added; other IContact kinds in the page are skipped.
		foreach (ContactItem member in page.Items.OfType<ContactItem>())
		{
			contacts.Add(member);
		}
		controlChannelMembersDataGrid1.LoadMoreMode = (page.HasMore ? ControlDataGrid.LoadMoreType.All : ControlDataGrid.LoadMoreType.None);
	}

	private async void ControlChannelMembersDataGrid1_LoadMoreItemsClick(object sender, ControlDataGrid.LoadMoreAction e)
	{
		if (account == null)
		{
			return;
		}
		ContactIM im = channel?.PrimaryIM;
		if (im != null)
		{
			await LoadMembersPage(account, im);
		}
	}

	/// <summary>
	/// Detaches the folder and grid handlers attached in OnLoad and LoadMembersPage.
	/// </summary>
	protected override void OnClosed(EventArgs e)
	{
		base.OnClosed(e);
		if (channel != null)
		{
			channel.Folder.ContactItems.RefreshItems -= ContactItems_RefreshItems;
		}
		controlChannelMembersDataGrid1.FocusedIndexChanged -= ControlChannelMembersDataGrid1_FocusedIndexChanged;
		controlChannelMembersDataGrid1.LoadMoreItemsClick -= ControlChannelMembersDataGrid1_LoadMoreItemsClick;
	}

	/// <summary>
	/// Walks the team's URIs in order, treats each Url as a ComponentUid in the account's first
	/// contact home folder, and returns the first match whose class is Public, or null.
	/// </summary>
	private ContactItem FindFirstTeamChannel(ContactItem team)
	{
		if (account == null)
		{
			return null;
		}
		Folder folder = account.GetHomeSet(FolderType.Contact).First();
		foreach (ContactHomepage homePage in team.URIs)
		{
			ContactItem item = folder.ContactItems.FindItemByComponentUid(homePage.Url);
			if (item != null && item.PrivacyClass.Class == StandardContactClass.Public)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Recolors the black action icons to each link's color once the form is shown.
	/// </summary>
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		pictureBoxArchiveChannel.ImageList = MultiResImageResources.Archive.Recolored(Color.Black, labelArchiveChannel.LinkColor);
		pictureBoxUnarchiveChannel.ImageList = MultiResImageResources.Unarchive.Recolored(Color.Black, labelUnarchiveChannel.LinkColor);
		pictureBoxLeaveChannel.ImageList = MultiResImageResources.Leave.Recolored(Color.Black, labelLeaveChannel.LinkColor);
		pictureBoxJoinChannel.ImageList = MultiResImageResources.NewContact.Recolored(Color.Black, labelJoinChannel.LinkColor);
		pictureBoxDeleteChannel.ImageList = MultiResImageResources.Trash.Recolored(Color.Black, labelDeleteChannel.LinkColor);
	}

	/// <summary>
	/// InitializeComponent sets KeyPreview, so Enter and Escape reach this handler before child
	/// controls. Enter with an empty name just closes. Enter with a name saves or creates, and a
	/// failed creation leaves Handled false.
	/// </summary>
	protected override async void OnKeyDown(KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
		{
			Close();
			controlChannelMembersDataGrid1.Dispose();
			e.Handled = true;
		}
		else if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
		{
			bool created = true;
			if (controlTextBoxChannelName.Text.Length > 0)
			{
				if (editChannel)
				{
					await SaveChanges();
				}
				else
				{
					ContactItem createdChannel = CreateChannel();
					created = createdChannel != null;
					if (account != null)
					{
						// IMManager.StartChat has no forceShow: it always brings the new channel's chat up.
						IMManager.Instance.StartChat(this, account, createdChannel, null);
					}
				}
			}
			Close();
			controlChannelMembersDataGrid1.Dispose();
			e.Handled = created;
		}
		base.OnKeyDown(e);
	}

	/// <summary>
	/// Calls UpdateChannel only when at least one of the four fields differs from the IM entry; the
	/// announcement maps to the Group property. Errors are shown, and the form closes either way.
	/// </summary>
	private async Task SaveChanges()
	{
		if (account == null)
		{
			Close();
			return;
		}
		try
		{
			ContactIM channelDetails2 = channel.PrimaryIM.EnsureNotNull();
			if (controlTextBoxChannelName.Text != channelDetails2.DisplayName || controlTextBoxTopic.Text != channelDetails2.Purpose || controlTextBoxDescription.Text != channelDetails2.Description || controlTextBoxAnnouncement.Text != channelDetails2.Group)
			{
				ContactIM channelDetails = channelDetails2.WithDisplayName(controlTextBoxChannelName.Text).WithPurpose(controlTextBoxTopic.Text).WithDescription(controlTextBoxDescription.Text)
					.WithGroup(controlTextBoxAnnouncement.Text);
				await account.UpdateChannel(channel, channelDetails);
			}
		}
		catch (Exception ex)
		{
			ShowErrorMessage(ex.Message);
		}
		Close();
	}

	/// <summary>
	/// Runs the creation as a long operation. Errors are mapped to messages: an inner message of
	/// "no_permission" gets the permission text, any other inner exception shows its own message,
	/// and the rest show the outer message. Every failure returns null.
	/// </summary>
	private ContactItem CreateChannel()
	{
		try
		{
			return Program.LongOperationService.AwaitTaskAsLongOperation(Chat.CreatingChannelTitle, CreateChannel);
		}
		catch (Exception ex) when (ex.InnerException?.Message == "no_permission")
		{
			ShowErrorMessage(Chat.CreateChannelMissingPermitionErrorMessage);
		}
		catch (Exception ex2) when (ex2.InnerException != null)
		{
			ShowErrorMessage(ex2.InnerException.Message);
		}
		catch (Exception ex3)
		{
			ShowErrorMessage(ex3.Message);
		}
		return null;
	}

	/// <summary>
	/// Once the account returns the new uid, the item is polled for in the first contact home
	/// folder before anything else is set on it.
	/// </summary>
	private async Task<ContactItem> CreateChannel(System.Threading.CancellationToken ct)
	{
		string channelUid = await account.CreateChannel(controlTextBoxChannelName.Text, isPrivate, parentId);
		Folder privateChannels = account.GetHomeSet(FolderType.Contact).First();
		ContactItem createdChannel = null;
		int attempt = 0;
		// Waits 100, 200, 300, 400 and 500 ms before each of five lookups, about 1.5 s in total.
		// If the item never appears, null is returned and topic, description, announcement and
		// invites are not applied.
		while (attempt < 5)
		{
			await Task.Delay(100 * (attempt + 1), ct);
			createdChannel = privateChannels.ContactItems.FindItemByUniqueId(channelUid);
			if (createdChannel != null)
			{
				break;
			}
			attempt++;
		}
		if (createdChannel == null)
		{
			return createdChannel;
		}
		ContactIM ci = createdChannel.PrimaryIM.EnsureNotNull();
		string topic = controlTextBoxTopic.Text;
		string description = controlTextBoxDescription.Text;
		string announcement = controlTextBoxAnnouncement.Text;
		ContactIM values = ci.WithPurpose(topic).WithDescription(description).WithGroup(announcement);
		await account.UpdateChannel(createdChannel, values);
		// Contacts gathered in create mode are invited only after the channel exists, using its
		// uid.
		if (contacts.Any())
		{
			await account.InviteChannelMembers(contacts.Select((ContactItem c) => c.PrimaryIM.EnsureNotNull()), channelUid);
		}
		return createdChannel;
	}

	/// <summary>
	/// Shows the form with <see cref="controlPanelTabSwitcher1"/> on the Members panel.
	/// </summary>
	/// <param name="owner">The owner window to show on top.</param>
	public void ShowMembers(IWin32Window owner)
	{
		// The Members tab is preselected only for private channels of type Channel, the same case
		// in which OnLoad keeps that tab.
		if (channel?.PrimaryIM?.ContactType == IMContactType.Channel && channel?.PrivacyClass.Class == StandardContactClass.Private)
		{
			controlPanelTabSwitcher1.ActivatePanel(switchPanelMembers);
		}
		StartPosition = FormStartPosition.CenterParent;
		ShowDialog(owner);
	}

	/// <summary>
	/// On the first call, the tab's original text is kept in Tag and afterwards used as a format
	/// string. Tag is set before the first await, so it is ready even though this method is async
	/// void. The count comes from the account for an existing channel and from contacts otherwise.
	/// For example, with three contacts chosen, placeholder {0} becomes 3.
	/// </summary>
	private async void SetMembersTab(bool canInviteMembers, bool canKickMembers)
	{
		if (switchPanelMembers.Tag == null)
		{
			switchPanelMembers.Tag = switchPanelMembers.Text;
		}
		int? count;
		if (account != null && channel != null)
		{
			count = await account.GetChannelMembersCount(channel);
		}
		else
		{
			int num = contacts.Count;
			count = num;
		}
		switchPanelMembers.Text = string.Format((string)switchPanelMembers.Tag, count);
		buttonAddMember.Enabled = canInviteMembers;
		buttonRemoveMember.Enabled = (canKickMembers && SelectedMember != null);
	}

	/// <summary>
	/// Only in create mode, and only after SetMembersTab has stored the template, keeps the tab
	/// count equal to the local list's size.
	/// </summary>
	private void UpdateNewChannelMembersCount(object sender, EventArgs e)
	{
		if (channel == null && switchPanelMembers.Tag != null)
		{
			switchPanelMembers.Text = string.Format((string)switchPanelMembers.Tag, contacts.Count);
		}
	}

	/// <summary>
	/// The parameter is the channel's IM entry. The creator is looked up by unique id in the
	/// account's first contact home folder; if it is not found, the row is shown with the text left
	/// as it was.
	/// </summary>
	private void SetCreator(ContactIM channel)
	{
		if (channel.Creator == null)
		{
			controlTextBoxCreator.Visible = false;
			labelCreatedBy.Visible = false;
			return;
		}
		controlTextBoxCreator.Visible = true;
		labelCreatedBy.Visible = true;
		ContactItem creator = account.GetHomeSet(FolderType.Contact).First().ContactItems.FindItemByUniqueId(channel.Creator);
		if (creator != null)
		{
			controlTextBoxCreator.Text = creator.Caption;
		}
	}

	/// <summary>
	/// Topic is read from the item's Comment property.
	/// </summary>
	private void SetTopic(ContactItem channel)
	{
		bool hasTopic = !channel.Comment.IsNullOrEmpty();
		controlTextBoxTopic.Text = channel.Comment;
		controlTextBoxTopic.Visible = controlTextBoxTopic.Enabled || hasTopic;
		labelTopic.Visible = controlTextBoxTopic.Enabled || hasTopic;
	}

	private void SetDescription(ContactItem channel)
	{
		bool hasDescription = !channel.Description.IsNullOrEmpty();
		controlTextBoxDescription.Text = channel.Description;
		controlTextBoxDescription.Visible = controlTextBoxDescription.Enabled || hasDescription;
		labelDescription.Visible = controlTextBoxDescription.Enabled || hasDescription;
	}

	private void SetAnnouncement(ContactItem channel)
	{
		// The announcement text is the IM entry's Group, shown as an empty string when there is
		// none.
		bool hasAnnouncement = !(channel.PrimaryIM?.Group).IsNullOrEmpty();
		controlTextBoxAnnouncement.Text = channel.PrimaryIM?.Group ?? "";
		controlTextBoxAnnouncement.Visible = controlTextBoxAnnouncement.Enabled || hasAnnouncement;
		labelAnnouncement.Visible = controlTextBoxAnnouncement.Enabled || hasAnnouncement;
	}

	/// <summary>
	/// A change to "homePages" on the tracked item resynchronizes the list with its URIs. A change
	/// to "sendCount" refreshes the tab and, only when every page is already loaded, clears the
	/// list and loads it again.
	/// </summary>
	private void ContactItems_RefreshItems(object sender, ItemPropertyChangedEventArgs<ContactItem> e)
	{
		if (e.PropertyNames.Contains("homePages"))
		{
			foreach (ContactItem channel in e.Items.Where((ContactItem i) => i.ComponentUid == membersChannelComponentUid))
			{
				Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, delegate
				{
					RemoveOldHomePages(channel.URIs);
					AddNewHomePages(channel.URIs);
					UpdateChannelMembersView();
				});
			}
		}
		else if (e.PropertyNames.Contains("sendCount"))
		{
			Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, async delegate
			{
				UpdateChannelMembersView();
				ContactIM im = channel?.PrimaryIM;
				if (im != null && account != null && controlChannelMembersDataGrid1.LoadMoreMode == ControlDataGrid.LoadMoreType.None)
				{
					contacts.Clear();
					await LoadMembersPage(account, im);
				}
			});
		}
	}

	/// <summary>
	/// Applies each replacement pair from ForbiddenChannelNameCharacters and keeps the caret
	/// position. For example, a pair (" ", "-") turns "my chat" into "my-chat" with the caret at
	/// the same index. OK and Create are enabled only for a non-empty name.
	/// </summary>
	private void controlTextBoxChannelName_TextChanged(object sender, EventArgs e)
	{
		if (UIUtils.DesignMode)
		{
			return;
		}
		StringBuilder text = new StringBuilder(controlTextBoxChannelName.Text);
		foreach (KeyValuePair<string, string> character in account.ForbiddenChannelNameCharacters)
		{
			text.Replace(character.Key, character.Value);
		}
		string nameCorrected = text.ToString();
		if (nameCorrected != controlTextBoxChannelName.Text)
		{
			int pos = controlTextBoxChannelName.SelectionStart;
			controlTextBoxChannelName.Text = nameCorrected;
			controlTextBoxChannelName.SetSelection(pos, pos);
		}
		buttonOk.Enabled = (buttonCreate.Enabled = (controlTextBoxChannelName.Text.Length > 0));
	}

	/// <summary>
	/// Members whose ComponentUid matches no home-page Url are gathered first and removed
	/// afterwards, so contacts is not changed while it is being enumerated.
	/// </summary>
	private void RemoveOldHomePages(ICollection<ContactHomepage> homepages)
	{
		List<ContactItem> oldMembers = new List<ContactItem>();
		foreach (ContactItem contact in contacts)
		{
			if (!homepages.Any((ContactHomepage h) => h.Url == contact.ComponentUid))
			{
				oldMembers.Add(contact);
			}
		}
		foreach (ContactItem oldMember in oldMembers)
		{
			contacts.Remove(oldMember);
		}
	}

	/// <summary>
	/// Adds each home page not yet in the list when it resolves to an item in the channel's folder;
	/// unresolved Urls are skipped.
	/// </summary>
	private void AddNewHomePages(ICollection<ContactHomepage> homepages)
	{
		foreach (ContactHomepage homepage in homepages)
		{
			if (!contacts.Any((ContactItem c) => c.ComponentUid == homepage.Url))
			{
				ContactItem member = channel.Folder.ContactItems.FindItemByComponentUid(homepage.Url);
				if (member != null)
				{
					contacts.Add(member);
				}
			}
		}
	}

	/// <summary>
	/// Archive, Leave and Delete ask for confirmation first, while Unarchive and Join do not. Each
	/// closes the form only after the account call succeeds.
	/// </summary>
	private async void labelArchiveChannel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		if (account != null && channel != null && MessageBox.Show(string.Format(Chat.ArchiveChannelQuestion, channel.FileAs), Chat.ArchiveChannelTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			try
			{
				await account.ArchiveChannel(channel.PrimaryIM.EnsureNotNull().Uin);
				Close();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex.Message);
			}
		}
	}

	private async void labelUnarchiveChannel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		if (account != null && channel != null)
		{
			try
			{
				await account.UnarchiveChannel(channel.PrimaryIM.EnsureNotNull().Uin);
				Close();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex.Message);
			}
		}
	}

	private async void labelLeaveChannel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		if (account != null && channel != null && MessageBox.Show(string.Format(Chat.LeaveChannelQuestion, channel.FileAs), Chat.LeaveChannelTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			try
			{
				await account.LeaveChannel(channel.PrimaryIM.EnsureNotNull().Uin);
				Close();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex.Message);
			}
		}
	}

	private async void labelJoinChannel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			if (account != null && channel != null)
			{
				await account.JoinChannel(channel.PrimaryIM.EnsureNotNull().Uin);
				Close();
			}
		}
		catch (Exception ex)
		{
			ShowErrorMessage(ex.Message);
		}
	}

	private async void labelDeleteChannel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		if (account != null && channel != null && MessageBox.Show(string.Format(Chat.DeleteChannelQuestion, channel.FileAs), Chat.DeleteChannelTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			try
			{
				await account.DeleteChannel(channel.PrimaryIM.EnsureNotNull().Uin);
				Close();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex.Message);
			}
		}
	}

	/// <summary>
	/// Shared by every handler, so account errors all appear in the same modal box with the error
	/// icon.
	/// </summary>
	private static void ShowErrorMessage(string message)
	{
		MessageBox.Show(message, Controls_base.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	private async void buttonOk_Click(object sender, EventArgs e)
	{
		await SaveChanges();
	}

	/// <summary>
	/// Creation failures leave the dialog open so the name can be corrected; in edit mode this
	/// button only closes.
	/// </summary>
	private void buttonCreate_Click(object sender, EventArgs e)
	{
		if (account == null)
		{
			Close();
			return;
		}
		bool closing = true;
		if (!editChannel)
		{
			ContactItem channel = CreateChannel();
			closing = channel != null;
			IMManager.Instance.StartChat(this, account, channel, null);
		}
		if (closing)
		{
			Close();
		}
	}

	private void buttonCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// In edit mode the chosen contacts are invited right away and a "no_permission" message gets
	/// its own text. In create mode they are only added to the local list and invited after
	/// creation.
	/// </summary>
	private async void buttonAddMember_Click(object sender, EventArgs e)
	{
		if (account == null)
		{
			return;
		}
		FormChatInviteMember dialog = FormChatInviteMember.ShowInviteMember(this, account);
		if (!dialog.SaveClicked)
		{
			return;
		}
		if (editChannel)
		{
			ContactItem channel = this.channel;
			if (channel != null)
			{
				try
				{
					await account.InviteChannelMembers(dialog.SelectedContacts.Select((ContactItem c) => c.PrimaryIM.EnsureNotNull()), channel.PrimaryIM.EnsureNotNull().SpecificUin);
				}
				catch (Exception ex) when (ex.Message == "no_permission")
				{
					ShowErrorMessage(Chat.MissingPermissionErrorMessage);
				}
				catch (Exception ex2)
				{
					ShowErrorMessage(ex2.Message);
				}
			}
			return;
		}
		foreach (ContactItem c2 in dialog.SelectedContacts)
		{
			contacts.Add(c2);
		}
	}

	/// <summary>
	/// In create mode the selection is dropped from the local list; in edit mode the member is
	/// kicked on the account after a confirmation.
	/// </summary>
	private async void buttonRemoveMember_Click(object sender, EventArgs e)
	{
		ContactItem selectedMember = SelectedMember;
		if (selectedMember == null)
		{
			return;
		}
		if (!editChannel)
		{
			contacts.Remove(selectedMember);
		}
		else if (MessageBox.Show(string.Format(Chat.KickChannelMemberQuestion, selectedMember.FileAs, channel.FileAs), Chat.KickChannelMemberTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
		{
			try
			{
				await account.KickChannelMember(selectedMember.PrimaryIM.EnsureNotNull(), channel.PrimaryIM.EnsureNotNull().Uin);
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex.Message);
			}
		}
	}

	/// <summary>
	/// The separator line is drawn only when the Archive, Leave or Delete link is visible, along
	/// the top edge of the clip rectangle.
	/// </summary>
	private void splitterEx1_Paint(object sender, PaintEventArgs e)
	{
		if (labelArchiveChannel.Visible || labelLeaveChannel.Visible || labelDeleteChannel.Visible)
		{
			using Pen pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine);
			e.Graphics.DrawLine(pen, e.ClipRectangle.Left, e.ClipRectangle.Top, e.ClipRectangle.Right, e.ClipRectangle.Top);
		}
	}

	private void borderPanelButtons_Paint(object sender, PaintEventArgs e)
	{
		DrawLabelImage(e.Graphics, MultiResImageResources.Archive, Resources_MultiResImages.Archive_16, labelArchiveChannel);
		DrawLabelImage(e.Graphics, MultiResImageResources.Leave, Resources_MultiResImages.Leave_16, labelLeaveChannel);
		DrawLabelImage(e.Graphics, MultiResImageResources.Trash, Resources_MultiResImages.Trash_16, labelDeleteChannel);
	}

	/// <summary>
	/// Places the icon 4 pixels left of the label and centers it vertically. For example, with Left
	/// 40, Top 10, Height 20 and a 16-pixel image, it is drawn at (20, 12). The supplied fallback
	/// image is used when the list has no suitable size.
	/// </summary>
	private void DrawLabelImage(Graphics g, ImageList imageList, Image image, LinkLabel label)
	{
		int size = ScaleUtils.Scale(this, 16);
		Image iconImage = imageList.GetSuitableImageForSizeRecolored(g, new Size(size, size), Color.Black, label.LinkColor) ?? image;
		g.DrawImage(iconImage, new Point(label.Left - iconImage.Width - 4, label.Top + label.Height / 2 - iconImage.Height / 2));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the two tabs, General with the text fields, splitter and action links, and Members
	/// with the grid and its add and remove buttons, plus the Create, OK and Cancel row. Only the
	/// description box accepts Enter, as a multiline field.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Forms.FormChatProperties));
		this.controlPanelTabSwitcher1 = new MailClient.Common.UI.Controls.ControlPanelSwitcher.ControlPanelTabSwitcher();
		this.switchPanelGeneral = new MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel();
		this.tableLayoutPanelEx3 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
		this.borderPanel2 = new MailClient.UI.Controls.BorderPanel();
		this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
		this.labelChannelName = new MailClient.Common.UI.Controls.RightAlignedLabel();
		this.controlTextBoxChannelName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
		this.labelCreatedBy = new MailClient.Common.UI.Controls.RightAlignedLabel();
		this.controlTextBoxCreator = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
		this.labelTopic = new MailClient.Common.UI.Controls.RightAlignedLabel();
		this.controlTextBoxTopic = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
		this.labelAnnouncement = new MailClient.Common.UI.Controls.RightAlignedLabel();
		this.controlTextBoxAnnouncement = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
		this.labelDescription = new MailClient.Common.UI.Controls.RightAlignedLabel();
		this.controlTextBoxDescription = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
		this.splitterEx1 = new MailClient.Common.UI.Controls.SplitterEx.SplitterEx();
		this.tableLayoutPanelEx4 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
		this.pictureBoxArchiveChannel = new MailClient.Common.UI.Controls.PictureBoxEx();
		this.pictureBoxUnarchiveChannel = new MailClient.Common.UI.Controls.PictureBoxEx();
		this.labelArchiveChannel = new MailClient.Common.UI.Controls.LinkLabelEx();
		this.labelUnarchiveChannel = new MailClient.Common.UI.Controls.LinkLabelEx();
		this.pictureBoxLeaveChannel = new MailClient.Common.UI.Controls.PictureBoxEx();
		this.labelLeaveChannel = new MailClient.Common.UI.Controls.LinkLabelEx();
		this.pictureBoxDeleteChannel = new MailClient.Common.UI.Controls.PictureBoxEx();
		this.labelDeleteChannel = new MailClient.Common.UI.Controls.LinkLabelEx();
		this.switchPanelMembers = new MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel();
		this.borderPanel1 = new MailClient.UI.Controls.BorderPanel();
		this.tableLayoutPanelEx2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
		this.controlChannelMembersDataGrid1 = new MailClient.UI.Controls.ControlChannelMembersDataGrid();
		this.buttonRemoveMember = new MailClient.Common.UI.Controls.ControlButton();
		this.buttonAddMember = new MailClient.Common.UI.Controls.ControlButton();
		this.buttonOk = new MailClient.Common.UI.Controls.ControlButton();
		this.buttonCancel = new MailClient.Common.UI.Controls.ControlButton();
		this.buttonCreate = new MailClient.Common.UI.Controls.ControlButton();
		this.tableLayoutPanelEx5 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
		this.labelJoinChannel = new MailClient.Common.UI.Controls.LinkLabelEx();
		this.pictureBoxJoinChannel = new MailClient.Common.UI.Controls.PictureBoxEx();
		this.controlPanelTabSwitcher1.SuspendLayout();
		this.switchPanelGeneral.SuspendLayout();
		this.tableLayoutPanelEx3.SuspendLayout();
		this.borderPanel2.SuspendLayout();
		this.tableLayoutPanelEx1.SuspendLayout();
		this.tableLayoutPanelEx4.SuspendLayout();
		this.switchPanelMembers.SuspendLayout();
		this.borderPanel1.SuspendLayout();
		this.tableLayoutPanelEx2.SuspendLayout();
		this.tableLayoutPanelEx5.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		base.SuspendLayout();
		this.controlPanelTabSwitcher1.BorderStyle = MailClient.Common.UI.Controls.ControlPanelSwitcher.BorderStyle.Bottom;
		this.controlPanelTabSwitcher1.Controls.Add(this.switchPanelGeneral);
		this.controlPanelTabSwitcher1.Controls.Add(this.switchPanelMembers);
		resources.ApplyResources(this.controlPanelTabSwitcher1, "controlPanelTabSwitcher1");
		this.controlPanelTabSwitcher1.Name = "controlPanelTabSwitcher1";
		this.controlPanelTabSwitcher1.TabSize = new System.Drawing.Size(0, 0);
		this.switchPanelGeneral.Controls.Add(this.tableLayoutPanelEx3);
		resources.ApplyResources(this.switchPanelGeneral, "switchPanelGeneral");
		this.switchPanelGeneral.Name = "switchPanelGeneral";
		this.switchPanelGeneral.TabStop = true;
		resources.ApplyResources(this.tableLayoutPanelEx3, "tableLayoutPanelEx3");
		this.tableLayoutPanelEx3.Controls.Add(this.borderPanel2, 0, 0);
		this.tableLayoutPanelEx3.Controls.Add(this.splitterEx1, 0, 1);
		this.tableLayoutPanelEx3.Controls.Add(this.tableLayoutPanelEx4, 0, 2);
		this.tableLayoutPanelEx3.Name = "tableLayoutPanelEx3";
		this.borderPanel2.Controls.Add(this.tableLayoutPanelEx1);
		resources.ApplyResources(this.borderPanel2, "borderPanel2");
		this.borderPanel2.Name = "borderPanel2";
		resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
		this.tableLayoutPanelEx1.Controls.Add(this.labelChannelName, 0, 0);
		this.tableLayoutPanelEx1.Controls.Add(this.controlTextBoxChannelName, 1, 0);
		this.tableLayoutPanelEx1.Controls.Add(this.labelCreatedBy, 0, 1);
		this.tableLayoutPanelEx1.Controls.Add(this.controlTextBoxCreator, 1, 1);
		this.tableLayoutPanelEx1.Controls.Add(this.labelTopic, 0, 2);
		this.tableLayoutPanelEx1.Controls.Add(this.controlTextBoxTopic, 1, 2);
		this.tableLayoutPanelEx1.Controls.Add(this.labelAnnouncement, 0, 3);
		this.tableLayoutPanelEx1.Controls.Add(this.controlTextBoxAnnouncement, 1, 3);
		this.tableLayoutPanelEx1.Controls.Add(this.labelDescription, 0, 4);
		this.tableLayoutPanelEx1.Controls.Add(this.controlTextBoxDescription, 1, 4);
		this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
		resources.ApplyResources(this.labelChannelName, "labelChannelName");
		this.labelChannelName.Name = "labelChannelName";
		resources.ApplyResources(this.controlTextBoxChannelName, "controlTextBoxChannelName");
		this.controlTextBoxChannelName.Name = "controlTextBoxChannelName";
		this.controlTextBoxChannelName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(controlTextBoxChannelName_TextChanged);
		resources.ApplyResources(this.labelCreatedBy, "labelCreatedBy");
		this.labelCreatedBy.Name = "labelCreatedBy";
		resources.ApplyResources(this.controlTextBoxCreator, "controlTextBoxCreator");
		this.controlTextBoxCreator.Name = "controlTextBoxCreator";
		resources.ApplyResources(this.labelTopic, "labelTopic");
		this.labelTopic.Name = "labelTopic";
		resources.ApplyResources(this.controlTextBoxTopic, "controlTextBoxTopic");
		this.controlTextBoxTopic.Name = "controlTextBoxTopic";
		resources.ApplyResources(this.labelAnnouncement, "labelAnnouncement");
		this.labelAnnouncement.Name = "labelAnnouncement";
		resources.ApplyResources(this.controlTextBoxAnnouncement, "controlTextBoxAnnouncement");
		this.controlTextBoxAnnouncement.Name = "controlTextBoxAnnouncement";
		resources.ApplyResources(this.labelDescription, "labelDescription");
		this.labelDescription.Name = "labelDescription";
		this.controlTextBoxDescription.AllowEnterKey = true;
		resources.ApplyResources(this.controlTextBoxDescription, "controlTextBoxDescription");
		this.controlTextBoxDescription.Multiline = true;
		this.controlTextBoxDescription.Name = "controlTextBoxDescription";
		resources.ApplyResources(this.splitterEx1, "splitterEx1");
		this.splitterEx1.Name = "splitterEx1";
		this.splitterEx1.SplitterMode = MailClient.Common.UI.Controls.SplitterEx.SplitterEx.SplitterModes.Scaling;
		this.splitterEx1.TabStop = false;
		this.splitterEx1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitterEx1_Paint);
		resources.ApplyResources(this.tableLayoutPanelEx4, "tableLayoutPanelEx4");
		this.tableLayoutPanelEx4.Controls.Add(this.pictureBoxArchiveChannel, 0, 0);
		this.tableLayoutPanelEx4.Controls.Add(this.labelArchiveChannel, 1, 0);
		this.tableLayoutPanelEx4.Controls.Add(this.pictureBoxUnarchiveChannel, 0, 1);
		this.tableLayoutPanelEx4.Controls.Add(this.labelUnarchiveChannel, 1, 1);
		this.tableLayoutPanelEx4.Controls.Add(this.pictureBoxLeaveChannel, 0, 2);
		this.tableLayoutPanelEx4.Controls.Add(this.labelLeaveChannel, 1, 2);
		this.tableLayoutPanelEx4.Controls.Add(this.pictureBoxJoinChannel, 0, 3);
		this.tableLayoutPanelEx4.Controls.Add(this.labelJoinChannel, 1, 3);
		this.tableLayoutPanelEx4.Controls.Add(this.pictureBoxDeleteChannel, 0, 4);
		this.tableLayoutPanelEx4.Controls.Add(this.labelDeleteChannel, 1, 4);
		this.tableLayoutPanelEx4.Name = "tableLayoutPanelEx4";
		resources.ApplyResources(this.pictureBoxArchiveChannel, "pictureBoxArchiveChannel");
		this.pictureBoxArchiveChannel.Name = "pictureBoxArchiveChannel";
		resources.ApplyResources(this.pictureBoxUnarchiveChannel, "pictureBoxUnarchiveChannel");
		this.pictureBoxUnarchiveChannel.Name = "pictureBoxUnarchiveChannel";
		resources.ApplyResources(this.labelArchiveChannel, "labelArchiveChannel");
		this.labelArchiveChannel.Name = "labelArchiveChannel";
		this.labelArchiveChannel.TabStop = true;
		this.labelArchiveChannel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelArchiveChannel_LinkClicked);
		resources.ApplyResources(this.labelUnarchiveChannel, "labelUnarchiveChannel");
		this.labelUnarchiveChannel.Name = "labelUnarchiveChannel";
		this.labelUnarchiveChannel.TabStop = true;
		this.labelUnarchiveChannel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelUnarchiveChannel_LinkClicked);
		resources.ApplyResources(this.pictureBoxLeaveChannel, "pictureBoxLeaveChannel");
		this.pictureBoxLeaveChannel.Name = "pictureBoxLeaveChannel";
		resources.ApplyResources(this.labelLeaveChannel, "labelLeaveChannel");
		this.labelLeaveChannel.Name = "labelLeaveChannel";
		this.labelLeaveChannel.TabStop = true;
		this.labelLeaveChannel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelLeaveChannel_LinkClicked);
		resources.ApplyResources(this.pictureBoxDeleteChannel, "pictureBoxDeleteChannel");
		this.pictureBoxDeleteChannel.Name = "pictureBoxDeleteChannel";
		resources.ApplyResources(this.labelDeleteChannel, "labelDeleteChannel");
		this.labelDeleteChannel.Name = "labelDeleteChannel";
		this.labelDeleteChannel.TabStop = true;
		this.labelDeleteChannel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelDeleteChannel_LinkClicked);
		this.switchPanelMembers.Controls.Add(this.borderPanel1);
		resources.ApplyResources(this.switchPanelMembers, "switchPanelMembers");
		this.switchPanelMembers.Name = "switchPanelMembers";
		this.switchPanelMembers.TabStop = true;
		this.borderPanel1.Controls.Add(this.tableLayoutPanelEx2);
		resources.ApplyResources(this.borderPanel1, "borderPanel1");
		this.borderPanel1.Name = "borderPanel1";
		resources.ApplyResources(this.tableLayoutPanelEx2, "tableLayoutPanelEx2");
		this.tableLayoutPanelEx2.Controls.Add(this.controlChannelMembersDataGrid1, 0, 0);
		this.tableLayoutPanelEx2.Controls.Add(this.buttonRemoveMember, 1, 1);
		this.tableLayoutPanelEx2.Controls.Add(this.buttonAddMember, 0, 1);
		this.tableLayoutPanelEx2.Name = "tableLayoutPanelEx2";
		this.controlChannelMembersDataGrid1.AllowGroupHeaderSelection = false;
		this.controlChannelMembersDataGrid1.AutomaticallyResizeColumnsToFit = true;
		this.controlChannelMembersDataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tableLayoutPanelEx2.SetColumnSpan(this.controlChannelMembersDataGrid1, 2);
		resources.ApplyResources(this.controlChannelMembersDataGrid1, "controlChannelMembersDataGrid1");
		this.controlChannelMembersDataGrid1.FullRowSelect = true;
		this.controlChannelMembersDataGrid1.GridStyle = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.Standard;
		this.controlChannelMembersDataGrid1.MultiLine = true;
		this.controlChannelMembersDataGrid1.MultilineVerticalMargin = 4;
		this.controlChannelMembersDataGrid1.Name = "controlChannelMembersDataGrid1";
		this.controlChannelMembersDataGrid1.ShowColumnHeader = false;
		resources.ApplyResources(this.buttonRemoveMember, "buttonRemoveMember");
		this.buttonRemoveMember.Name = "buttonRemoveMember";
		this.buttonRemoveMember.Click += new System.EventHandler(buttonRemoveMember_Click);
		resources.ApplyResources(this.buttonAddMember, "buttonAddMember");
		this.buttonAddMember.Name = "buttonAddMember";
		this.buttonAddMember.Click += new System.EventHandler(buttonAddMember_Click);
		resources.ApplyResources(this.buttonOk, "buttonOk");
		this.buttonOk.IsHighlighted = true;
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.Click += new System.EventHandler(buttonOk_Click);
		resources.ApplyResources(this.buttonCancel, "buttonCancel");
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
		resources.ApplyResources(this.buttonCreate, "buttonCreate");
		this.buttonCreate.IsHighlighted = true;
		this.buttonCreate.Name = "buttonCreate";
		this.buttonCreate.Click += new System.EventHandler(buttonCreate_Click);
		resources.ApplyResources(this.tableLayoutPanelEx5, "tableLayoutPanelEx5");
		this.tableLayoutPanelEx5.Controls.Add(this.buttonCreate, 1, 0);
		this.tableLayoutPanelEx5.Controls.Add(this.buttonOk, 2, 0);
		this.tableLayoutPanelEx5.Controls.Add(this.buttonCancel, 3, 0);
		this.tableLayoutPanelEx5.Name = "tableLayoutPanelEx5";
		resources.ApplyResources(this.labelJoinChannel, "labelJoinChannel");
		this.labelJoinChannel.Name = "labelJoinChannel";
		this.labelJoinChannel.TabStop = true;
		this.labelJoinChannel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelJoinChannel_LinkClicked);
		resources.ApplyResources(this.pictureBoxJoinChannel, "pictureBoxJoinChannel");
		this.pictureBoxJoinChannel.Name = "pictureBoxJoinChannel";
		resources.ApplyResources(this, "$this");
		base.Controls.Add(this.controlPanelTabSwitcher1);
		base.Controls.Add(this.tableLayoutPanelEx5);
		this.DoubleBuffered = true;
		base.IconLight = ((System.Drawing.Icon)(resources.GetObject("$this.IconLight")));
		base.KeyPreview = true;
		base.Name = "FormChatProperties";
		this.controlPanelTabSwitcher1.ResumeLayout(false);
		this.switchPanelGeneral.ResumeLayout(false);
		this.tableLayoutPanelEx3.ResumeLayout(false);
		this.borderPanel2.ResumeLayout(false);
		this.tableLayoutPanelEx1.ResumeLayout(false);
		this.tableLayoutPanelEx1.PerformLayout();
		this.tableLayoutPanelEx4.ResumeLayout(false);
		this.switchPanelMembers.ResumeLayout(false);
		this.borderPanel1.ResumeLayout(false);
		this.tableLayoutPanelEx2.ResumeLayout(false);
		this.tableLayoutPanelEx2.PerformLayout();
		this.tableLayoutPanelEx5.ResumeLayout(false);
		this.tableLayoutPanelEx5.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		base.ResumeLayout(false);
	}
}
