using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// Shows or hides the sender pictures of the mail lists.
/// </summary>
public static class AvatarUtils
{
	/// <summary>
	/// Hides (or shows) the avatars of the list: the setting is stored, the behaviour of the list
	/// draws them or not, and the list is repainted.
	/// </summary>
	public static void ChangeAvatarVisibility<T1, T2>(controlCategorizableItemListWithSubItem<T1, T2> list, bool hide, MessageItemBehaviour<T1, T2>? behaviour)
		where T1 : StoredItem
		where T2 : StoredItem
	{
		Program.Settings.ShowAvatarsInMessageList = !hide;
		if (behaviour != null)
			behaviour.ShowAvatar = !hide;
		list.DataGrid.Invalidate();
	}
}
