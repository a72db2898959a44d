using System.ComponentModel;
using MailClient.Accounts;
using MailClient.UI.Controls.Mail;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The emoji list of the chat composer: the compose editor's ':' emoji list, bound to the chat's account.
/// </summary>
public class ChatColonEmojiPopupWindowHelper : MailColonEmojiPopupWindowHelper
{
	public ChatColonEmojiPopupWindowHelper(IContainer container)
		: base(container)
	{
	}

	/// <summary>
	/// The IM account of the chat the list works for.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IIMAccount? Account { get; set; }
}
