using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Contact;
using MailClient.UI.Controls.Chat;
using MailClient.UI.Controls.ControlSidebar;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The box of the right spine that shows one chat thread: its first message and the replies,
/// with the composer to reply in the thread.
/// </summary>
public class ControlSidebarBoxThread : ControlSidebarBox
{
	/// <summary>
	/// The thread a box shows: the account, the channel (or contact) and the thread's id, and
	/// whether messages found by the current search are shown too.
	/// </summary>
	public class ChatThreadProperties
	{
		public ChatThreadProperties(IIMAccount account, IContact contact, string thread, bool includeSearchResults)
		{
			Account = account;
			Contact = contact;
			Thread = thread;
			IncludeSearchResults = includeSearchResults;
		}

		public IIMAccount Account { get; }

		public IContact Contact { get; }

		public string Thread { get; }

		public bool IncludeSearchResults { get; }
	}

	public ControlSidebarBoxThread()
	{
		ChatControl = new ControlChat(true) { Dock = DockStyle.Fill, Visible = false };
		Controls.Add(ChatControl);
	}

	/// <summary>The chat control showing the thread.</summary>
	public ControlChat ChatControl { get; }

	/// <summary>The thread shown, or null.</summary>
	public ChatThreadProperties? ShownThread { get; private set; }

	/// <summary>
	/// Shows the thread; the same thread shown again is only reloaded when
	/// <paramref name="forceReload"/> is set.
	/// </summary>
	public void ShowThread(ChatThreadProperties thread, bool forceReload)
	{
		if (!forceReload && ShownThread != null && ChatControl.Thread == thread.Thread && ChatControl.Account == thread.Account)
			return;
		ShownThread = thread;
		var properties = new ChatProperties(thread.Account, thread.Contact)
		{
			Thread = thread.Thread,
			EnableMessageSelection = true,
			CanReplyToMessage = false,
			// Search results are shown in the thread only when asked for; they are not marked read.
			UpdateLastRead = !thread.IncludeSearchResults,
		};
		ChatControl.SetChannel(properties, new FolderMessageHistoryProvider(properties));
		ChatControl.Visible = true;
	}
}
