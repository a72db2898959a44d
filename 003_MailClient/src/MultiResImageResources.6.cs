/*
 * Exposes a set of icons as static properties, each backed by its own field that holds one shared
 * ImageList. On the first read, a getter finds its field null, creates the list and registers
 * seven sizes from 16 to 128 pixels. Each size is registered as a delegate that reads the matching
 * resource, and later reads skip that block and return the cached instance. The properties share
 * no state with one another, so reading one never builds another and no call order is needed
 * between them. The using directive lets the getters write the bare name ImageList when
 * constructing, while the property types spell out the full name.
 */
using MailClient.Common.UI.ImageList;
namespace MailClient {
	public static partial class MultiResImageResources  {
		
		/// <summary>
		/// Snooze icon set, built lazily. The first get pays for construction and the seven
		/// registrations. Every later get returns that same object, so a change one caller makes to
		/// the list is seen by every other caller.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Snooze {
			get {

				// The is null pattern compares the reference directly and ignores any overloaded
				// equality operator on ImageList. The block therefore runs only while the field
				// has never been assigned.
				if ( _snooze is null ) {

					// The field is set before any image is added. If an AddImage call throws, the
					// field keeps a list with fewer than seven entries, and later gets return that
					// list as is because it is no longer null.
					_snooze = new ImageList();
// Each image is passed as a lambda rather than as an image object, so this call does not read the
// resource property; it is read only when ImageList invokes the delegate. The size tag tells the
// list which slot the result fills. The 128 px entry is registered first, followed by 16 through
// 64 in ascending order.
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_128;} , ImageListSize.Px128 );
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_16;} , ImageListSize.Px16 );
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_20;} , ImageListSize.Px20 );
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_24;} , ImageListSize.Px24 );
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_32;} , ImageListSize.Px32 );
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_48;} , ImageListSize.Px48 );
_snooze.AddImage( ()=> { return Resources_MultiResImages.Snooze_64;} , ImageListSize.Px64 );
				}

				// Returns the cached list, whether it was built just now or on an earlier call.
				return _snooze;
			}
		}

		/// <summary>
		/// Follows the same lazy pattern as Snooze over the Receipt_delivery resources and is
		/// cached in _receipt_delivery. The resource names keep their underscore form while the
		/// property name does not.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList ReceiptDelivery {
			get {

				// The check passes on the first read only, so the seven registrations below happen
				// once per list.
				if ( _receipt_delivery is null ) {

					_receipt_delivery = new ImageList();
// The sizes are registered in the order 128, 16, 20, 24, 32, 48, 64, matching Snooze.
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_128;} , ImageListSize.Px128 );
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_16;} , ImageListSize.Px16 );
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_20;} , ImageListSize.Px20 );
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_24;} , ImageListSize.Px24 );
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_32;} , ImageListSize.Px32 );
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_48;} , ImageListSize.Px48 );
_receipt_delivery.AddImage( ()=> { return Resources_MultiResImages.Receipt_delivery_64;} , ImageListSize.Px64 );
				}

				// Later reads return this same instance without touching the resources again.
				return _receipt_delivery;
			}
		}

		/// <summary>
		/// Delivery and read receipts each get a separate list and field, so reading one never
		/// builds the other.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList ReceiptRead {
			get {

				if ( _receipt_read is null ) {

					// A fresh, empty list is created here and filled by the seven calls that
					// follow.
					_receipt_read = new ImageList();
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_128;} , ImageListSize.Px128 );
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_16;} , ImageListSize.Px16 );
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_20;} , ImageListSize.Px20 );
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_24;} , ImageListSize.Px24 );
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_32;} , ImageListSize.Px32 );
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_48;} , ImageListSize.Px48 );
_receipt_read.AddImage( ()=> { return Resources_MultiResImages.Receipt_read_64;} , ImageListSize.Px64 );
				}

				return _receipt_read;
			}
		}

		/// <summary>
		/// Built on first access like the others, with the same seven size tags.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Quicktext {
			get {

				if ( _quicktext is null ) {

					_quicktext = new ImageList();
// Each delegate names its resource directly, so a rename in Resources_MultiResImages breaks this
// line at compile time rather than at run time.
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_128;} , ImageListSize.Px128 );
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_16;} , ImageListSize.Px16 );
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_20;} , ImageListSize.Px20 );
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_24;} , ImageListSize.Px24 );
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_32;} , ImageListSize.Px32 );
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_48;} , ImageListSize.Px48 );
_quicktext.AddImage( ()=> { return Resources_MultiResImages.Quicktext_64;} , ImageListSize.Px64 );
				}

				return _quicktext;
			}
		}

		/// <summary>
		/// Completed icon set, built once and then shared through _completed.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Completed {
			get {

				if ( _completed is null ) {

					_completed = new ImageList();
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_128;} , ImageListSize.Px128 );
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_16;} , ImageListSize.Px16 );
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_20;} , ImageListSize.Px20 );
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_24;} , ImageListSize.Px24 );
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_32;} , ImageListSize.Px32 );
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_48;} , ImageListSize.Px48 );
_completed.AddImage( ()=> { return Resources_MultiResImages.Completed_64;} , ImageListSize.Px64 );
				}

				return _completed;
			}
		}

		/// <summary>
		/// Inprogress icon set, built once and then shared through _inprogress.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Inprogress {
			get {

				if ( _inprogress is null ) {

					_inprogress = new ImageList();
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_128;} , ImageListSize.Px128 );
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_16;} , ImageListSize.Px16 );
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_20;} , ImageListSize.Px20 );
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_24;} , ImageListSize.Px24 );
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_32;} , ImageListSize.Px32 );
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_48;} , ImageListSize.Px48 );
_inprogress.AddImage( ()=> { return Resources_MultiResImages.Inprogress_64;} , ImageListSize.Px64 );
				}

				return _inprogress;
			}
		}

		/// <summary>
		/// PlaySound icon set, built once and cached in _playSound.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList PlaySound {
			get {

				if ( _playSound is null ) {

					_playSound = new ImageList();
// The same 128-first ordering is used here as in every list except Popup.
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_128;} , ImageListSize.Px128 );
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_16;} , ImageListSize.Px16 );
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_20;} , ImageListSize.Px20 );
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_24;} , ImageListSize.Px24 );
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_32;} , ImageListSize.Px32 );
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_48;} , ImageListSize.Px48 );
_playSound.AddImage( ()=> { return Resources_MultiResImages.PlaySound_64;} , ImageListSize.Px64 );
				}

				return _playSound;
			}
		}

		/// <summary>
		/// The Popup list registers the same seven sizes as the rest but in a different order.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Popup {
			get {

				if ( _popup is null ) {

					_popup = new ImageList();
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_128;} , ImageListSize.Px128 );
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_16;} , ImageListSize.Px16 );
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_20;} , ImageListSize.Px20 );
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_24;} , ImageListSize.Px24 );
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_48;} , ImageListSize.Px48 );
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_64;} , ImageListSize.Px64 );
// Here the 32 px entry comes after 64 px, unlike every other list in this class. The set of sizes
// is still the same seven, so only code that depends on insertion order would see a difference.
_popup.AddImage( ()=> { return Resources_MultiResImages.Popup_32;} , ImageListSize.Px32 );
				}

				return _popup;
			}
		}

		/// <summary>
		/// Tentative icon set, built lazily with the usual 128, 16, 20, 24, 32, 48, 64 order.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Tentative {
			get {

				if ( _tentative is null ) {

					_tentative = new ImageList();
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_128;} , ImageListSize.Px128 );
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_16;} , ImageListSize.Px16 );
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_20;} , ImageListSize.Px20 );
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_24;} , ImageListSize.Px24 );
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_32;} , ImageListSize.Px32 );
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_48;} , ImageListSize.Px48 );
_tentative.AddImage( ()=> { return Resources_MultiResImages.Tentative_64;} , ImageListSize.Px64 );
				}

				return _tentative;
			}
		}

		/// <summary>
		/// Repeat icon set. Its getter body matches the others apart from the field and resource
		/// names.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Repeat {
			get {

				if ( _repeat is null ) {

					_repeat = new ImageList();
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_128;} , ImageListSize.Px128 );
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_16;} , ImageListSize.Px16 );
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_20;} , ImageListSize.Px20 );
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_24;} , ImageListSize.Px24 );
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_32;} , ImageListSize.Px32 );
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_48;} , ImageListSize.Px48 );
_repeat.AddImage( ()=> { return Resources_MultiResImages.Repeat_64;} , ImageListSize.Px64 );
				}

				return _repeat;
			}
		}

		/// <summary>
		/// Cross_red resources are cached in _cross_red, mirroring the underscore naming used for
		/// the receipt lists.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList CrossRed {
			get {

				if ( _cross_red is null ) {

					_cross_red = new ImageList();
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_128;} , ImageListSize.Px128 );
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_16;} , ImageListSize.Px16 );
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_20;} , ImageListSize.Px20 );
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_24;} , ImageListSize.Px24 );
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_32;} , ImageListSize.Px32 );
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_48;} , ImageListSize.Px48 );
_cross_red.AddImage( ()=> { return Resources_MultiResImages.Cross_red_64;} , ImageListSize.Px64 );
				}

				return _cross_red;
			}
		}

		/// <summary>
		/// Archive icon set, created on first read and reused afterwards.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Archive {
			get {

				if ( _archive is null ) {

					_archive = new ImageList();
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_128;} , ImageListSize.Px128 );
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_16;} , ImageListSize.Px16 );
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_20;} , ImageListSize.Px20 );
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_24;} , ImageListSize.Px24 );
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_32;} , ImageListSize.Px32 );
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_48;} , ImageListSize.Px48 );
_archive.AddImage( ()=> { return Resources_MultiResImages.Archive_64;} , ImageListSize.Px64 );
				}

				return _archive;
			}
		}

		/// <summary>
		/// CopyToFolder icon set, created on first read and reused afterwards.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList CopyToFolder {
			get {

				if ( _copyToFolder is null ) {

					_copyToFolder = new ImageList();
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_128;} , ImageListSize.Px128 );
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_16;} , ImageListSize.Px16 );
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_20;} , ImageListSize.Px20 );
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_24;} , ImageListSize.Px24 );
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_32;} , ImageListSize.Px32 );
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_48;} , ImageListSize.Px48 );
_copyToFolder.AddImage( ()=> { return Resources_MultiResImages.CopyToFolder_64;} , ImageListSize.Px64 );
				}

				return _copyToFolder;
			}
		}

		/// <summary>
		/// CreateEvent and CreateTask follow the identical pattern, each with its own cache field.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList CreateEvent {
			get {

				if ( _createEvent is null ) {

					_createEvent = new ImageList();
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_128;} , ImageListSize.Px128 );
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_16;} , ImageListSize.Px16 );
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_20;} , ImageListSize.Px20 );
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_24;} , ImageListSize.Px24 );
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_32;} , ImageListSize.Px32 );
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_48;} , ImageListSize.Px48 );
_createEvent.AddImage( ()=> { return Resources_MultiResImages.CreateEvent_64;} , ImageListSize.Px64 );
				}

				return _createEvent;
			}
		}

		/// <summary>
		/// Nothing is shared with CreateEvent; each property owns its own list.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList CreateTask {
			get {

				if ( _createTask is null ) {

					_createTask = new ImageList();
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_128;} , ImageListSize.Px128 );
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_16;} , ImageListSize.Px16 );
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_20;} , ImageListSize.Px20 );
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_24;} , ImageListSize.Px24 );
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_32;} , ImageListSize.Px32 );
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_48;} , ImageListSize.Px48 );
_createTask.AddImage( ()=> { return Resources_MultiResImages.CreateTask_64;} , ImageListSize.Px64 );
				}

				return _createTask;
			}
		}

		/// <summary>
		/// Error_outline resources map to the _error_outline field, and the property name drops the
		/// underscore.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList ErrorOutline {
			get {

				if ( _error_outline is null ) {

					_error_outline = new ImageList();
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_128;} , ImageListSize.Px128 );
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_16;} , ImageListSize.Px16 );
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_20;} , ImageListSize.Px20 );
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_24;} , ImageListSize.Px24 );
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_32;} , ImageListSize.Px32 );
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_48;} , ImageListSize.Px48 );
_error_outline.AddImage( ()=> { return Resources_MultiResImages.Error_outline_64;} , ImageListSize.Px64 );
				}

				return _error_outline;
			}
		}

		/// <summary>
		/// Junk icon set, built once. The seven delegates stay registered for the lifetime of the
		/// list.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList Junk {
			get {

				if ( _junk is null ) {

					_junk = new ImageList();
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_128;} , ImageListSize.Px128 );
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_16;} , ImageListSize.Px16 );
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_20;} , ImageListSize.Px20 );
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_24;} , ImageListSize.Px24 );
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_32;} , ImageListSize.Px32 );
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_48;} , ImageListSize.Px48 );
_junk.AddImage( ()=> { return Resources_MultiResImages.Junk_64;} , ImageListSize.Px64 );
				}

				return _junk;
			}
		}

		/// <summary>
		/// MessageCount is the last list in this class and follows the same lazy, cached pattern.
		/// </summary>
		public static MailClient.Common.UI.ImageList.ImageList MessageCount {
			get {

				if ( _messageCount is null ) {

					_messageCount = new ImageList();
// The sizes follow the 128-first order used by all lists except Popup.
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_128;} , ImageListSize.Px128 );
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_16;} , ImageListSize.Px16 );
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_20;} , ImageListSize.Px20 );
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_24;} , ImageListSize.Px24 );
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_32;} , ImageListSize.Px32 );
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_48;} , ImageListSize.Px48 );
_messageCount.AddImage( ()=> { return Resources_MultiResImages.MessageCount_64;} , ImageListSize.Px64 );
				}

				// Every getter ends this way, returning the field rather than a new list.
				return _messageCount;
			}
		}

	}
}
