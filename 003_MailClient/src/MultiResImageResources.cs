/*
 * Lazily builds and caches multi-resolution image lists, one per icon, for code elsewhere in the
 * mail client to reuse. Each public property holds one picture at seven pixel sizes (16, 20, 24,
 * 32, 48, 64 and 128), taken from Resources_MultiResImages. On the first read, a property creates
 * an ImageList and registers each size with AddImage, pairing a delegate that reads the resource
 * with an ImageListSize tag. It then stores the list in its private static field and returns that
 * same instance on every later read. The static fields are the only shared state, and callers need
 * no setup call, because the first read of a property builds its own list.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient
{
    /// <summary>
	/// Contains all multi-resolution image resources.
	/// </summary>
	public static partial class MultiResImageResources
	{
        #region Fields

        /// <summary>
        /// These private static fields are the cache behind the public properties. Each one starts
        /// as null, as any static reference field does. A getter that finds its field null builds
        /// the list and stores it there, and after that the getter only returns it. A getter tests,
        /// fills and returns its field by name, so renaming a field means changing every use inside
        /// the getter that owns it.
        /// </summary>
        private static ImageList _agendaBoth;
        private static ImageList _agendaForward;
        private static ImageList _agendaMail;
        private static ImageList _agendaNoDay;
        private static ImageList _agendaReply;
        private static ImageList _agendaUnread;
        private static ImageList _agenda;
        private static ImageList _attachmentHistory;
        private static ImageList _attachment;
        private static ImageList _bold;
        private static ImageList _businessCard;
        private static ImageList _centerAlign;
        private static ImageList _clear;
        private static ImageList _communicationHistory;
        private static ImageList _company;
        private static ImageList _copyFormat;
        private static ImageList _copy;
        private static ImageList _customize;
        private static ImageList _customView;
        private static ImageList _cut;
        private static ImageList _day;
        private static ImageList _distributionList;
        private static ImageList _down;
        private static ImageList _encrypt;
        private static ImageList _flag;
        private static ImageList _flag_gray;
        private static ImageList _font;
        private static ImageList _forward;
        private static ImageList _hidePast;
        private static ImageList _importance;
        private static ImageList _indent;
        private static ImageList _info;
        private static ImageList _italic;
        private static ImageList _justify;
        private static ImageList _leftAlign;
        private static ImageList _link;
        private static ImageList _list;
        private static ImageList _mail;
        private static ImageList _marked;
        private static ImageList _mark;
        private static ImageList _month;
        private static ImageList _new;
        private static ImageList _next;
        private static ImageList _numberedList;
        private static ImageList _outdent;
        private static ImageList _paste;
        private static ImageList _picture;
        private static ImageList _previous;
        private static ImageList _redo;
        private static ImageList _refresh;
        private static ImageList _replyAll;
        private static ImageList _reply;
        private static ImageList _rightAlign;
        private static ImageList _signature;
        private static ImageList _sign;
        private static ImageList _smile;
        private static ImageList _symbol;
        private static ImageList _table;
        private static ImageList _task;
        private static ImageList _timeZone;
        private static ImageList _trash;
        private static ImageList _underline;
        private static ImageList _undo;
        private static ImageList _up;
        private static ImageList _week;
        private static ImageList _workWeek;
        private static ImageList _warning;
        private static ImageList _chat;
        private static ImageList _star;
        private static ImageList _details;
        private static ImageList _zoom_In;
        private static ImageList _zoom_Out;
        private static ImageList _open;
        private static ImageList _save;
        private static ImageList _translate;
        private static ImageList _fB_arrow;
        private static ImageList _fB_home;
        private static ImageList _replyConv;
        private static ImageList _dismiss;
        private static ImageList _snooze;
        private static ImageList _receipt_delivery;
        private static ImageList _receipt_read;
        private static ImageList _quicktext;
        private static ImageList _completed;
        private static ImageList _inprogress;
        private static ImageList _playSound;
        private static ImageList _popup;
        private static ImageList _tentative;
        private static ImageList _repeat;
        private static ImageList _cross_red;
        private static ImageList _archive;
        private static ImageList _copyToFolder;
        private static ImageList _createEvent;
        private static ImageList _createTask;
        private static ImageList _error_outline;
        private static ImageList _junk;
        private static ImageList _messageCount;
        private static ImageList _moveToFolder;
        private static ImageList _print;
        private static ImageList _read;
        private static ImageList _unread;
        private static ImageList _forwardAsAttachment;
        private static ImageList _forwardAsOriginal;
        private static ImageList _moveToInbox;
        private static ImageList _openFile;
        private static ImageList _failed;
        private static ImageList _ok;
        private static ImageList _unknown;
        private static ImageList _tick;
        private static ImageList _birthday;
        private static ImageList _form_touch;
        private static ImageList _spellcheck;
        private static ImageList _spellcheckAddItem;
        private static ImageList _spellcheckIgnore;
        private static ImageList _spellcheckIgnoreAll;
        private static ImageList _spellcheckReplace;
        private static ImageList _spellcheckReplaceAll;
        private static ImageList _messageFormat;
        private static ImageList _style;
        private static ImageList _password;
        private static ImageList _list_circle;
        private static ImageList _list_disc;
        private static ImageList _list_square;
        private static ImageList _list_decimal;
        private static ImageList _list_lowerlatin;
        private static ImageList _list_lowerroman;
        private static ImageList _list_upperlatin;
        private static ImageList _list_upperroman;
        private static ImageList _left_to_right;
        private static ImageList _right_to_left;
        private static ImageList _folder;
        private static ImageList _folder_draft;
        private static ImageList _folder_inbox;
        private static ImageList _folder_junk;
        private static ImageList _folder_outbox;
        private static ImageList _folder_unread;
        private static ImageList _attachment_small;
        private static ImageList _encrypt_small;
        private static ImageList _location;
        private static ImageList _location_small;
        private static ImageList _clock;
        private static ImageList _reminder;
        private static ImageList _repeat_Overridden_small;
        private static ImageList _repeat_small;
        private static ImageList _flag2_cross;
        private static ImageList _cards;
        private static ImageList _list_2;
        private static ImageList _error_red;
        private static ImageList _mail_incoming;
        private static ImageList _mail_outgoing;
        private static ImageList _note;
        private static ImageList _offline;
        private static ImageList _badge;
        private static ImageList _widgets;
        private static ImageList _dont_encrypt;
        private static ImageList _dont_save_key;
        private static ImageList _dont_share_public_key;
        private static ImageList _encryption;
        private static ImageList _keypair;
        private static ImageList _save_public_key;
        private static ImageList _share_public_key;
        private static ImageList _user_outline;
        private static ImageList _edit;
        private static ImageList _move;
        private static ImageList _phone_outline;
        private static ImageList _watch_filled;
        private static ImageList _add_tag;
        private static ImageList _mark_gray;
        private static ImageList _keybook;
        private static ImageList _color_picker;
        private static ImageList _oneDrive;
        private static ImageList _googleDrive;
        private static ImageList _nextCloud;
        private static ImageList _ownCloud;
        private static ImageList _dropbox;
        private static ImageList _zoomOnlineMeetingProviderIcon;
        private static ImageList _onlineMeeting;
        private static ImageList _mSTeamsIcon;
        private static ImageList _spellcheckLanguage;
        private static ImageList _googleMeet;
        private static ImageList _zaltaVexFileSync;
        private static ImageList _zaltaVexOnlineMeeting;
        private static ImageList _qrcode_transparent;
        private static ImageList _webex;
        private static ImageList _goToMeeting;
        private static ImageList _brightState;
        private static ImageList _nightState;
        private static ImageList _keysOpenPGPOrg;
        private static ImageList _task_inprogress;
        private static ImageList _task_overdue;
        private static ImageList _task_upcoming;
        private static ImageList _trackingPixel;
        private static ImageList _server;
        private static ImageList _meetn;
        private static ImageList _advancedSearch;
        private static ImageList _publicKey;
        private static ImageList _privatePublicKey;
        private static ImageList _export;
        private static ImageList _import;
        private static ImageList _resend;
        private static ImageList _vivomeetings;
        private static ImageList _labelImportant;
        private static ImageList _playOutlined;
        private static ImageList _snoozeAll;
        private static ImageList _dismissAll;
        private static ImageList _selectAll;
        private static ImageList _unselectAll;
        private static ImageList _tag_outline;
        private static ImageList _account_policies;
        private static ImageList _backup;
        private static ImageList _confirmation;
        private static ImageList _general;
        private static ImageList _layout;
        private static ImageList _logging;
        private static ImageList _storage;
        private static ImageList _themes;
        private static ImageList _toolbar;
        private static ImageList _privacy_policy;
        private static ImageList _watch_outline;
        private static ImageList _appearance;
        private static ImageList _smarterMail;
        private static ImageList _duplicate;
        private static ImageList _weather;
        private static ImageList _leitzCloud;
        private static ImageList _vboxxCloud;
        private static ImageList _nextcloudTalk;
        private static ImageList _quickAction;
        private static ImageList _template;
        private static ImageList _aI;
        private static ImageList _directMessages;
        private static ImageList _mention;
        private static ImageList _multiConversations;
        private static ImageList _threads;
        private static ImageList _topic;
        private static ImageList _share;
        private static ImageList _leave;
        private static ImageList _strikeout;
        private static ImageList _threadView;
        private static ImageList _shorten;
        private static ImageList _send_later;
        private static ImageList _rewrite;
        private static ImageList _rephrase;
        private static ImageList _proofread;
        private static ImageList _lengthen;
        private static ImageList _generate_text;
        private static ImageList _delete_permanently;
        private static ImageList _trash_small;
        private static ImageList _send;
        private static ImageList _invite;
        private static ImageList _menu;
        private static ImageList _team;
        private static ImageList _next_black;
        private static ImageList _previous_black;
        private static ImageList _reminder_small;
        private static ImageList _onlineMeeting_small;
        private static ImageList _categories;
        private static ImageList _add_Bcc;
        private static ImageList _add_Cc;
        private static ImageList _multiSelect;
        private static ImageList _watch_notreplied;
        private static ImageList _upcoming_Event;
        private static ImageList _add_To;
        private static ImageList _add_ReplyTo;
        private static ImageList _swipe;
        private static ImageList _flag_outline;
        private static ImageList _avatar;
        private static ImageList _tick_green;
        private static ImageList _tick_gray;
        private static ImageList _uploading;
        private static ImageList _move_Mail;
        private static ImageList _shortcut;
        private static ImageList _addSubject;
        private static ImageList _doublearrow_down;
        private static ImageList _doublearrow_up;
        private static ImageList _rules;
        private static ImageList _border_all;
        private static ImageList _border_bottom;
        private static ImageList _border_inside;
        private static ImageList _border_left;
        private static ImageList _border_None;
        private static ImageList _border_outside;
        private static ImageList _border_right;
        private static ImageList _border_top;
        private static ImageList _align_BottomCenter;
        private static ImageList _align_BottomLeft;
        private static ImageList _align_BottomRight;
        private static ImageList _align_MidCenter;
        private static ImageList _align_MidLeft;
        private static ImageList _align_MidRight;
        private static ImageList _align_TopCenter;
        private static ImageList _align_TopLeft;
        private static ImageList _align_TopRight;
        private static ImageList _aI_Reply;
        private static ImageList _suitconference;
        private static ImageList _flag_black;
        private static ImageList _accuWeather_Black;
        private static ImageList _accuWeather_White;
        private static ImageList _aI_disable;
        private static ImageList _aI_enable;
        private static ImageList _badgesOff;
        private static ImageList _badgesOn;
        private static ImageList _setup_auto;
        private static ImageList _setup_basic;
        private static ImageList _setup_custom;
        private static ImageList _categories_Google;
        private static ImageList _categories_Primary;
        private static ImageList _conversations_Disabled;
        private static ImageList _conversations_Everywhere;
        private static ImageList _layout_Bottom;
        private static ImageList _layout_DetailRight;
        private static ImageList _layout_NoDetail;
        private static ImageList _clock_small;
        private static ImageList _authorizationRequests;
        private static ImageList _new_Contact;
        private static ImageList _local;
        private static ImageList _fileTransfer;
        private static ImageList _forward_small;
        private static ImageList _reply_small;
        private static ImageList _arrows_Both_Small;
        private static ImageList _datafiles;
        private static ImageList _mount;
        private static ImageList _unmount;
        private static ImageList _unarchive;
        private static ImageList _tag_outline_small;
        private static ImageList _tag_small;
        private static ImageList _tag;
        private static ImageList _terms_of_use;
        private static ImageList _about;
        private static ImageList _quickLook;
        private static ImageList _variable;
        private static ImageList _placeholder;
        private static ImageList _stopOutlined;
        private static ImageList _merge_Cells;
        private static ImageList _repeat_Overridden;
        private static ImageList _font_increase;
        private static ImageList _font_decrease;
        private static ImageList _kMeet;
        #endregion

        /// <summary>
        /// Gets the AgendaBoth
        /// </summary>
        public static ImageList AgendaBoth
        {
            // The getter does all of the property's work. The first read builds the list and
            // caches it in _agendaBoth, and every later read returns that same object without
            // calling AddImage again, so the seven registrations happen once rather than once per
            // read.
            get
            {
                // This null test is the only thing that stops the list from being rebuilt. Once
                // the field holds a list, the block below is skipped and the same reference is
                // handed out.
                if (_agendaBoth == null)
                {
                    // The list is created empty and assigned to the field before any image is
                    // added. The field therefore already points at the list while the AddImage
                    // calls below run, and it ends up holding all seven entries once they finish.
                    _agendaBoth = new ImageList();
                    // Each call pairs a lambda with a size tag. Because a lambda is passed instead
                    // of the resource value, Resources_MultiResImages.AgendaBoth_128 is not read
                    // on this line. It is read only when ImageList invokes the delegate. The
                    // numeric suffix on the resource name and the ImageListSize tag name the same
                    // size, here _128 with Size128x128, and any entry added later should keep that
                    // pairing.
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_128, ImageListSize.Size128x128);
                    // 16x16 is the smallest of the seven sizes registered here. Like every other
                    // entry, it is a separate resource rather than a scaled copy of the 128 pixel
                    // image.
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_16, ImageListSize.Size16x16);
                    // Here 32 follows 16 directly. The 20 and 24 pixel entries come at the end of
                    // this getter instead of between 16 and 32 as in the other getters.
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_32, ImageListSize.Size32x32);
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_48, ImageListSize.Size48x48);
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_64, ImageListSize.Size64x64);
                    // Adding 20 and 24 after 64 still gives the same set of seven sizes as the
                    // other getters, with one call per size and no size repeated.
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_20, ImageListSize.Size20x20);
                    _agendaBoth.AddImage(() => Resources_MultiResImages.AgendaBoth_24, ImageListSize.Size24x24);
                }

                // Returns the cached instance, so every caller shares one ImageList object and
                // sees any change another caller made to it.
                return _agendaBoth;
            }
        }

        /// <summary>
        /// Gets the AgendaForward
        /// </summary>
        public static ImageList AgendaForward
        {
            // Works the same way as AgendaBoth, with _agendaForward as its cache. The first read
            // builds seven entries and later reads return the stored list.
            get
            {
                // A non-null field means the list was already built, so the AddImage calls are
                // skipped and the existing list is returned unchanged.
                if (_agendaForward == null)
                {
                    // Assigning the new, still-empty list to the field comes first. The following
                    // calls then fill that stored object directly.
                    _agendaForward = new ImageList();
                    // This getter and the two after it register sizes in one order: 128 first,
                    // then ascending through 16, 20, 24, 32, 48 and 64.
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_128, ImageListSize.Size128x128);
                    // Each call binds a resource name suffix to the matching tag, for example
                    // AgendaForward_16 with Size16x16. A suffix paired with the wrong tag would
                    // file that bitmap under the other size.
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_16, ImageListSize.Size16x16);
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_20, ImageListSize.Size20x20);
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_24, ImageListSize.Size24x24);
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_32, ImageListSize.Size32x32);
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_48, ImageListSize.Size48x48);
                    // The 64 pixel entry is the seventh and last, completing the same size set
                    // that AgendaBoth registers.
                    _agendaForward.AddImage(() => Resources_MultiResImages.AgendaForward_64, ImageListSize.Size64x64);
                }

                // Returns the shared cached list, both on the call that built it and on every
                // later call.
                return _agendaForward;
            }
        }

        /// <summary>
        /// Gets the AgendaMail
        /// </summary>
        public static ImageList AgendaMail
        {
            // Works the same way as AgendaBoth and AgendaForward, with _agendaMail as its cache.
            // The list is built on the first read and reused after that.
            get
            {
                // The build runs only while _agendaMail is still null. After the first read, this
                // test sends every call straight to the return statement.
                if (_agendaMail == null)
                {
                    // The empty list goes into the field before any size is registered, in the
                    // same order of steps as the other getters.
                    _agendaMail = new ImageList();
                    // As elsewhere, the lambda defers the read of
                    // Resources_MultiResImages.AgendaMail_128 until ImageList invokes it, and the
                    // Size128x128 tag matches the _128 suffix.
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_128, ImageListSize.Size128x128);
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_16, ImageListSize.Size16x16);
                    // The 20 and 24 pixel entries sit between 16 and 32 here, which matches
                    // AgendaForward rather than AgendaBoth.
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_20, ImageListSize.Size20x20);
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_24, ImageListSize.Size24x24);
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_32, ImageListSize.Size32x32);
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_48, ImageListSize.Size48x48);
                    // The 64 pixel entry closes the seven registrations. Any further size would
                    // need its own call with a matching resource and ImageListSize value.
                    _agendaMail.AddImage(() => Resources_MultiResImages.AgendaMail_64, ImageListSize.Size64x64);
                }

                // Hands back the single cached instance, so repeated reads cost one null test and
                // no new allocation.
                return _agendaMail;
            }
        }

        /// <summary>
        /// Gets the AgendaNoDay
        /// </summary>
        public static ImageList AgendaNoDay
        {
            // Works the same way as the getters above, with _agendaNoDay as its cache. It is built
            // on the first read and shared by every reader after that.
            get
            {
                // The list is rebuilt only while _agendaNoDay is still null, so its seven AddImage
                // calls run on the first read alone.
                if (_agendaNoDay == null)
                {
                    // Storing the new list in the field comes first, and the registrations below
                    // then add to the object the field already holds.
                    _agendaNoDay = new ImageList();
                    // The 128 pixel entry is registered first, followed by the remaining sizes in
                    // ascending order, the same order as AgendaForward and AgendaMail.
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_128, ImageListSize.Size128x128);
                    // Each resource name ends in the pixel size that its ImageListSize tag states,
                    // here _16 with Size16x16, and the remaining calls follow the same rule.
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_16, ImageListSize.Size16x16);
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_20, ImageListSize.Size20x20);
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_24, ImageListSize.Size24x24);
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_32, ImageListSize.Size32x32);
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_48, ImageListSize.Size48x48);
                    // The 64 pixel entry is the last of seven, so AgendaNoDay offers the same
                    // sizes as the other three lists.
                    _agendaNoDay.AddImage(() => Resources_MultiResImages.AgendaNoDay_64, ImageListSize.Size64x64);
                }

                // Returns the cached list. Every reader of AgendaNoDay receives this one object
                // for the rest of the run.
                return _agendaNoDay;
            }
        }
    }
}
