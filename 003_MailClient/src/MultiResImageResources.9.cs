/*
 * Exposes a set of icons as static, lazily built ImageList instances, one property per icon. Each
 * getter checks its own static field, and on the first read creates an ImageList and registers one
 * loader delegate per pixel size, taken from the matching Resources_MultiResImages entries; later
 * reads return that cached instance. Each field is used by a single property, so the getters do
 * not depend on one another and may be called in any order. Most lists get seven sizes from 16 to
 * 128 pixels; Flag2Cross gets six.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Returns the draft-folder icon set; the first read builds it, so the cost of creating the
        /// list and registering its seven entries falls on whichever caller reads it first.
        /// </summary>
        public static ImageList FolderDraft
        {
            get
            {
                // A null field means the list has not been built yet; nothing in this getter sets
                // it back to null, so once built the same list is reused.
                if (_folder_draft == null)
                {
                    _folder_draft = new ImageList();
                    // Each size is passed as a lambda rather than as the image itself, so
                    // Resources_MultiResImages.folder_draft_128 is not read here; it is read only
                    // when that delegate is invoked.
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_128; }, ImageListSize.Size128);
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_16; }, ImageListSize.Size16);
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_20; }, ImageListSize.Size20);
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_24; }, ImageListSize.Size24);
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_32; }, ImageListSize.Size32);
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_48; }, ImageListSize.Size48);
                    _folder_draft.AddImage(() => { return Resources_MultiResImages.folder_draft_64; }, ImageListSize.Size64);
                }

                // Every caller receives the same object, so changes made to it through one caller
                // are visible through all others.
                return _folder_draft;
            }
        }

        /// <summary>
        /// Built the same way as FolderDraft but cached in _folder_inbox, so reading one property
        /// never builds or replaces the other's list.
        /// </summary>
        public static ImageList FolderInbox
        {
            get
            {
                if (_folder_inbox == null)
                {
                    _folder_inbox = new ImageList();
                    // The 128-pixel loader is registered first and the 16 to 64 loaders follow in
                    // ascending order, the same order used by every seven-size list in this file.
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_128; }, ImageListSize.Size128);
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_16; }, ImageListSize.Size16);
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_20; }, ImageListSize.Size20);
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_24; }, ImageListSize.Size24);
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_32; }, ImageListSize.Size32);
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_48; }, ImageListSize.Size48);
                    _folder_inbox.AddImage(() => { return Resources_MultiResImages.folder_inbox_64; }, ImageListSize.Size64);
                }

                // After a first read, _folder_inbox holds seven registered entries and later reads
                // skip the construction branch entirely.
                return _folder_inbox;
            }
        }

        /// <summary>
        /// Returns the junk-folder icon set, built on first access and cached in _folder_junk.
        /// </summary>
        public static ImageList FolderJunk
        {
            get
            {
                // For example, a first read of FolderJunk finds _folder_junk null and registers
                // sizes 128, 16, 20, 24, 32, 48 and 64; a second read finds it set and goes
                // straight to the return.
                if (_folder_junk == null)
                {
                    // The field is assigned before any AddImage call, so the list is already
                    // stored in _folder_junk while its entries are being added.
                    _folder_junk = new ImageList();
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_128; }, ImageListSize.Size128);
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_16; }, ImageListSize.Size16);
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_20; }, ImageListSize.Size20);
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_24; }, ImageListSize.Size24);
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_32; }, ImageListSize.Size32);
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_48; }, ImageListSize.Size48);
                    _folder_junk.AddImage(() => { return Resources_MultiResImages.folder_junk_64; }, ImageListSize.Size64);
                }

                // Returns the cached list, not a copy.
                return _folder_junk;
            }
        }

        /// <summary>
        /// Returns the outbox-folder icon set, lazily created with the same seven-size pattern and
        /// stored in _folder_outbox.
        /// </summary>
        public static ImageList FolderOutbox
        {
            get
            {
                if (_folder_outbox == null)
                {
                    // A new ImageList starts with no entries; the seven calls below are the only
                    // registrations this getter makes.
                    _folder_outbox = new ImageList();
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_128; }, ImageListSize.Size128);
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_16; }, ImageListSize.Size16);
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_20; }, ImageListSize.Size20);
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_24; }, ImageListSize.Size24);
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_32; }, ImageListSize.Size32);
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_48; }, ImageListSize.Size48);
                    _folder_outbox.AddImage(() => { return Resources_MultiResImages.folder_outbox_64; }, ImageListSize.Size64);
                }

                // Returns the same _folder_outbox instance on every read after the first.
                return _folder_outbox;
            }
        }

        /// <summary>
        /// Returns the unread-folder icon set, built once and cached in _folder_unread.
        /// </summary>
        public static ImageList FolderUnread
        {
            get
            {
                if (_folder_unread == null)
                {
                    _folder_unread = new ImageList();
                    // Each lambda reads its own resource property, so the 128 entry and the 16
                    // entry below load different images even though the calls differ only in name
                    // and size.
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_128; }, ImageListSize.Size128);
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_16; }, ImageListSize.Size16);
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_20; }, ImageListSize.Size20);
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_24; }, ImageListSize.Size24);
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_32; }, ImageListSize.Size32);
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_48; }, ImageListSize.Size48);
                    _folder_unread.AddImage(() => { return Resources_MultiResImages.folder_unread_64; }, ImageListSize.Size64);
                }

                // Returns the cached list whether it was built on this call or an earlier one.
                return _folder_unread;
            }
        }

        /// <summary>
        /// Returns the small attachment icon set; the backing field _attachment_small is checked
        /// and filled only by this getter.
        /// </summary>
        public static ImageList AttachmentSmall
        {
            get
            {
                if (_attachment_small == null)
                {
                    _attachment_small = new ImageList();
                    // Resource names here start with a capital letter, unlike the folder entries
                    // above; the lambda must match the resource property's exact name to compile.
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_128; }, ImageListSize.Size128);
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_16; }, ImageListSize.Size16);
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_20; }, ImageListSize.Size20);
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_24; }, ImageListSize.Size24);
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_32; }, ImageListSize.Size32);
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_48; }, ImageListSize.Size48);
                    _attachment_small.AddImage(() => { return Resources_MultiResImages.Attachment_small_64; }, ImageListSize.Size64);
                }

                // Returns the single shared _attachment_small instance.
                return _attachment_small;
            }
        }

        /// <summary>
        /// Returns the small encryption icon set, created on first read with seven sizes and cached
        /// in _encrypt_small.
        /// </summary>
        public static ImageList EncryptSmall
        {
            get
            {
                if (_encrypt_small == null)
                {
                    // Construction and the seven registrations run only while _encrypt_small is
                    // still null.
                    _encrypt_small = new ImageList();
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_128; }, ImageListSize.Size128);
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_16; }, ImageListSize.Size16);
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_20; }, ImageListSize.Size20);
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_24; }, ImageListSize.Size24);
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_32; }, ImageListSize.Size32);
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_48; }, ImageListSize.Size48);
                    _encrypt_small.AddImage(() => { return Resources_MultiResImages.Encrypt_small_64; }, ImageListSize.Size64);
                }

                // Returns the cached encryption icon list.
                return _encrypt_small;
            }
        }

        /// <summary>
        /// Returns the location icon set; it is distinct from LocationSmall, which uses separate
        /// resources and a separate field.
        /// </summary>
        public static ImageList Location
        {
            get
            {
                if (_location == null)
                {
                    _location = new ImageList();
                    // Location_128 and the other Location_ entries are separate resources from the
                    // Location_small_ entries used by LocationSmall.
                    _location.AddImage(() => { return Resources_MultiResImages.Location_128; }, ImageListSize.Size128);
                    _location.AddImage(() => { return Resources_MultiResImages.Location_16; }, ImageListSize.Size16);
                    _location.AddImage(() => { return Resources_MultiResImages.Location_20; }, ImageListSize.Size20);
                    _location.AddImage(() => { return Resources_MultiResImages.Location_24; }, ImageListSize.Size24);
                    _location.AddImage(() => { return Resources_MultiResImages.Location_32; }, ImageListSize.Size32);
                    _location.AddImage(() => { return Resources_MultiResImages.Location_48; }, ImageListSize.Size48);
                    _location.AddImage(() => { return Resources_MultiResImages.Location_64; }, ImageListSize.Size64);
                }

                // Returns the list cached in _location.
                return _location;
            }
        }

        /// <summary>
        /// Returns the small location icon set, built on first read from the Location_small_
        /// resources and cached in _location_small.
        /// </summary>
        public static ImageList LocationSmall
        {
            get
            {
                if (_location_small == null)
                {
                    // Keeping a separate field from _location means reading Location never fills
                    // this cache, and reading LocationSmall never fills that one.
                    _location_small = new ImageList();
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_128; }, ImageListSize.Size128);
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_16; }, ImageListSize.Size16);
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_20; }, ImageListSize.Size20);
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_24; }, ImageListSize.Size24);
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_32; }, ImageListSize.Size32);
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_48; }, ImageListSize.Size48);
                    _location_small.AddImage(() => { return Resources_MultiResImages.Location_small_64; }, ImageListSize.Size64);
                }

                // Returns the shared _location_small instance.
                return _location_small;
            }
        }

        /// <summary>
        /// Returns the clock icon set, lazily built with seven sizes and stored in _clock.
        /// </summary>
        public static ImageList Clock
        {
            get
            {
                if (_clock == null)
                {
                    // The list is created and filled only when _clock is null, so the resource
                    // lambdas below are registered once per cached instance.
                    _clock = new ImageList();
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_128; }, ImageListSize.Size128);
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_16; }, ImageListSize.Size16);
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_20; }, ImageListSize.Size20);
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_24; }, ImageListSize.Size24);
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_32; }, ImageListSize.Size32);
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_48; }, ImageListSize.Size48);
                    _clock.AddImage(() => { return Resources_MultiResImages.Clock_64; }, ImageListSize.Size64);
                }

                // Returns the cached clock list.
                return _clock;
            }
        }

        /// <summary>
        /// Returns the reminder icon set, created on first access and cached in _reminder.
        /// </summary>
        public static ImageList Reminder
        {
            get
            {
                if (_reminder == null)
                {
                    _reminder = new ImageList();
                    // The size passed alongside each lambda is what ties that loader to a pixel
                    // size; registering Reminder_128 with ImageListSize.Size128 pairs the 128
                    // resource with the 128 slot.
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_128; }, ImageListSize.Size128);
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_16; }, ImageListSize.Size16);
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_20; }, ImageListSize.Size20);
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_24; }, ImageListSize.Size24);
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_32; }, ImageListSize.Size32);
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_48; }, ImageListSize.Size48);
                    _reminder.AddImage(() => { return Resources_MultiResImages.Reminder_64; }, ImageListSize.Size64);
                }

                // Returns the same _reminder list on every later read.
                return _reminder;
            }
        }

        /// <summary>
        /// Returns the small repeat-overridden icon set; its field keeps the capital O from the
        /// resource name, spelled _repeat_Overridden_small.
        /// </summary>
        public static ImageList RepeatOverriddenSmall
        {
            get
            {
                if (_repeat_Overridden_small == null)
                {
                    // This cache is independent of RepeatSmall's field, so the two repeat icon
                    // sets are built and held separately.
                    _repeat_Overridden_small = new ImageList();
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_128; }, ImageListSize.Size128);
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_16; }, ImageListSize.Size16);
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_20; }, ImageListSize.Size20);
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_24; }, ImageListSize.Size24);
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_32; }, ImageListSize.Size32);
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_48; }, ImageListSize.Size48);
                    _repeat_Overridden_small.AddImage(() => { return Resources_MultiResImages.Repeat_Overridden_small_64; }, ImageListSize.Size64);
                }

                // Returns the cached repeat-overridden list.
                return _repeat_Overridden_small;
            }
        }

        /// <summary>
        /// Returns the small repeat icon set, built once from the Repeat_small resources and cached
        /// in _repeat_small.
        /// </summary>
        public static ImageList RepeatSmall
        {
            get
            {
                if (_repeat_small == null)
                {
                    // Filled with the same seven sizes in the same order as the other seven-size
                    // lists.
                    _repeat_small = new ImageList();
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_128; }, ImageListSize.Size128);
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_16; }, ImageListSize.Size16);
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_20; }, ImageListSize.Size20);
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_24; }, ImageListSize.Size24);
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_32; }, ImageListSize.Size32);
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_48; }, ImageListSize.Size48);
                    _repeat_small.AddImage(() => { return Resources_MultiResImages.Repeat_small_64; }, ImageListSize.Size64);
                }

                // Returns the shared _repeat_small instance.
                return _repeat_small;
            }
        }

        /// <summary>
        /// Returns the flag icon set cached in _flag2_cross; unlike every other list in this file,
        /// only six sizes are registered here: 128, 20, 24, 32, 48 and 64.
        /// </summary>
        public static ImageList Flag2Cross
        {
            get
            {
                if (_flag2_cross == null)
                {
                    _flag2_cross = new ImageList();
                    _flag2_cross.AddImage(() => { return Resources_MultiResImages.flag2_cross_128; }, ImageListSize.Size128);
                    // The registrations go straight from the 128 entry to the 20 entry, with no
                    // ImageListSize.Size16 loader; how a 16-pixel request is answered for this
                    // list is decided by ImageList, not by this getter.
                    _flag2_cross.AddImage(() => { return Resources_MultiResImages.flag2_cross_20; }, ImageListSize.Size20);
                    _flag2_cross.AddImage(() => { return Resources_MultiResImages.flag2_cross_24; }, ImageListSize.Size24);
                    _flag2_cross.AddImage(() => { return Resources_MultiResImages.flag2_cross_32; }, ImageListSize.Size32);
                    _flag2_cross.AddImage(() => { return Resources_MultiResImages.flag2_cross_48; }, ImageListSize.Size48);
                    _flag2_cross.AddImage(() => { return Resources_MultiResImages.flag2_cross_64; }, ImageListSize.Size64);
                }

                // Returns the cached six-entry list.
                return _flag2_cross;
            }
        }

        /// <summary>
        /// Returns the cards icon set, built on first read with all seven sizes and cached in
        /// _cards.
        /// </summary>
        public static ImageList Cards
        {
            get
            {
                if (_cards == null)
                {
                    // The construction branch runs only while _cards is null; later reads return
                    // the existing list without adding entries again.
                    _cards = new ImageList();
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_128; }, ImageListSize.Size128);
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_16; }, ImageListSize.Size16);
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_20; }, ImageListSize.Size20);
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_24; }, ImageListSize.Size24);
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_32; }, ImageListSize.Size32);
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_48; }, ImageListSize.Size48);
                    _cards.AddImage(() => { return Resources_MultiResImages.Cards_64; }, ImageListSize.Size64);
                }

                // Returns the shared _cards instance.
                return _cards;
            }
        }

        /// <summary>
        /// Returns the List2 icon set, lazily built from the List_2 resources and cached in
        /// _list_2.
        /// </summary>
        public static ImageList List2
        {
            get
            {
                if (_list_2 == null)
                {
                    // The seven loaders below follow the same 128-first order as the other
                    // seven-size lists.
                    _list_2 = new ImageList();
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_128; }, ImageListSize.Size128);
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_16; }, ImageListSize.Size16);
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_20; }, ImageListSize.Size20);
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_24; }, ImageListSize.Size24);
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_32; }, ImageListSize.Size32);
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_48; }, ImageListSize.Size48);
                    _list_2.AddImage(() => { return Resources_MultiResImages.List_2_64; }, ImageListSize.Size64);
                }

                // Returns the cached _list_2 list.
                return _list_2;
            }
        }

        /// <summary>
        /// Returns the red error icon set, created on first read and cached in _error_red.
        /// </summary>
        public static ImageList ErrorRed
        {
            get
            {
                if (_error_red == null)
                {
                    _error_red = new ImageList();
                    // Each Error_red resource is wrapped in a lambda, so none of these images is
                    // read while the list is being built.
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_128; }, ImageListSize.Size128);
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_16; }, ImageListSize.Size16);
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_20; }, ImageListSize.Size20);
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_24; }, ImageListSize.Size24);
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_32; }, ImageListSize.Size32);
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_48; }, ImageListSize.Size48);
                    _error_red.AddImage(() => { return Resources_MultiResImages.Error_red_64; }, ImageListSize.Size64);
                }

                // Returns the same _error_red instance to every caller.
                return _error_red;
            }
        }

        /// <summary>
        /// Returns the incoming-mail icon set, built once with seven sizes and cached in
        /// _mail_incoming, following the same lazy pattern as every other property here.
        /// </summary>
        public static ImageList MailIncoming
        {
            get
            {
                if (_mail_incoming == null)
                {
                    // Created only while _mail_incoming is null; after this branch the field stays
                    // set for all later reads in this getter.
                    _mail_incoming = new ImageList();
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_128; }, ImageListSize.Size128);
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_16; }, ImageListSize.Size16);
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_20; }, ImageListSize.Size20);
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_24; }, ImageListSize.Size24);
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_32; }, ImageListSize.Size32);
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_48; }, ImageListSize.Size48);
                    _mail_incoming.AddImage(() => { return Resources_MultiResImages.Mail_incoming_64; }, ImageListSize.Size64);
                }

                // Returns the cached incoming-mail list.
                return _mail_incoming;
            }
        }
    }
}
