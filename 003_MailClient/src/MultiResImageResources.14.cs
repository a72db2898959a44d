/*
 * Builds one image list per icon on first use, caches it in a static field and returns that same
 * instance on every later read. Each getter checks its backing field for null. If the field is
 * null, the getter creates an ImageList, registers one parameterless delegate per ImageListSize
 * that reads the matching Resources_MultiResImages member, and stores the list before returning
 * it. Building a list only stores the delegates, so no bitmap resource is read until ImageList
 * invokes one. No getter reads another, so the properties can be used in any order.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient;

public static partial class MultiResImageResources 
{
	/// <summary>
	/// Returns the shared send-later list. The first read pays for creating it and registering
	/// seven sizes, and each later read costs only the null test.
	/// </summary>
	public static ImageList SendLater
	{
		get
		{
			// A null field is the only trigger for building. Nothing in this class sets the field
			// back to null, so a change to the AddImage calls below shows up only in a process
			// that has not yet read SendLater.
			if (_send_later == null)
			{
				// The new list is stored in the field before any size is added, so the field is
				// already non-null while the seven AddImage calls run.
				_send_later = new ImageList();
				// Each call pairs a delegate with an ImageListSize. The resource suffix and the
				// enum value must name the same size, such as Send_later_24 with ImageSize24, or a
				// request for that size is served an image made for another size.
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_128; }, ImageListSize.ImageSize128);
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_16; }, ImageListSize.ImageSize16);
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_20; }, ImageListSize.ImageSize20);
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_24; }, ImageListSize.ImageSize24);
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_32; }, ImageListSize.ImageSize32);
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_48; }, ImageListSize.ImageSize48);
				_send_later.AddImage(() => { return Resources_MultiResImages.Send_later_64; }, ImageListSize.ImageSize64);
			}

			// Every caller gets this one instance, so anything done to it through one reference is
			// seen by every later reader of SendLater.
			return _send_later;
		}
	}

	/// <summary>
	/// Follows the same lazy pattern with _rewrite as its cache and registers seven sizes: 128,
	/// then 16, 20, 24, 32, 48 and 64.
	/// </summary>
	public static ImageList Rewrite
	{
		get
		{
			if (_rewrite == null)
			{
				_rewrite = new ImageList();
				// The lambda is only stored here. Rewrite_128 is read when the delegate is
				// invoked, and read again on each further invocation rather than captured now.
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_128; }, ImageListSize.ImageSize128);
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_16; }, ImageListSize.ImageSize16);
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_20; }, ImageListSize.ImageSize20);
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_24; }, ImageListSize.ImageSize24);
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_32; }, ImageListSize.ImageSize32);
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_48; }, ImageListSize.ImageSize48);
				_rewrite.AddImage(() => { return Resources_MultiResImages.Rewrite_64; }, ImageListSize.ImageSize64);
			}

			return _rewrite;
		}
	}

	/// <summary>
	/// The rephrase list lives in _rephrase from the first read onward, because no code here clears
	/// it.
	/// </summary>
	public static ImageList Rephrase
	{
		get
		{
			if (_rephrase == null)
			{
				_rephrase = new ImageList();
				// The delegate takes no arguments and always returns the one resource it names, so
				// the size it serves is fixed by the ImageListSize passed beside it.
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_128; }, ImageListSize.ImageSize128);
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_16; }, ImageListSize.ImageSize16);
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_20; }, ImageListSize.ImageSize20);
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_24; }, ImageListSize.ImageSize24);
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_32; }, ImageListSize.ImageSize32);
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_48; }, ImageListSize.ImageSize48);
				_rephrase.AddImage(() => { return Resources_MultiResImages.Rephrase_64; }, ImageListSize.ImageSize64);
			}

			return _rephrase;
		}
	}

	/// <summary>
	/// Built like the lists above: one null test, one new ImageList and seven registrations, all
	/// done only on the first read.
	/// </summary>
	public static ImageList Proofread
	{
		get
		{
			// For example, the first read finds _proofread null, builds a list with seven entries
			// and stores it. A second read finds it non-null and goes straight to the return.
			if (_proofread == null)
			{
				_proofread = new ImageList();
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_128; }, ImageListSize.ImageSize128);
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_16; }, ImageListSize.ImageSize16);
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_20; }, ImageListSize.ImageSize20);
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_24; }, ImageListSize.ImageSize24);
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_32; }, ImageListSize.ImageSize32);
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_48; }, ImageListSize.ImageSize48);
				_proofread.AddImage(() => { return Resources_MultiResImages.Proofread_64; }, ImageListSize.ImageSize64);
			}

			return _proofread;
		}
	}

	/// <summary>
	/// Lengthen registers the same seven sizes as most properties here, each pointing at a
	/// Lengthen_ resource with the matching numeric suffix.
	/// </summary>
	public static ImageList Lengthen
	{
		get
		{
			if (_lengthen == null)
			{
				_lengthen = new ImageList();
				// Adding a new size means adding both the resource member and a line like this
				// one, with the enum value that matches its suffix.
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_128; }, ImageListSize.ImageSize128);
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_16; }, ImageListSize.ImageSize16);
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_20; }, ImageListSize.ImageSize20);
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_24; }, ImageListSize.ImageSize24);
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_32; }, ImageListSize.ImageSize32);
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_48; }, ImageListSize.ImageSize48);
				_lengthen.AddImage(() => { return Resources_MultiResImages.Lengthen_64; }, ImageListSize.ImageSize64);
			}

			return _lengthen;
		}
	}

	/// <summary>
	/// The property is named GenerateText, but its resources and field use Generate_text. Renaming
	/// the property leaves the resource lookups untouched.
	/// </summary>
	public static ImageList GenerateText
	{
		get
		{
			// _generate_text is filled on the first read, so the cost of building the list falls
			// on whichever caller reads it first.
			if (_generate_text == null)
			{
				_generate_text = new ImageList();
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_128; }, ImageListSize.ImageSize128);
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_16; }, ImageListSize.ImageSize16);
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_20; }, ImageListSize.ImageSize20);
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_24; }, ImageListSize.ImageSize24);
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_32; }, ImageListSize.ImageSize32);
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_48; }, ImageListSize.ImageSize48);
				_generate_text.AddImage(() => { return Resources_MultiResImages.Generate_text_64; }, ImageListSize.ImageSize64);
			}

			return _generate_text;
		}
	}

	/// <summary>
	/// Caches the delete-permanently list in _delete_permanently. The getter never returns null,
	/// because the field is assigned a new list whenever it is found null.
	/// </summary>
	public static ImageList DeletePermanently
	{
		get
		{
			if (_delete_permanently == null)
			{
				_delete_permanently = new ImageList();
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_128; }, ImageListSize.ImageSize128);
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_16; }, ImageListSize.ImageSize16);
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_20; }, ImageListSize.ImageSize20);
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_24; }, ImageListSize.ImageSize24);
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_32; }, ImageListSize.ImageSize32);
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_48; }, ImageListSize.ImageSize48);
				_delete_permanently.AddImage(() => { return Resources_MultiResImages.Delete_permanently_64; }, ImageListSize.ImageSize64);
			}

			return _delete_permanently;
		}
	}

	/// <summary>
	/// Despite the Small in its name, TrashSmall registers all seven sizes from 16 to 128, just as
	/// the other properties do.
	/// </summary>
	public static ImageList TrashSmall
	{
		get
		{
			if (_trash_small == null)
			{
				_trash_small = new ImageList();
				// Only the Trash_small_ resources are wired here, so a change to those resources
				// changes this list and no other.
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_128; }, ImageListSize.ImageSize128);
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_16; }, ImageListSize.ImageSize16);
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_20; }, ImageListSize.ImageSize20);
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_24; }, ImageListSize.ImageSize24);
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_32; }, ImageListSize.ImageSize32);
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_48; }, ImageListSize.ImageSize48);
				_trash_small.AddImage(() => { return Resources_MultiResImages.Trash_small_64; }, ImageListSize.ImageSize64);
			}

			return _trash_small;
		}
	}

	/// <summary>
	/// The resource members read here are spelled with a lowercase send_ prefix, unlike the
	/// capitalised members used by the other properties. Lookups must use that exact spelling.
	/// </summary>
	public static ImageList Send
	{
		get
		{
			if (_send == null)
			{
				_send = new ImageList();
				// The delegate reads send_128 only when invoked, so an error from that resource
				// would surface at that point and not while the list is built.
				_send.AddImage(() => { return Resources_MultiResImages.send_128; }, ImageListSize.ImageSize128);
				_send.AddImage(() => { return Resources_MultiResImages.send_16; }, ImageListSize.ImageSize16);
				_send.AddImage(() => { return Resources_MultiResImages.send_20; }, ImageListSize.ImageSize20);
				_send.AddImage(() => { return Resources_MultiResImages.send_24; }, ImageListSize.ImageSize24);
				_send.AddImage(() => { return Resources_MultiResImages.send_32; }, ImageListSize.ImageSize32);
				_send.AddImage(() => { return Resources_MultiResImages.send_48; }, ImageListSize.ImageSize48);
				_send.AddImage(() => { return Resources_MultiResImages.send_64; }, ImageListSize.ImageSize64);
			}

			return _send;
		}
	}

	/// <summary>
	/// Invite keeps its list in _invite and builds it on the first read with the usual seven sizes.
	/// </summary>
	public static ImageList Invite
	{
		get
		{
			if (_invite == null)
			{
				_invite = new ImageList();
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_128; }, ImageListSize.ImageSize128);
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_16; }, ImageListSize.ImageSize16);
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_20; }, ImageListSize.ImageSize20);
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_24; }, ImageListSize.ImageSize24);
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_32; }, ImageListSize.ImageSize32);
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_48; }, ImageListSize.ImageSize48);
				_invite.AddImage(() => { return Resources_MultiResImages.Invite_64; }, ImageListSize.ImageSize64);
			}

			return _invite;
		}
	}

	/// <summary>
	/// Menu uses _menu as its cache and Menu_ resources for each of the seven sizes.
	/// </summary>
	public static ImageList Menu
	{
		get
		{
			if (_menu == null)
			{
				_menu = new ImageList();
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_128; }, ImageListSize.ImageSize128);
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_16; }, ImageListSize.ImageSize16);
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_20; }, ImageListSize.ImageSize20);
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_24; }, ImageListSize.ImageSize24);
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_32; }, ImageListSize.ImageSize32);
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_48; }, ImageListSize.ImageSize48);
				_menu.AddImage(() => { return Resources_MultiResImages.Menu_64; }, ImageListSize.ImageSize64);
			}

			return _menu;
		}
	}

	/// <summary>
	/// Team uses _team as its cache and registers the Team_ resources at all seven sizes.
	/// </summary>
	public static ImageList Team
	{
		get
		{
			if (_team == null)
			{
				_team = new ImageList();
				_team.AddImage(() => { return Resources_MultiResImages.Team_128; }, ImageListSize.ImageSize128);
				_team.AddImage(() => { return Resources_MultiResImages.Team_16; }, ImageListSize.ImageSize16);
				_team.AddImage(() => { return Resources_MultiResImages.Team_20; }, ImageListSize.ImageSize20);
				_team.AddImage(() => { return Resources_MultiResImages.Team_24; }, ImageListSize.ImageSize24);
				_team.AddImage(() => { return Resources_MultiResImages.Team_32; }, ImageListSize.ImageSize32);
				_team.AddImage(() => { return Resources_MultiResImages.Team_48; }, ImageListSize.ImageSize48);
				_team.AddImage(() => { return Resources_MultiResImages.Team_64; }, ImageListSize.ImageSize64);
			}

			return _team;
		}
	}

	/// <summary>
	/// NextBlack and PreviousBlack are built the same way with separate fields, so reading one
	/// never builds the other.
	/// </summary>
	public static ImageList NextBlack
	{
		get
		{
			if (_next_black == null)
			{
				_next_black = new ImageList();
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_128; }, ImageListSize.ImageSize128);
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_16; }, ImageListSize.ImageSize16);
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_20; }, ImageListSize.ImageSize20);
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_24; }, ImageListSize.ImageSize24);
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_32; }, ImageListSize.ImageSize32);
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_48; }, ImageListSize.ImageSize48);
				_next_black.AddImage(() => { return Resources_MultiResImages.Next_black_64; }, ImageListSize.ImageSize64);
			}

			return _next_black;
		}
	}

	/// <summary>
	/// Each of the seven registrations uses a Previous_black_ resource whose suffix matches its
	/// ImageListSize.
	/// </summary>
	public static ImageList PreviousBlack
	{
		get
		{
			if (_previous_black == null)
			{
				_previous_black = new ImageList();
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_128; }, ImageListSize.ImageSize128);
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_16; }, ImageListSize.ImageSize16);
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_20; }, ImageListSize.ImageSize20);
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_24; }, ImageListSize.ImageSize24);
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_32; }, ImageListSize.ImageSize32);
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_48; }, ImageListSize.ImageSize48);
				_previous_black.AddImage(() => { return Resources_MultiResImages.Previous_black_64; }, ImageListSize.ImageSize64);
			}

			return _previous_black;
		}
	}

	/// <summary>
	/// ReminderSmall registers the full range of seven sizes even though its name ends in Small.
	/// </summary>
	public static ImageList ReminderSmall
	{
		get
		{
			if (_reminder_small == null)
			{
				_reminder_small = new ImageList();
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_128; }, ImageListSize.ImageSize128);
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_16; }, ImageListSize.ImageSize16);
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_20; }, ImageListSize.ImageSize20);
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_24; }, ImageListSize.ImageSize24);
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_32; }, ImageListSize.ImageSize32);
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_48; }, ImageListSize.ImageSize48);
				_reminder_small.AddImage(() => { return Resources_MultiResImages.Reminder_small_64; }, ImageListSize.ImageSize64);
			}

			return _reminder_small;
		}
	}

	/// <summary>
	/// The field is _onlineMeeting_small, in mixed case, and its resources use the
	/// OnlineMeeting_small_ prefix. Both spellings must match exactly when this code is edited.
	/// </summary>
	public static ImageList OnlineMeetingSmall
	{
		get
		{
			if (_onlineMeeting_small == null)
			{
				_onlineMeeting_small = new ImageList();
				// The seven OnlineMeeting_small_ delegates are stored here and read only when
				// ImageList invokes them.
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_128; }, ImageListSize.ImageSize128);
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_16; }, ImageListSize.ImageSize16);
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_20; }, ImageListSize.ImageSize20);
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_24; }, ImageListSize.ImageSize24);
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_32; }, ImageListSize.ImageSize32);
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_48; }, ImageListSize.ImageSize48);
				_onlineMeeting_small.AddImage(() => { return Resources_MultiResImages.OnlineMeeting_small_64; }, ImageListSize.ImageSize64);
			}

			return _onlineMeeting_small;
		}
	}

	/// <summary>
	/// Categories is the one property here that registers only five sizes: 128, 16, 24, 32 and 64.
	/// </summary>
	public static ImageList Categories
	{
		get
		{
			// Unlike every other list, this one has no entry for ImageSize20 or ImageSize48, so
			// code asking it for those sizes must not assume they exist.
			if (_categories == null)
			{
				_categories = new ImageList();
				_categories.AddImage(() => { return Resources_MultiResImages.Categories_128; }, ImageListSize.ImageSize128);
				_categories.AddImage(() => { return Resources_MultiResImages.Categories_16; }, ImageListSize.ImageSize16);
				// The 24 entry directly follows the 16 entry here, because no Categories_20
				// resource is wired.
				_categories.AddImage(() => { return Resources_MultiResImages.Categories_24; }, ImageListSize.ImageSize24);
				_categories.AddImage(() => { return Resources_MultiResImages.Categories_32; }, ImageListSize.ImageSize32);
				// After 32, the next entry is 64, because no Categories_48 resource is wired.
				_categories.AddImage(() => { return Resources_MultiResImages.Categories_64; }, ImageListSize.ImageSize64);
			}

			return _categories;
		}
	}

	/// <summary>
	/// AddBcc keeps its list in _add_Bcc, with a capital B matching the Add_Bcc_ resource prefix.
	/// </summary>
	public static ImageList AddBcc
	{
		get
		{
			// As with the other properties, the list is built only when this field is null and is
			// kept for later reads.
			if (_add_Bcc == null)
			{
				_add_Bcc = new ImageList();
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_128; }, ImageListSize.ImageSize128);
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_16; }, ImageListSize.ImageSize16);
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_20; }, ImageListSize.ImageSize20);
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_24; }, ImageListSize.ImageSize24);
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_32; }, ImageListSize.ImageSize32);
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_48; }, ImageListSize.ImageSize48);
				_add_Bcc.AddImage(() => { return Resources_MultiResImages.Add_Bcc_64; }, ImageListSize.ImageSize64);
			}

			// Returns the cached list, the same instance on every call once it has been built.
			return _add_Bcc;
		}
	}
}
