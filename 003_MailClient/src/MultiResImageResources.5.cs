/*
 * Builds 19 icon sets on demand and caches them in static fields. Each set holds one image for
 * each of seven sizes: 16, 20, 24, 32, 48, 64 and 128. Every property getter follows the same
 * steps: it checks its backing field for null, creates an ImageList, registers seven deferred
 * image loaders with AddImage, and returns the stored list. After the first get, later gets return
 * that same instance and register nothing. The properties share no state with each other, so they
 * can be read in any order.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {

        /// <summary>
        /// Trash icon set, built on the first get. A program that never reads this property never
        /// creates the list.
        /// </summary>
        public static ImageList Trash
        {
            // Every get goes through this accessor, so the null test below runs on each read. Only
            // the first read fills the list.
            get
            {
                // The null test is the only gate. Once the field is set, later gets skip the adds,
                // so the list is never filled twice with duplicate sizes.
                if (_trash is null)
                {
                    // The field is assigned before any image is added. If an AddImage call throws
                    // partway through, the field keeps the partly filled list, and the next get
                    // returns it as is instead of building it again.
                    _trash = new ImageList();

                    // AddImage receives a lambda, not a bitmap, so the Trash_128 resource property
                    // is not read here. The read happens whenever the ImageList invokes the
                    // delegate, and nothing in this class invokes it.
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_128; }, ImageListSize.Size128);
                    // Each call names its ImageListSize, so a size goes with an image through its
                    // tag, not through its position. Here 128 is added first, then 16 through 64
                    // in ascending order.
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_16; }, ImageListSize.Size16);
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_20; }, ImageListSize.Size20);
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_24; }, ImageListSize.Size24);
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_32; }, ImageListSize.Size32);
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_48; }, ImageListSize.Size48);
                    _trash.AddImage(() => { return Resources_MultiResImages.Trash_64; }, ImageListSize.Size64);
                }
                // Every caller gets the same shared instance. Any change one caller makes to the
                // returned list is seen by all later callers of Trash.
                return _trash;
            }
        }
        /// <summary>
        /// Underline set. On the first get _underline is null, so a list is created, seven loaders
        /// are added and the list is returned. On the second get the field is non-null, the block
        /// is skipped, and the same list comes back.
        /// </summary>
        public static ImageList Underline
        {
            get
            {
                if (_underline is null)
                {
                    // A new empty list is created only on this path. The adds below give it
                    // exactly one entry for each of the seven sizes.
                    _underline = new ImageList();

                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_128; }, ImageListSize.Size128);
                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_16; }, ImageListSize.Size16);
                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_20; }, ImageListSize.Size20);
                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_24; }, ImageListSize.Size24);
                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_32; }, ImageListSize.Size32);
                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_48; }, ImageListSize.Size48);
                    _underline.AddImage(() => { return Resources_MultiResImages.Underline_64; }, ImageListSize.Size64);
                }
                // Returns _underline, which is non-null here because the block above ran on this
                // get or an earlier one.
                return _underline;
            }
        }
        /// <summary>
        /// Undo set. Names follow one pattern: property Undo, field _undo, resources
        /// Undo_&lt;size&gt;. A new icon set copies this triple together with the seven size pairs.
        /// </summary>
        public static ImageList Undo
        {
            get
            {
                if (_undo is null)
                {
                    _undo = new ImageList();

                    // The numeric suffix of each resource name must match its ImageListSize
                    // member, as with Undo_128 and Size128. If they disagree, the image is tagged
                    // with the wrong size.
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_128; }, ImageListSize.Size128);
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_16; }, ImageListSize.Size16);
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_20; }, ImageListSize.Size20);
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_24; }, ImageListSize.Size24);
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_32; }, ImageListSize.Size32);
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_48; }, ImageListSize.Size48);
                    _undo.AddImage(() => { return Resources_MultiResImages.Undo_64; }, ImageListSize.Size64);
                }
                // Cached Undo list, the same object on every get after the first.
                return _undo;
            }
        }
        /// <summary>
        /// Up set, built lazily with the same seven sizes and stored in _up.
        /// </summary>
        public static ImageList Up
        {
            get
            {
                if (_up is null)
                {
                    // Creating the list and storing it in _up happen together, before the first
                    // add. This ties the cache to the object that receives the loaders.
                    _up = new ImageList();

                    _up.AddImage(() => { return Resources_MultiResImages.Up_128; }, ImageListSize.Size128);
                    _up.AddImage(() => { return Resources_MultiResImages.Up_16; }, ImageListSize.Size16);
                    _up.AddImage(() => { return Resources_MultiResImages.Up_20; }, ImageListSize.Size20);
                    _up.AddImage(() => { return Resources_MultiResImages.Up_24; }, ImageListSize.Size24);
                    _up.AddImage(() => { return Resources_MultiResImages.Up_32; }, ImageListSize.Size32);
                    _up.AddImage(() => { return Resources_MultiResImages.Up_48; }, ImageListSize.Size48);
                    _up.AddImage(() => { return Resources_MultiResImages.Up_64; }, ImageListSize.Size64);
                }
                // Returns the cached Up list.
                return _up;
            }
        }
        /// <summary>
        /// Week set, stored in _week after its first construction.
        /// </summary>
        public static ImageList Week
        {
            get
            {
                if (_week is null)
                {
                    _week = new ImageList();

                    // The loaders use expression lambdas that capture nothing. Each one only reads
                    // a static resource property when it is called.
                    _week.AddImage(() => { return Resources_MultiResImages.Week_128; }, ImageListSize.Size128);
                    _week.AddImage(() => { return Resources_MultiResImages.Week_16; }, ImageListSize.Size16);
                    _week.AddImage(() => { return Resources_MultiResImages.Week_20; }, ImageListSize.Size20);
                    _week.AddImage(() => { return Resources_MultiResImages.Week_24; }, ImageListSize.Size24);
                    _week.AddImage(() => { return Resources_MultiResImages.Week_32; }, ImageListSize.Size32);
                    _week.AddImage(() => { return Resources_MultiResImages.Week_48; }, ImageListSize.Size48);
                    _week.AddImage(() => { return Resources_MultiResImages.Week_64; }, ImageListSize.Size64);
                }
                // Returns the cached Week list.
                return _week;
            }
        }
        /// <summary>
        /// WorkWeek set. It has the same seven sizes as the others, but they are registered in a
        /// different order.
        /// </summary>
        public static ImageList WorkWeek
        {
            get
            {
                if (_workWeek is null)
                {
                    // A new list for WorkWeek. Its contents are filled by the seven calls that
                    // follow.
                    _workWeek = new ImageList();

                    // The order here is 128, 16, 24, 32, 48, 64, and then 20 last. The size still
                    // travels in the explicit ImageListSize tag of each call.
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_128; }, ImageListSize.Size128);
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_16; }, ImageListSize.Size16);
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_24; }, ImageListSize.Size24);
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_32; }, ImageListSize.Size32);
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_48; }, ImageListSize.Size48);
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_64; }, ImageListSize.Size64);
                    // Size20 is added after Size64. Every size from 16 to 128 is still covered
                    // once, so the set has the same members as the other properties.
                    _workWeek.AddImage(() => { return Resources_MultiResImages.WorkWeek_20; }, ImageListSize.Size20);
                }
                // Returns the cached WorkWeek list.
                return _workWeek;
            }
        }
        /// <summary>
        /// Warning set. It is the only set here that starts with the smallest size and ends with
        /// 128.
        /// </summary>
        public static ImageList Warning
        {
            get
            {
                if (_warning is null)
                {
                    // Created on the first read of Warning only, and kept in _warning afterwards.
                    _warning = new ImageList();

                    // The registration order is 16, 20, 24, 32, 48, 64, 128, fully ascending,
                    // unlike the 128-first order used by most sets in this class.
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_16; }, ImageListSize.Size16);
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_20; }, ImageListSize.Size20);
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_24; }, ImageListSize.Size24);
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_32; }, ImageListSize.Size32);
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_48; }, ImageListSize.Size48);
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_64; }, ImageListSize.Size64);
                    // The largest image is added last for Warning. It keeps its own Size128 tag,
                    // whatever its position.
                    _warning.AddImage(() => { return Resources_MultiResImages.Warning_128; }, ImageListSize.Size128);
                }
                // Returns the cached Warning list.
                return _warning;
            }
        }
        /// <summary>
        /// Chat set, built and cached like the rest in _chat.
        /// </summary>
        public static ImageList Chat
        {
            get
            {
                if (_chat is null)
                {
                    // New list for Chat. It stays empty only until the seven adds below finish.
                    _chat = new ImageList();

                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_128; }, ImageListSize.Size128);
                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_16; }, ImageListSize.Size16);
                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_20; }, ImageListSize.Size20);
                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_24; }, ImageListSize.Size24);
                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_32; }, ImageListSize.Size32);
                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_48; }, ImageListSize.Size48);
                    _chat.AddImage(() => { return Resources_MultiResImages.Chat_64; }, ImageListSize.Size64);
                }
                // Returns the cached Chat list.
                return _chat;
            }
        }
        /// <summary>
        /// Star set, stored in _star.
        /// </summary>
        public static ImageList Star
        {
            get
            {
                if (_star is null)
                {
                    // Star's list is created once. Later reads return it directly from _star.
                    _star = new ImageList();

                    _star.AddImage(() => { return Resources_MultiResImages.Star_128; }, ImageListSize.Size128);
                    _star.AddImage(() => { return Resources_MultiResImages.Star_16; }, ImageListSize.Size16);
                    _star.AddImage(() => { return Resources_MultiResImages.Star_20; }, ImageListSize.Size20);
                    _star.AddImage(() => { return Resources_MultiResImages.Star_24; }, ImageListSize.Size24);
                    _star.AddImage(() => { return Resources_MultiResImages.Star_32; }, ImageListSize.Size32);
                    _star.AddImage(() => { return Resources_MultiResImages.Star_48; }, ImageListSize.Size48);
                    _star.AddImage(() => { return Resources_MultiResImages.Star_64; }, ImageListSize.Size64);
                }
                // Returns the cached Star list.
                return _star;
            }
        }
        /// <summary>
        /// Details set, stored in _details.
        /// </summary>
        public static ImageList Details
        {
            get
            {
                if (_details is null)
                {
                    _details = new ImageList();

                    // Each Details_<size> resource is read only when its loader is invoked, not
                    // when this getter runs.
                    _details.AddImage(() => { return Resources_MultiResImages.Details_128; }, ImageListSize.Size128);
                    _details.AddImage(() => { return Resources_MultiResImages.Details_16; }, ImageListSize.Size16);
                    _details.AddImage(() => { return Resources_MultiResImages.Details_20; }, ImageListSize.Size20);
                    _details.AddImage(() => { return Resources_MultiResImages.Details_24; }, ImageListSize.Size24);
                    _details.AddImage(() => { return Resources_MultiResImages.Details_32; }, ImageListSize.Size32);
                    _details.AddImage(() => { return Resources_MultiResImages.Details_48; }, ImageListSize.Size48);
                    _details.AddImage(() => { return Resources_MultiResImages.Details_64; }, ImageListSize.Size64);
                }
                // Returns the cached Details list.
                return _details;
            }
        }
        /// <summary>
        /// ZoomIn set. Its field is _zoom_In and its resources are named Zoom_In_&lt;size&gt;, with
        /// an underscore the property name lacks. Renaming the property alone leaves the field and
        /// resource names unchanged.
        /// </summary>
        public static ImageList ZoomIn
        {
            get
            {
                if (_zoom_In is null)
                {
                    // Assigns the new list to _zoom_In before loading. This is the field name this
                    // getter checks above and returns below.
                    _zoom_In = new ImageList();

                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_128; }, ImageListSize.Size128);
                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_16; }, ImageListSize.Size16);
                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_20; }, ImageListSize.Size20);
                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_24; }, ImageListSize.Size24);
                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_32; }, ImageListSize.Size32);
                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_48; }, ImageListSize.Size48);
                    _zoom_In.AddImage(() => { return Resources_MultiResImages.Zoom_In_64; }, ImageListSize.Size64);
                }
                // Returns the cached ZoomIn list.
                return _zoom_In;
            }
        }
        /// <summary>
        /// ZoomOut set. Its field _zoom_Out and its resources Zoom_Out_&lt;size&gt; use the same
        /// underscore pattern as ZoomIn.
        /// </summary>
        public static ImageList ZoomOut
        {
            get
            {
                if (_zoom_Out is null)
                {
                    // New list for ZoomOut, filled once with all seven sizes.
                    _zoom_Out = new ImageList();

                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_128; }, ImageListSize.Size128);
                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_16; }, ImageListSize.Size16);
                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_20; }, ImageListSize.Size20);
                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_24; }, ImageListSize.Size24);
                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_32; }, ImageListSize.Size32);
                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_48; }, ImageListSize.Size48);
                    _zoom_Out.AddImage(() => { return Resources_MultiResImages.Zoom_Out_64; }, ImageListSize.Size64);
                }
                // Returns the cached ZoomOut list.
                return _zoom_Out;
            }
        }
        /// <summary>
        /// Open set, stored in _open.
        /// </summary>
        public static ImageList Open
        {
            get
            {
                if (_open is null)
                {
                    _open = new ImageList();

                    // Seven Open_<size> loaders, 128 first and then ascending from 16.
                    _open.AddImage(() => { return Resources_MultiResImages.Open_128; }, ImageListSize.Size128);
                    _open.AddImage(() => { return Resources_MultiResImages.Open_16; }, ImageListSize.Size16);
                    _open.AddImage(() => { return Resources_MultiResImages.Open_20; }, ImageListSize.Size20);
                    _open.AddImage(() => { return Resources_MultiResImages.Open_24; }, ImageListSize.Size24);
                    _open.AddImage(() => { return Resources_MultiResImages.Open_32; }, ImageListSize.Size32);
                    _open.AddImage(() => { return Resources_MultiResImages.Open_48; }, ImageListSize.Size48);
                    _open.AddImage(() => { return Resources_MultiResImages.Open_64; }, ImageListSize.Size64);
                }
                // Returns the cached Open list.
                return _open;
            }
        }
        /// <summary>
        /// Save set, stored in _save.
        /// </summary>
        public static ImageList Save
        {
            get
            {
                if (_save is null)
                {
                    // Save's list is created and cached here on the first get only.
                    _save = new ImageList();

                    _save.AddImage(() => { return Resources_MultiResImages.Save_128; }, ImageListSize.Size128);
                    _save.AddImage(() => { return Resources_MultiResImages.Save_16; }, ImageListSize.Size16);
                    _save.AddImage(() => { return Resources_MultiResImages.Save_20; }, ImageListSize.Size20);
                    _save.AddImage(() => { return Resources_MultiResImages.Save_24; }, ImageListSize.Size24);
                    _save.AddImage(() => { return Resources_MultiResImages.Save_32; }, ImageListSize.Size32);
                    _save.AddImage(() => { return Resources_MultiResImages.Save_48; }, ImageListSize.Size48);
                    _save.AddImage(() => { return Resources_MultiResImages.Save_64; }, ImageListSize.Size64);
                }
                // Returns the cached Save list.
                return _save;
            }
        }
        /// <summary>
        /// Translate set, stored in _translate.
        /// </summary>
        public static ImageList Translate
        {
            get
            {
                if (_translate is null)
                {
                    _translate = new ImageList();

                    // Each loader returns the matching Translate_<size> resource when it is
                    // invoked.
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_128; }, ImageListSize.Size128);
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_16; }, ImageListSize.Size16);
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_20; }, ImageListSize.Size20);
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_24; }, ImageListSize.Size24);
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_32; }, ImageListSize.Size32);
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_48; }, ImageListSize.Size48);
                    _translate.AddImage(() => { return Resources_MultiResImages.Translate_64; }, ImageListSize.Size64);
                }
                // Returns the cached Translate list.
                return _translate;
            }
        }
        /// <summary>
        /// FBArrow set. Its field is _fB_arrow and its resources are FB_arrow_&lt;size&gt;, with a
        /// lowercase part after the underscore. The property name drops both.
        /// </summary>
        public static ImageList FBArrow
        {
            get
            {
                if (_fB_arrow is null)
                {
                    // New list stored in _fB_arrow. The null check above must test this same
                    // field, or the list would be rebuilt on every get.
                    _fB_arrow = new ImageList();

                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_128; }, ImageListSize.Size128);
                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_16; }, ImageListSize.Size16);
                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_20; }, ImageListSize.Size20);
                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_24; }, ImageListSize.Size24);
                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_32; }, ImageListSize.Size32);
                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_48; }, ImageListSize.Size48);
                    _fB_arrow.AddImage(() => { return Resources_MultiResImages.FB_arrow_64; }, ImageListSize.Size64);
                }
                // Returns the cached FBArrow list.
                return _fB_arrow;
            }
        }
        /// <summary>
        /// FBHome set. Its field is _fB_home and its resources are FB_home_&lt;size&gt;, in the
        /// same form as FBArrow.
        /// </summary>
        public static ImageList FBHome
        {
            get
            {
                if (_fB_home is null)
                {
                    // Created once per program run and kept in _fB_home.
                    _fB_home = new ImageList();

                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_128; }, ImageListSize.Size128);
                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_16; }, ImageListSize.Size16);
                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_20; }, ImageListSize.Size20);
                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_24; }, ImageListSize.Size24);
                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_32; }, ImageListSize.Size32);
                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_48; }, ImageListSize.Size48);
                    _fB_home.AddImage(() => { return Resources_MultiResImages.FB_home_64; }, ImageListSize.Size64);
                }
                // Returns the cached FBHome list.
                return _fB_home;
            }
        }
        /// <summary>
        /// ReplyConv set, stored in _replyConv. Here the field and resource names match the
        /// property name.
        /// </summary>
        public static ImageList ReplyConv
        {
            get
            {
                if (_replyConv is null)
                {
                    // New list for ReplyConv, followed by the usual seven size registrations.
                    _replyConv = new ImageList();

                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_128; }, ImageListSize.Size128);
                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_16; }, ImageListSize.Size16);
                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_20; }, ImageListSize.Size20);
                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_24; }, ImageListSize.Size24);
                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_32; }, ImageListSize.Size32);
                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_48; }, ImageListSize.Size48);
                    _replyConv.AddImage(() => { return Resources_MultiResImages.ReplyConv_64; }, ImageListSize.Size64);
                }
                // Returns the cached ReplyConv list.
                return _replyConv;
            }
        }

        /// <summary>
        /// Dismiss set, the last in this group, built and cached the same way in _dismiss.
        /// </summary>
        public static ImageList Dismiss
        {
            get
            {
                if (_dismiss is null)
                {
                    // Dismiss's list is assigned before loading, so a throw during the adds leaves
                    // a partial list cached here too.
                    _dismiss = new ImageList();

                    // Dismiss_128 through Dismiss_64 are registered in the common order: 128
                    // first, then 16, 20, 24, 32, 48 and 64.
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_128; }, ImageListSize.Size128);
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_16; }, ImageListSize.Size16);
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_20; }, ImageListSize.Size20);
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_24; }, ImageListSize.Size24);
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_32; }, ImageListSize.Size32);
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_48; }, ImageListSize.Size48);
                    _dismiss.AddImage(() => { return Resources_MultiResImages.Dismiss_64; }, ImageListSize.Size64);
                }
                // Returns the cached Dismiss list, the same instance on every get after the first.
                return _dismiss;
            }
        }
    }
}
