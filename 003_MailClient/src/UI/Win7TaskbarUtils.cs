using Foundation;

namespace MailClient.UI;

/// <summary>
/// The taskbar of Windows 7 and later. In this edition the Dock stands for it: the jump list becomes the
/// Dock menu (posted as the bundle's JumplistChanged notification, which AppDelegateMessageFilter turns
/// into menu items whose arguments go to the running instance), and the taskbar progress is the Dock tile's.
/// </summary>
public static class Win7TaskbarUtils
{
	public const string NewMailParameter = "/newmail";
	public const string NewContactParameter = "/newcontact";
	public const string NewEventParameter = "/newevent";
	public const string NewTaskParameter = "/newtask";
	public const string NewNoteParameter = "/newnote";
	public const string NewChatMessageParameter = "/newchatmessage";
	public const string NewMainFormMailParameter = "/newmainformmail";
	public const string NewMainFormCalendarParameter = "/newmainformcalendar";
	public const string NewMainFormContactParameter = "/newmainformcontact";
	public const string NewMainFormTaskParameter = "/newmainformtask";
	public const string NewMainFormAttachmentParameter = "/newmainformattachment";
	public const string NewMainFormNoteParameter = "/newmainformnote";
	public const string NewMainFormChatParameter = "/newmainformchat";

	private static bool progressPaused;

	/// <summary>
	/// The Dock is there whenever the application runs.
	/// </summary>
	public static bool IsSupported => true;

	/// <summary>
	/// Shows the Dock tile's progress as paused (while the application waits for the user).
	/// </summary>
	public static void PauseProgress() => progressPaused = true;

	/// <summary>
	/// Shows the Dock tile's progress as running again.
	/// </summary>
	public static void ResumeProgress() => progressPaused = false;

	/// <summary>
	/// Gives the Dock menu its entries: new message, event, task, contact, note (and chat message
	/// where chat is available), each starting the instance with its parameter.
	/// </summary>
	public static void CreateJumpList()
	{
		var items = new List<NSObject>
		{
			JumpItem(MailClient.Resources.UI.Menus.NewMessage, NewMailParameter),
			JumpItem(MailClient.Resources.UI.Menus.NewEvent, NewEventParameter),
			JumpItem(MailClient.Resources.UI.Menus.NewTask, NewTaskParameter),
			JumpItem(MailClient.Resources.UI.Menus.NewContact, NewContactParameter),
			JumpItem(MailClient.Resources.UI.Menus.NewNote, NewNoteParameter),
		};
		if (BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
			items.Add(JumpItem(MailClient.Resources.UI.Menus.NewChatMessage, NewChatMessageParameter));
		PostJumpList(items);
	}

	/// <summary>
	/// Takes the entries out of the Dock menu again.
	/// </summary>
	public static void DisposeJumpList() => PostJumpList(new List<NSObject>());

	private static NSObject JumpItem(string title, string parameter)
	{
		var item = new NSMutableDictionary();
		item["title"] = new NSString(title);
		item["args"] = NSArray.FromNSObjects(new NSString(parameter));
		return item;
	}

	private static void PostJumpList(List<NSObject> items)
	{
		var jumplist = new NSMutableDictionary();
		jumplist["items"] = NSArray.FromNSObjects(items.ToArray());
		NSDistributedNotificationCenter.DefaultCenter.PostNotificationName(NSBundle.MainBundle.BundleIdentifier + ".JumplistChanged", null, jumplist, true);
	}
}
