#pragma warning disable RS0016
namespace MailClient
{
    using System.Drawing;
    
    using MailClient.Common.UI.ImageList;

    /// <summary>
    /// Each resource is exposed as <see cref="ImageList"/>. 
    /// </summary>
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/AddCc/AddCc_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/AddCc/AddCc_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/AddCc/AddCc_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/AddCc/AddCc_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/AddCc/AddCc_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/AddCc/AddCc_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/AddCc/AddCc_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AddCc
        {
            get
            {
                // The backing field stays null until the first read of AddCc. The list is then
                // built once and kept, so every later caller shares one ImageList instance.
                // Changes a caller makes to it are seen by all other callers.
                if(_add_Cc == null)
                {
                    // The instance is assigned to the field before any images are added. The field
                    // is therefore non-null while the AddImage calls below are still running.
                    _add_Cc = new MailClient.Common.UI.ImageList.ImageList();
                    // Each image is passed as a lambda, not as a bitmap. The
                    // Resources_MultiResImages property is read only when ImageList runs the
                    // delegate, not while the list is being built. Building the list therefore
                    // does not load all seven pictures at once.
                    _add_Cc.AddImage(() =>
                    {
                        // The 128 entry is added first and the smaller sizes follow in ascending
                        // order, 16 to 64. Each delegate is tied to its size by the ImageListSize
                        // value passed alongside it, not by the order of the calls.
                        return Resources_MultiResImages.Add_Cc_128;
                    }, ImageListSize.Width_128_Height_128);
                    _add_Cc.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_Cc_16;
                    }, ImageListSize.Width_16_Height_16);
                    _add_Cc.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_Cc_20;
                    }, ImageListSize.Width_20_Height_20);
                    _add_Cc.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_Cc_24;
                    }, ImageListSize.Width_24_Height_24);
                    _add_Cc.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_Cc_32;
                    }, ImageListSize.Width_32_Height_32);
                    _add_Cc.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_Cc_48;
                    }, ImageListSize.Width_48_Height_48);
                    _add_Cc.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_Cc_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                // After the first read this returns the cached list without rebuilding it.
                return _add_Cc;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/MultiSelect/MultiSelect_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/MultiSelect/MultiSelect_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/MultiSelect/MultiSelect_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/MultiSelect/MultiSelect_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/MultiSelect/MultiSelect_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/MultiSelect/MultiSelect_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/MultiSelect/MultiSelect_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList MultiSelect
        {
            get
            {
                // The list is built on the first read and cached in _multiSelect for every later
                // caller.
                if(_multiSelect == null)
                {
                    _multiSelect = new MailClient.Common.UI.ImageList.ImageList();
                    // Each size is supplied as a delegate, so the MultiSelect resource is read
                    // only when the delegate is invoked.
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_128;
                    }, ImageListSize.Width_128_Height_128);
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_16;
                    }, ImageListSize.Width_16_Height_16);
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_20;
                    }, ImageListSize.Width_20_Height_20);
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_24;
                    }, ImageListSize.Width_24_Height_24);
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_32;
                    }, ImageListSize.Width_32_Height_32);
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_48;
                    }, ImageListSize.Width_48_Height_48);
                    _multiSelect.AddImage(() =>
                    {
                        return Resources_MultiResImages.MultiSelect_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                // Every caller after the first receives this same instance.
                return _multiSelect;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Watch_notreplied/Watch_notreplied_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList WatchNotreplied
        {
            get
            {
                // The Watch_notreplied list is built once on first read and shared afterwards.
                if(_watch_notreplied == null)
                {
                    _watch_notreplied = new MailClient.Common.UI.ImageList.ImageList();
                    // Each delegate defers reading its Watch_notreplied resource. The
                    // ImageListSize argument is what ties each picture to its size.
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_128;
                    }, ImageListSize.Width_128_Height_128);
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_16;
                    }, ImageListSize.Width_16_Height_16);
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_20;
                    }, ImageListSize.Width_20_Height_20);
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_24;
                    }, ImageListSize.Width_24_Height_24);
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_32;
                    }, ImageListSize.Width_32_Height_32);
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_48;
                    }, ImageListSize.Width_48_Height_48);
                    _watch_notreplied.AddImage(() =>
                    {
                        return Resources_MultiResImages.Watch_notreplied_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _watch_notreplied;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Upcoming_Event/Upcoming_Event_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList UpcomingEvent
        {
            get
            {
                // The Upcoming_Event list is built on first read and then reused.
                if(_upcoming_Event == null)
                {
                    _upcoming_Event = new MailClient.Common.UI.ImageList.ImageList();
                    // Each resource read is deferred inside a delegate. Each suffix matches the
                    // ImageListSize passed with it.
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_128;
                    }, ImageListSize.Width_128_Height_128);
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_16;
                    }, ImageListSize.Width_16_Height_16);
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_20;
                    }, ImageListSize.Width_20_Height_20);
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_24;
                    }, ImageListSize.Width_24_Height_24);
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_32;
                    }, ImageListSize.Width_32_Height_32);
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_48;
                    }, ImageListSize.Width_48_Height_48);
                    _upcoming_Event.AddImage(() =>
                    {
                        return Resources_MultiResImages.Upcoming_Event_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _upcoming_Event;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Add_To/Add_To_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Add_To/Add_To_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Add_To/Add_To_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Add_To/Add_To_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Add_To/Add_To_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Add_To/Add_To_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Add_To/Add_To_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AddTo
        {
            get
            {
                // The Add_To list is built once, on the first read of AddTo.
                if(_add_To == null)
                {
                    _add_To = new MailClient.Common.UI.ImageList.ImageList();
                    // Delegates defer loading each Add_To picture, and each size value matches its
                    // resource suffix.
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_128;
                    }, ImageListSize.Width_128_Height_128);
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_16;
                    }, ImageListSize.Width_16_Height_16);
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_20;
                    }, ImageListSize.Width_20_Height_20);
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_24;
                    }, ImageListSize.Width_24_Height_24);
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_32;
                    }, ImageListSize.Width_32_Height_32);
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_48;
                    }, ImageListSize.Width_48_Height_48);
                    _add_To.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_To_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _add_To;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Add_ReplyTo/Add_ReplyTo_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AddReplyTo
        {
            get
            {
                // The Add_ReplyTo list is created on first read and cached for later calls.
                if(_add_ReplyTo == null)
                {
                    _add_ReplyTo = new MailClient.Common.UI.ImageList.ImageList();
                    // Each Add_ReplyTo picture is read only when its delegate runs.
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_128;
                    }, ImageListSize.Width_128_Height_128);
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_16;
                    }, ImageListSize.Width_16_Height_16);
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_20;
                    }, ImageListSize.Width_20_Height_20);
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_24;
                    }, ImageListSize.Width_24_Height_24);
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_32;
                    }, ImageListSize.Width_32_Height_32);
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_48;
                    }, ImageListSize.Width_48_Height_48);
                    _add_ReplyTo.AddImage(() =>
                    {
                        return Resources_MultiResImages.Add_ReplyTo_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _add_ReplyTo;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Swipe/Swipe_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Swipe/Swipe_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Swipe/Swipe_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Swipe/Swipe_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Swipe/Swipe_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Swipe/Swipe_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Swipe/Swipe_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Swipe
        {
            get
            {
                // The Swipe list is built on the first read and reused afterwards.
                if(_swipe == null)
                {
                    _swipe = new MailClient.Common.UI.ImageList.ImageList();
                    // Delegates defer each Swipe resource read. Seven sizes are registered, from
                    // 16 to 128.
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_128;
                    }, ImageListSize.Width_128_Height_128);
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_16;
                    }, ImageListSize.Width_16_Height_16);
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_20;
                    }, ImageListSize.Width_20_Height_20);
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_24;
                    }, ImageListSize.Width_24_Height_24);
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_32;
                    }, ImageListSize.Width_32_Height_32);
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_48;
                    }, ImageListSize.Width_48_Height_48);
                    _swipe.AddImage(() =>
                    {
                        return Resources_MultiResImages.Swipe_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _swipe;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/flag-outline/flag-outline_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/flag-outline/flag-outline_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/flag-outline/flag-outline_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/flag-outline/flag-outline_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/flag-outline/flag-outline_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/flag-outline/flag-outline_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/flag-outline/flag-outline_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList FlagOutline
        {
            get
            {
                // The backing field for FlagOutline is _flag_outline, and the resources use the
                // lower-case flag_outline_ prefix. The public name differs from both.
                if(_flag_outline == null)
                {
                    _flag_outline = new MailClient.Common.UI.ImageList.ImageList();
                    // Each flag_outline resource is read only when its delegate is invoked.
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_128;
                    }, ImageListSize.Width_128_Height_128);
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_16;
                    }, ImageListSize.Width_16_Height_16);
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_20;
                    }, ImageListSize.Width_20_Height_20);
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_24;
                    }, ImageListSize.Width_24_Height_24);
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_32;
                    }, ImageListSize.Width_32_Height_32);
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_48;
                    }, ImageListSize.Width_48_Height_48);
                    _flag_outline.AddImage(() =>
                    {
                        return Resources_MultiResImages.flag_outline_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _flag_outline;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Avatar/Avatar_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Avatar/Avatar_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Avatar/Avatar_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Avatar/Avatar_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Avatar/Avatar_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Avatar/Avatar_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Avatar/Avatar_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Avatar
        {
            get
            {
                // The Avatar list is built on first read and shared by every caller after that.
                if(_avatar == null)
                {
                    _avatar = new MailClient.Common.UI.ImageList.ImageList();
                    // Delegates defer each Avatar resource read until ImageList invokes them.
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_128;
                    }, ImageListSize.Width_128_Height_128);
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_16;
                    }, ImageListSize.Width_16_Height_16);
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_20;
                    }, ImageListSize.Width_20_Height_20);
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_24;
                    }, ImageListSize.Width_24_Height_24);
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_32;
                    }, ImageListSize.Width_32_Height_32);
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_48;
                    }, ImageListSize.Width_48_Height_48);
                    _avatar.AddImage(() =>
                    {
                        return Resources_MultiResImages.Avatar_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _avatar;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Tick_green/Tick_green_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Tick_green/Tick_green_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Tick_green/Tick_green_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Tick_green/Tick_green_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Tick_green/Tick_green_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Tick_green/Tick_green_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Tick_green/Tick_green_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList TickGreen
        {
            get
            {
                // The Tick_green list is created once and cached in _tick_green.
                if(_tick_green == null)
                {
                    _tick_green = new MailClient.Common.UI.ImageList.ImageList();
                    // Each Tick_green picture is read lazily through its delegate, keyed by its
                    // ImageListSize.
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_128;
                    }, ImageListSize.Width_128_Height_128);
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_16;
                    }, ImageListSize.Width_16_Height_16);
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_20;
                    }, ImageListSize.Width_20_Height_20);
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_24;
                    }, ImageListSize.Width_24_Height_24);
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_32;
                    }, ImageListSize.Width_32_Height_32);
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_48;
                    }, ImageListSize.Width_48_Height_48);
                    _tick_green.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_green_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _tick_green;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Tick_gray/Tick_gray_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Tick_gray/Tick_gray_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Tick_gray/Tick_gray_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Tick_gray/Tick_gray_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Tick_gray/Tick_gray_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Tick_gray/Tick_gray_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Tick_gray/Tick_gray_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList TickGray
        {
            get
            {
                // The Tick_gray list is built on first read and reused, separately from
                // Tick_green.
                if(_tick_gray == null)
                {
                    _tick_gray = new MailClient.Common.UI.ImageList.ImageList();
                    // Each Tick_gray resource is read only when its delegate runs.
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_128;
                    }, ImageListSize.Width_128_Height_128);
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_16;
                    }, ImageListSize.Width_16_Height_16);
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_20;
                    }, ImageListSize.Width_20_Height_20);
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_24;
                    }, ImageListSize.Width_24_Height_24);
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_32;
                    }, ImageListSize.Width_32_Height_32);
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_48;
                    }, ImageListSize.Width_48_Height_48);
                    _tick_gray.AddImage(() =>
                    {
                        return Resources_MultiResImages.Tick_gray_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _tick_gray;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Uploading/Uploading_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Uploading/Uploading_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Uploading/Uploading_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Uploading/Uploading_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Uploading/Uploading_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Uploading/Uploading_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Uploading/Uploading_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Uploading
        {
            get
            {
                // The Uploading list is built once, on the first read.
                if(_uploading == null)
                {
                    _uploading = new MailClient.Common.UI.ImageList.ImageList();
                    // Delegates defer reading each Uploading resource, and each one is paired with
                    // its matching size.
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_128;
                    }, ImageListSize.Width_128_Height_128);
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_16;
                    }, ImageListSize.Width_16_Height_16);
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_20;
                    }, ImageListSize.Width_20_Height_20);
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_24;
                    }, ImageListSize.Width_24_Height_24);
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_32;
                    }, ImageListSize.Width_32_Height_32);
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_48;
                    }, ImageListSize.Width_48_Height_48);
                    _uploading.AddImage(() =>
                    {
                        return Resources_MultiResImages.Uploading_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _uploading;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Move_Mail/Move_Mail_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Move_Mail/Move_Mail_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Move_Mail/Move_Mail_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Move_Mail/Move_Mail_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Move_Mail/Move_Mail_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Move_Mail/Move_Mail_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Move_Mail/Move_Mail_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList MoveMail
        {
            get
            {
                // The Move_Mail list is created on first read and cached.
                if(_move_Mail == null)
                {
                    _move_Mail = new MailClient.Common.UI.ImageList.ImageList();
                    // Each Move_Mail picture is read only when its delegate is invoked.
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_128;
                    }, ImageListSize.Width_128_Height_128);
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_16;
                    }, ImageListSize.Width_16_Height_16);
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_20;
                    }, ImageListSize.Width_20_Height_20);
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_24;
                    }, ImageListSize.Width_24_Height_24);
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_32;
                    }, ImageListSize.Width_32_Height_32);
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_48;
                    }, ImageListSize.Width_48_Height_48);
                    _move_Mail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Move_Mail_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _move_Mail;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Shortcut/Shortcut_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Shortcut/Shortcut_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Shortcut/Shortcut_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Shortcut/Shortcut_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Shortcut/Shortcut_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Shortcut/Shortcut_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Shortcut/Shortcut_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Shortcut
        {
            get
            {
                // The Shortcut list is built on the first read and shared afterwards.
                if(_shortcut == null)
                {
                    _shortcut = new MailClient.Common.UI.ImageList.ImageList();
                    // Delegates defer each Shortcut resource read.
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_128;
                    }, ImageListSize.Width_128_Height_128);
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_16;
                    }, ImageListSize.Width_16_Height_16);
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_20;
                    }, ImageListSize.Width_20_Height_20);
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_24;
                    }, ImageListSize.Width_24_Height_24);
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_32;
                    }, ImageListSize.Width_32_Height_32);
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_48;
                    }, ImageListSize.Width_48_Height_48);
                    _shortcut.AddImage(() =>
                    {
                        return Resources_MultiResImages.Shortcut_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _shortcut;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/AddSubject/AddSubject_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/AddSubject/AddSubject_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/AddSubject/AddSubject_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/AddSubject/AddSubject_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/AddSubject/AddSubject_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/AddSubject/AddSubject_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/AddSubject/AddSubject_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AddSubject
        {
            get
            {
                // The AddSubject list is built once and then reused from _addSubject.
                if(_addSubject == null)
                {
                    _addSubject = new MailClient.Common.UI.ImageList.ImageList();
                    // Each AddSubject picture is read lazily through its delegate.
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_128;
                    }, ImageListSize.Width_128_Height_128);
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_16;
                    }, ImageListSize.Width_16_Height_16);
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_20;
                    }, ImageListSize.Width_20_Height_20);
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_24;
                    }, ImageListSize.Width_24_Height_24);
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_32;
                    }, ImageListSize.Width_32_Height_32);
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_48;
                    }, ImageListSize.Width_48_Height_48);
                    _addSubject.AddImage(() =>
                    {
                        return Resources_MultiResImages.AddSubject_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _addSubject;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 0,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_.png"/>
        /// </item>
        /// <item>
        /// Size 128,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_128.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/DoublearrowDown/Doublearrow-down_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList DoublearrowDown
        {
            get
            {
                // The null check builds the list on the first read only. Later reads return the
                // same cached instance, including its size-0 entry.
                if(_doublearrow_down == null)
                {
                    _doublearrow_down = new MailClient.Common.UI.ImageList.ImageList();
                    // Unlike every other set in this file, this first entry is registered under
                    // ImageListSize.Width_0_Height_0 rather than a pixel size. Its resource name
                    // also ends in an underscore with no size suffix.
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_;
                    }, ImageListSize.Width_0_Height_0);
                    // This set has no Width_16_Height_16 entry. The sizes registered here are 0,
                    // 128, 20, 24, 32, 48 and 64, so code that asks DoublearrowDown for 16 cannot
                    // rely on an exact match the way it can with the other sets.
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_128;
                    }, ImageListSize.Width_128_Height_128);
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_20;
                    }, ImageListSize.Width_20_Height_20);
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_24;
                    }, ImageListSize.Width_24_Height_24);
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_32;
                    }, ImageListSize.Width_32_Height_32);
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_48;
                    }, ImageListSize.Width_48_Height_48);
                    _doublearrow_down.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_down_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _doublearrow_down;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/DoublearrowUp/Doublearrow-up_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList DoublearrowUp
        {
            get
            {
                // The Doublearrow_up list is built on first read and cached. Unlike
                // DoublearrowDown, it has a 16 entry and no size-0 entry.
                if(_doublearrow_up == null)
                {
                    _doublearrow_up = new MailClient.Common.UI.ImageList.ImageList();
                    // Each Doublearrow_up resource is read only when its delegate runs.
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_128;
                    }, ImageListSize.Width_128_Height_128);
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_16;
                    }, ImageListSize.Width_16_Height_16);
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_20;
                    }, ImageListSize.Width_20_Height_20);
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_24;
                    }, ImageListSize.Width_24_Height_24);
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_32;
                    }, ImageListSize.Width_32_Height_32);
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_48;
                    }, ImageListSize.Width_48_Height_48);
                    _doublearrow_up.AddImage(() =>
                    {
                        return Resources_MultiResImages.Doublearrow_up_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _doublearrow_up;
            }
        }
        
        /// <summary>
        /// Gets the image list that contains the following images, based on the requested size:
        /// <list type="number">
        /// <item>
        /// Size 128,
        /// image: <img src="/images/Rules/Rules_128.png"/>
        /// </item>
        /// <item>
        /// Size 16,
        /// image: <img src="/images/Rules/Rules_16.png"/>
        /// </item>
        /// <item>
        /// Size 20,
        /// image: <img src="/images/Rules/Rules_20.png"/>
        /// </item>
        /// <item>
        /// Size 24,
        /// image: <img src="/images/Rules/Rules_24.png"/>
        /// </item>
        /// <item>
        /// Size 32,
        /// image: <img src="/images/Rules/Rules_32.png"/>
        /// </item>
        /// <item>
        /// Size 48,
        /// image: <img src="/images/Rules/Rules_48.png"/>
        /// </item>
        /// <item>
        /// Size 64,
        /// image: <img src="/images/Rules/Rules_64.png"/>
        /// </item>
        /// </list>
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Rules
        {
            get
            {
                // The Rules list is built once, on the first read of Rules.
                if(_rules == null)
                {
                    _rules = new MailClient.Common.UI.ImageList.ImageList();
                    // Delegates defer reading each Rules resource, and each suffix matches the
                    // ImageListSize passed with it.
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_128;
                    }, ImageListSize.Width_128_Height_128);
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_16;
                    }, ImageListSize.Width_16_Height_16);
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_20;
                    }, ImageListSize.Width_20_Height_20);
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_24;
                    }, ImageListSize.Width_24_Height_24);
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_32;
                    }, ImageListSize.Width_32_Height_32);
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_48;
                    }, ImageListSize.Width_48_Height_48);
                    _rules.AddImage(() =>
                    {
                        return Resources_MultiResImages.Rules_64;
                    }, ImageListSize.Width_64_Height_64);
                }
                return _rules;
            }
        }
    }
}
