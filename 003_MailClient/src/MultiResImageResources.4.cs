/*
 * Lazily builds and caches one multi-size ImageList per icon, each exposed as a static read-only
 * property of this partial class. Every getter takes the same path: if its own backing field is
 * null, it creates an empty ImageList, registers seven delegates for the matching
 * Resources_MultiResImages entries at sizes 128, 16, 20, 24, 32, 48 and 64, and stores the list in
 * that field. If the field is already set, the getter returns the stored list. The backing fields
 * are the only shared state, and no getter needs another to be called first.
 */
namespace MailClient;

public static partial class MultiResImageResources
{
		/// <summary>
		/// Every read after the first returns the same ImageList instance, so any change a caller
		/// makes to it is seen by every later caller of New.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList New
		{
			get
			{
				// A null field is the only sign that the list has not been built yet. On the first
				// read _new is null, so the block below fills it. A second read skips to the
				// return and hands back that same object.
				if (_new == null)
				{
					// The field is assigned before any image is added. If one of the AddImage
					// calls below throws, the field stays non-null, and later reads return the
					// list with only the images added before the exception.
					_new = new MailClient.Common.UI.ImageList.ImageList();
					// A lambda is passed instead of the image, so this line does not read
					// Resources_MultiResImages.New_128. That property is read only when the
					// delegate is invoked.
					_new.AddImage(() => Resources_MultiResImages.New_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					// The numeric suffix of each resource name matches the ImageListSize member
					// passed with it. The compiler does not check this pairing, so the two must be
					// kept in step by hand when a line is added or edited.
					_new.AddImage(() => Resources_MultiResImages.New_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_new.AddImage(() => Resources_MultiResImages.New_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_new.AddImage(() => Resources_MultiResImages.New_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_new.AddImage(() => Resources_MultiResImages.New_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_new.AddImage(() => Resources_MultiResImages.New_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_new.AddImage(() => Resources_MultiResImages.New_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				// Both the first-read path and the cached path end here. Once the build block has
				// completed, this getter does not return null.
				return _new;
			}
		}
		/// <summary>
		/// Next follows the same build-once pattern as New, keyed on _next.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Next
		{
			get
			{
				if (_next == null)
				{
					_next = new MailClient.Common.UI.ImageList.ImageList();
					// As in every getter here, the 128 entry is registered first, then the
					// ascending run from 16 to 64, giving seven entries in all.
					_next.AddImage(() => Resources_MultiResImages.Next_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_next.AddImage(() => Resources_MultiResImages.Next_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_next.AddImage(() => Resources_MultiResImages.Next_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_next.AddImage(() => Resources_MultiResImages.Next_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_next.AddImage(() => Resources_MultiResImages.Next_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_next.AddImage(() => Resources_MultiResImages.Next_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_next.AddImage(() => Resources_MultiResImages.Next_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _next;
			}
		}
		/// <summary>
		/// The seven delegates for this icon are allocated only on the first read that finds
		/// _numberedList null, not on every access.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList NumberedList
		{
			get
			{
				if (_numberedList == null)
				{
					_numberedList = new MailClient.Common.UI.ImageList.ImageList();
					// Each delegate reads its own NumberedList resource property. No image is
					// shared with any other icon's list.
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_numberedList.AddImage(() => Resources_MultiResImages.NumberedList_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _numberedList;
			}
		}
		/// <summary>
		/// The cached _outdent list is returned as it is. The getter does not recount or re-add
		/// images once the field is set.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Outdent
		{
			get
			{
				// The null test guards the whole build block. A non-null _outdent means the build
				// block has at least started, so the seven additions below run at most once per
				// successful initialisation.
				if (_outdent == null)
				{
					_outdent = new MailClient.Common.UI.ImageList.ImageList();
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_outdent.AddImage(() => Resources_MultiResImages.Outdent_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _outdent;
			}
		}
		/// <summary>
		/// Paste gets a list of its own in _paste. Building it does not touch or build any other
		/// icon's list.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Paste
		{
			get
			{
				if (_paste == null)
				{
					_paste = new MailClient.Common.UI.ImageList.ImageList();
					// Every getter uses the same order, 128 first and then 16 through 64, so the
					// lists are filled the same way for every icon.
					_paste.AddImage(() => Resources_MultiResImages.Paste_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_paste.AddImage(() => Resources_MultiResImages.Paste_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_paste.AddImage(() => Resources_MultiResImages.Paste_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_paste.AddImage(() => Resources_MultiResImages.Paste_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_paste.AddImage(() => Resources_MultiResImages.Paste_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_paste.AddImage(() => Resources_MultiResImages.Paste_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_paste.AddImage(() => Resources_MultiResImages.Paste_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _paste;
			}
		}
		/// <summary>
		/// Picture holds one delegate for each ImageListSize value used in this file, seven in
		/// total, each pointing at the Picture resource of that size.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Picture
		{
			get
			{
				if (_picture == null)
				{
					_picture = new MailClient.Common.UI.ImageList.ImageList();
					_picture.AddImage(() => Resources_MultiResImages.Picture_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_picture.AddImage(() => Resources_MultiResImages.Picture_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_picture.AddImage(() => Resources_MultiResImages.Picture_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_picture.AddImage(() => Resources_MultiResImages.Picture_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_picture.AddImage(() => Resources_MultiResImages.Picture_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_picture.AddImage(() => Resources_MultiResImages.Picture_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_picture.AddImage(() => Resources_MultiResImages.Picture_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _picture;
			}
		}
		/// <summary>
		/// Previous mirrors Next but uses its own field, _previous, so reading one of these two
		/// properties never builds the other.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Previous
		{
			get
			{
				if (_previous == null)
				{
					_previous = new MailClient.Common.UI.ImageList.ImageList();
					_previous.AddImage(() => Resources_MultiResImages.Previous_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_previous.AddImage(() => Resources_MultiResImages.Previous_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_previous.AddImage(() => Resources_MultiResImages.Previous_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_previous.AddImage(() => Resources_MultiResImages.Previous_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_previous.AddImage(() => Resources_MultiResImages.Previous_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_previous.AddImage(() => Resources_MultiResImages.Previous_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_previous.AddImage(() => Resources_MultiResImages.Previous_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _previous;
			}
		}
		/// <summary>
		/// Redo creates a fresh ImageList rather than reusing one, so no ImageList instance is
		/// shared between two properties.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Redo
		{
			get
			{
				if (_redo == null)
				{
					_redo = new MailClient.Common.UI.ImageList.ImageList();
					_redo.AddImage(() => Resources_MultiResImages.Redo_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_redo.AddImage(() => Resources_MultiResImages.Redo_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_redo.AddImage(() => Resources_MultiResImages.Redo_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_redo.AddImage(() => Resources_MultiResImages.Redo_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_redo.AddImage(() => Resources_MultiResImages.Redo_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_redo.AddImage(() => Resources_MultiResImages.Redo_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_redo.AddImage(() => Resources_MultiResImages.Redo_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _redo;
			}
		}
		/// <summary>
		/// On a first read, _refresh is null. A new list receives Refresh_128 and then Refresh_16
		/// through Refresh_64 as seven delegates, and it is stored and returned. Later reads take
		/// the short path to the return.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Refresh
		{
			get
			{
				if (_refresh == null)
				{
					_refresh = new MailClient.Common.UI.ImageList.ImageList();
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_refresh.AddImage(() => Resources_MultiResImages.Refresh_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _refresh;
			}
		}
		/// <summary>
		/// ReplyAll and Reply use separate fields, _replyAll and _reply. Despite the shared name
		/// prefix, their lists and resource entries never mix.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList ReplyAll
		{
			get
			{
				if (_replyAll == null)
				{
					_replyAll = new MailClient.Common.UI.ImageList.ImageList();
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_replyAll.AddImage(() => Resources_MultiResImages.ReplyAll_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _replyAll;
			}
		}
		/// <summary>
		/// Reply registers only the Reply resources. The ReplyAll images built above are not part
		/// of this list.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Reply
		{
			get
			{
				if (_reply == null)
				{
					_reply = new MailClient.Common.UI.ImageList.ImageList();
					_reply.AddImage(() => Resources_MultiResImages.Reply_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_reply.AddImage(() => Resources_MultiResImages.Reply_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_reply.AddImage(() => Resources_MultiResImages.Reply_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_reply.AddImage(() => Resources_MultiResImages.Reply_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_reply.AddImage(() => Resources_MultiResImages.Reply_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_reply.AddImage(() => Resources_MultiResImages.Reply_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_reply.AddImage(() => Resources_MultiResImages.Reply_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _reply;
			}
		}
		/// <summary>
		/// RightAlign is cached in _rightAlign. Like the other getters, it returns that reference
		/// directly rather than a copy, so callers share one instance.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList RightAlign
		{
			get
			{
				if (_rightAlign == null)
				{
					_rightAlign = new MailClient.Common.UI.ImageList.ImageList();
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_rightAlign.AddImage(() => Resources_MultiResImages.RightAlign_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _rightAlign;
			}
		}
		/// <summary>
		/// Signature and Sign have separate backing fields and separate resource sets. Each list is
		/// built only when its own property is read.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Signature
		{
			get
			{
				if (_signature == null)
				{
					_signature = new MailClient.Common.UI.ImageList.ImageList();
					_signature.AddImage(() => Resources_MultiResImages.Signature_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_signature.AddImage(() => Resources_MultiResImages.Signature_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_signature.AddImage(() => Resources_MultiResImages.Signature_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_signature.AddImage(() => Resources_MultiResImages.Signature_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_signature.AddImage(() => Resources_MultiResImages.Signature_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_signature.AddImage(() => Resources_MultiResImages.Signature_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_signature.AddImage(() => Resources_MultiResImages.Signature_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _signature;
			}
		}
		/// <summary>
		/// Sign's seven delegates point at the Sign resources only, never at the Signature ones,
		/// even though the names overlap.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Sign
		{
			get
			{
				if (_sign == null)
				{
					_sign = new MailClient.Common.UI.ImageList.ImageList();
					_sign.AddImage(() => Resources_MultiResImages.Sign_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_sign.AddImage(() => Resources_MultiResImages.Sign_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_sign.AddImage(() => Resources_MultiResImages.Sign_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_sign.AddImage(() => Resources_MultiResImages.Sign_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_sign.AddImage(() => Resources_MultiResImages.Sign_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_sign.AddImage(() => Resources_MultiResImages.Sign_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_sign.AddImage(() => Resources_MultiResImages.Sign_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _sign;
			}
		}
		/// <summary>
		/// Smile's list is built once on the first read that finds _smile null. Every later read
		/// returns the stored list without calling AddImage again.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Smile
		{
			get
			{
				if (_smile == null)
				{
					_smile = new MailClient.Common.UI.ImageList.ImageList();
					_smile.AddImage(() => Resources_MultiResImages.Smile_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_smile.AddImage(() => Resources_MultiResImages.Smile_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_smile.AddImage(() => Resources_MultiResImages.Smile_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_smile.AddImage(() => Resources_MultiResImages.Smile_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_smile.AddImage(() => Resources_MultiResImages.Smile_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_smile.AddImage(() => Resources_MultiResImages.Smile_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_smile.AddImage(() => Resources_MultiResImages.Smile_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _smile;
			}
		}
		/// <summary>
		/// Symbol repeats the same steps: a null test on _symbol, a new list, seven delegates
		/// covering sizes 128 and 16 through 64, and then a return of the field.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Symbol
		{
			get
			{
				if (_symbol == null)
				{
					_symbol = new MailClient.Common.UI.ImageList.ImageList();
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_symbol.AddImage(() => Resources_MultiResImages.Symbol_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _symbol;
			}
		}
		/// <summary>
		/// Table caches its list in _table. No other getter in this file reads or writes that
		/// field.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Table
		{
			get
			{
				if (_table == null)
				{
					_table = new MailClient.Common.UI.ImageList.ImageList();
					_table.AddImage(() => Resources_MultiResImages.Table_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_table.AddImage(() => Resources_MultiResImages.Table_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_table.AddImage(() => Resources_MultiResImages.Table_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_table.AddImage(() => Resources_MultiResImages.Table_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_table.AddImage(() => Resources_MultiResImages.Table_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_table.AddImage(() => Resources_MultiResImages.Table_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_table.AddImage(() => Resources_MultiResImages.Table_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _table;
			}
		}
		/// <summary>
		/// Task is built lazily into _task in the same way, so the Task resources are reached only
		/// through the delegates registered below.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Task
		{
			get
			{
				if (_task == null)
				{
					_task = new MailClient.Common.UI.ImageList.ImageList();
					_task.AddImage(() => Resources_MultiResImages.Task_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_task.AddImage(() => Resources_MultiResImages.Task_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_task.AddImage(() => Resources_MultiResImages.Task_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_task.AddImage(() => Resources_MultiResImages.Task_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_task.AddImage(() => Resources_MultiResImages.Task_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_task.AddImage(() => Resources_MultiResImages.Task_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_task.AddImage(() => Resources_MultiResImages.Task_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				return _task;
			}
		}
		/// <summary>
		/// TimeZone is the last icon here and follows the same lazy path, with _timeZone as its
		/// only state.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList TimeZone
		{
			get
			{
				if (_timeZone == null)
				{
					_timeZone = new MailClient.Common.UI.ImageList.ImageList();
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_128, MailClient.Common.UI.ImageList.ImageListSize.Size128);
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_16, MailClient.Common.UI.ImageList.ImageListSize.Size16);
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_20, MailClient.Common.UI.ImageList.ImageListSize.Size20);
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_24, MailClient.Common.UI.ImageList.ImageListSize.Size24);
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_32, MailClient.Common.UI.ImageList.ImageListSize.Size32);
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_48, MailClient.Common.UI.ImageList.ImageListSize.Size48);
					_timeZone.AddImage(() => Resources_MultiResImages.TimeZone_64, MailClient.Common.UI.ImageList.ImageListSize.Size64);
				}
				// Both paths end here. On the first read this is the list just filled, and on
				// every later read it is the one stored in _timeZone.
				return _timeZone;
			}
		}
}
