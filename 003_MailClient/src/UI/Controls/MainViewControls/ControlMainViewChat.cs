using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query;
using MailClient.UI.Controls.Chat;

namespace MailClient.UI.Controls.MainViewControls;

/// <summary>
/// The chat view of the main window: the chat of the selected channel (or contact, or special
/// folder such as the starred messages) of the selected chat account.
/// </summary>
public class ControlMainViewChat : UserControl, IMainViewControl, IItemsViewControl
{
	private readonly ControlChat controlChat;
	private IIMAccount? selectedAccount;
	private IViewProvider? cachedProvider;

	public ControlMainViewChat()
	{
		controlChat = new ControlChat { Dock = DockStyle.Fill };
		Controls.Add(controlChat);
		controlChat.SelectedMessageChanged += (sender, message) => SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>The chat account of the view: the one of the channel shown, else the one last set.</summary>
	public IIMAccount? SelectedAccount => controlChat.Account ?? selectedAccount;

	/// <summary>The channel (or contact) whose chat is shown, or null.</summary>
	public IContact? SelectedChannel => controlChat.Channel;

	/// <summary>The message selected in the chat, or null.</summary>
	public IIMMessage? SelectedMessage => controlChat.SelectedMessage;

	/// <summary>
	/// Makes <paramref name="account"/> the account of the view; the chat of a channel of another
	/// account is closed.
	/// </summary>
	public void SetAccount(IIMAccount? account)
	{
		if (controlChat.Account != null && controlChat.Account != account)
			controlChat.CloseChat(true, true, true);
		selectedAccount = account;
	}

	/// <summary>Sets the presence of the selected account.</summary>
	public void SetAccountStatus(OnlineStatus status)
	{
		var account = SelectedAccount;
		if (account == null)
			return;
		account.Status = new ExtendedOnlineStatus(status, account.Status?.StatusText);
	}

	/// <summary>
	/// Shows the chat of the channel (or of the contact, <paramref name="isChat"/>: a direct chat,
	/// which has no threads to reply in). Unless <paramref name="hideRightSide"/> is set, the
	/// chat takes the focus, ready for typing.
	/// </summary>
	public void SelectChannel(IContact channel, bool isChat = false, bool hideRightSide = false)
	{
		var account = (channel as ContactItem)?.Folder?.Account as IIMAccount ?? SelectedAccount;
		if (account == null)
			return;
		selectedAccount = account;
		var properties = new ChatProperties(account, channel)
		{
			EnableMessageSelection = true,
			CanReplyToMessage = !isChat,
		};
		controlChat.SetChannel(properties, new FolderMessageHistoryProvider(properties));
		if (!hideRightSide)
			controlChat.Focus();
	}

	/// <summary>
	/// Shows the chat of the channel with the message selected.
	/// </summary>
	public void ShowMessage(IContact channel, string messageId)
	{
		var account = (channel as ContactItem)?.Folder?.Account as IIMAccount ?? SelectedAccount;
		if (account == null)
			return;
		selectedAccount = account;
		var properties = new ChatProperties(account, channel)
		{
			EnableMessageSelection = true,
			CanReplyToMessage = true,
			PreselectedMessageId = messageId,
		};
		controlChat.SetChannel(properties, new FolderMessageHistoryProvider(properties));
	}

	/// <summary>
	/// Shows the messages of a special folder of the account over all its channels: the thread
	/// replies, the mentions of the user or the starred messages.
	/// </summary>
	public void SelectSpecialChannel(IIMAccount account, ChatSpecialFolderType type)
	{
		selectedAccount = account;
		var properties = new ChatProperties(account, null!)
		{
			ChatFolder = account.GetHomeSet(FolderType.Chat).FirstOrDefault(),
			ShowStarred = type == ChatSpecialFolderType.Starred,
			ShowChannelLink = true,
			UpdateLastRead = false,
			EnableMessageSelection = true,
		};
		controlChat.SetChannel(properties, new FolderMessageHistoryProvider(properties));
	}

	/// <summary>
	/// Shows only the messages of the open channel that hold <paramref name="searchText"/>
	/// (highlighted); an empty text shows the whole channel again.
	/// </summary>
	public void SetCurrentChannelSearch(string searchText, IViewProvider? provider)
	{
		var current = controlChat.Properties;
		if (current == null)
			return;
		var properties = new ChatProperties(current.IMAccount, current.Contact)
		{
			ContactFolder = current.ContactFolder,
			ChatFolder = current.ChatFolder,
			Thread = current.Thread,
			ShowThreadReplies = current.ShowThreadReplies,
			ShowMyMentions = current.ShowMyMentions,
			ShowStarred = current.ShowStarred,
			ShowChannelLink = current.ShowChannelLink,
			EnableMessageSelection = current.EnableMessageSelection,
			CanReplyToMessage = current.CanReplyToMessage,
			HighlightText = string.IsNullOrWhiteSpace(searchText) ? null : searchText,
			UpdateLastRead = string.IsNullOrWhiteSpace(searchText),
		};
		controlChat.SetChannel(properties, new FolderMessageHistoryProvider(properties, properties.HighlightText));
	}

	#region IMainViewControl

	public event EventHandler<MainViewControlEventArgs>? EventOccurred;

	/// <summary>The chat folders selected in the left spine.</summary>
	public IViewProvider? ViewProvider => cachedProvider;

	public bool ShowSearchBox => true;

	/// <summary>The chat shows no sub-view of its folder.</summary>
	public QueryCondition? SubViewQuery => null;

	/// <summary>The open chat is shown anew from the chat folder.</summary>
	public void RefreshData()
	{
		var current = controlChat.Properties;
		if (current == null)
			return;
		controlChat.SetChannel(current, new FolderMessageHistoryProvider(current, current.HighlightText));
	}

	public void RefreshView()
	{
		controlChat.RefreshDatesOnTimeZoneChange();
	}

	/// <summary>After midnight the day headers of the messages are written anew.</summary>
	public void RefreshGroups()
	{
		controlChat.RefreshDatesOnTimeZoneChange();
	}

	public void Activated()
	{
		if (controlChat.Properties != null)
			controlChat.ActivateTextMessageControl();
	}

	public void Deactivated()
	{
	}

	public CommandArgs QueryCommandState(FormMainCommand command)
	{
		switch (command)
		{
			case FormMainCommand.Delete:
			case FormMainCommand.ThreadReply:
			case FormMainCommand.AddReaction:
			case FormMainCommand.RemindMeMessage:
				return new CommandArgs { Enabled = SelectedMessage != null };
			case FormMainCommand.Search:
				return new CommandArgs { Enabled = controlChat.Properties != null };
			default:
				return CommandArgs.Default;
		}
	}

	/// <summary>
	/// Performs the chat commands of the main window on the selected message: Delete,
	/// ThreadReply (opens its thread), AddReaction, RemindMeMessage; and Search with the text to
	/// look for in the open channel.
	/// </summary>
	public async void PerformCommand(FormMainCommand command, object value = null)
	{
		switch (command)
		{
			case FormMainCommand.Delete when SelectedMessage != null:
				await controlChat.DeleteSelectedMessageAsync();
				break;
			case FormMainCommand.ThreadReply when SelectedMessage != null:
				controlChat.OpenSelectedMessageThread();
				break;
			case FormMainCommand.AddReaction when SelectedMessage is IIMMessage reacted:
				controlChat.AddReaction(reacted);
				break;
			case FormMainCommand.RemindMeMessage when SelectedMessage is IIMMessage reminded:
				controlChat.RemindMeMessage(reminded);
				break;
			case FormMainCommand.Search:
				SetCurrentChannelSearch(value as string ?? string.Empty, null);
				break;
		}
	}

	/// <summary>The chat is not batched.</summary>
	public void BeginUpdate()
	{
	}

	public void EndUpdate()
	{
	}

	/// <summary>The chat draws no header of the main window's height.</summary>
	public void SetHeaderHeight(int value)
	{
	}

	/// <summary>The messages are read whole from the chat folder; no view modifier applies.</summary>
	public void SetViewModifiers(ViewModifiers viewModifiers)
	{
	}

	#endregion

	#region IItemsViewControl

	public event EventHandler? SelectedItemsChanged;

	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	/// <summary>
	/// Keeps the chat folders selected in the left spine; the channel shown is chosen by
	/// SelectChannel.
	/// </summary>
	public void SetFolder(IViewProvider? provider, object? tag = null)
	{
		cachedProvider = provider;
		FolderChanged?.Invoke(this, new ViewProviderEventArgs { ViewProvider = provider });
	}

	/// <summary>New messages are written in the open channel, not in a folder.</summary>
	public void SetFolderNew(Folder? folderNew)
	{
	}

	/// <summary>The chat has no columns.</summary>
	public void SetFolderColumns(Folder? folderColumns)
	{
	}

	/// <summary>The chat reads its messages when the channel is set.</summary>
	public void WaitForSetFolderAsync()
	{
	}

	public void SelectedFolderClicked(Folder folder)
	{
		if (controlChat.Properties != null)
			controlChat.ActivateTextMessageControl();
	}

	/// <summary>The search of the main window looks in the open channel.</summary>
	public void SetSearch(string searchTerm, IViewProvider provider, Folder? folderNew, Folder? folderColumns)
	{
		SetCurrentChannelSearch(searchTerm, provider);
	}

	public void ResetSearch()
	{
		if (controlChat.Properties?.HighlightText != null)
			SetCurrentChannelSearch(string.Empty, null);
	}

	public bool IsAnyItemSelected() => SelectedMessage != null;

	public bool CanPrintAll() => false;

	/// <summary>Nothing is pasted into the chat from the main window.</summary>
	public bool CanPaste(IDataObject? clipboardObject) => false;

	/// <summary>Chat messages carry no flag.</summary>
	public void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged)
	{
		hasFlagged = false;
		hasUnflagged = false;
	}

	#endregion
}
