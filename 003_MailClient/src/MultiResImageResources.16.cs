using MailClient.Common.UI.ImageList;
namespace MailClient
{
    /// <summary>
    /// Lazily built, cached icon sets, one static property per icon. Each getter creates its
    /// ImageList on first access, stores it in the backing field below it, and returns that same
    /// instance on every later call. Each entry is registered as a delegate plus an ImageListSize
    /// tag. The resource property is read only when that delegate is invoked, never while the list
    /// is being filled here.
    /// </summary>
    public static partial class MultiResImageResources
    {
        public static ImageList AIReply
        {
            get
            {
                // Casting to object makes this a plain reference comparison, so any == operator
                // defined on ImageList cannot affect whether the list is rebuilt. Every getter
                // below uses the same test for the same reason.
                if ((object)_aI_Reply == null)
                {
                    // The field is assigned before any image is added. Once this line runs, a
                    // later read sees a non-null list and skips initialisation, even if the adds
                    // that follow have not finished.
                    _aI_Reply = new ImageList();
                    // The 128 pixel variant is registered first, then the rest in ascending size.
                    // Each entry carries its own size tag, so the pairing of resource and tag, not
                    // the position, states which pixel size an image is.
                    _aI_Reply.AddImage(() =>
                    {
                        // This delegate returns the resource rather than a bitmap captured now, so
                        // constructing the set does not touch the resource for this size.
                        return Resources_MultiResImages.AI_Reply_128;
                    }, ImageListSize.Image128);
                    _aI_Reply.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_Reply_16;
                    }, ImageListSize.Image16);
                    _aI_Reply.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_Reply_20;
                    }, ImageListSize.Image20);
                    _aI_Reply.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_Reply_24;
                    }, ImageListSize.Image24);
                    _aI_Reply.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_Reply_32;
                    }, ImageListSize.Image32);
                    _aI_Reply.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_Reply_48;
                    }, ImageListSize.Image48);
                    _aI_Reply.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_Reply_64;
                    }, ImageListSize.Image64);
                }
                // Callers share this one instance. Anything they change on it is seen by every
                // other user of AIReply for the rest of the process.
                return _aI_Reply;
            }
        }

        /// <summary>
        /// Backing field for AIReply. Null means not built yet. Nothing in this class resets it, so
        /// the set is built at most once per successful initialisation.
        /// </summary>
#if false
        private static ImageList _aI_Reply;
#endif
        /// <summary>
        /// Same seven sizes as AIReply: 128, then 16, 20, 24, 32, 48 and 64.
        /// </summary>
        public static ImageList Suitconference
        {
            get
            {
                if ((object)_suitconference == null)
                {
                    _suitconference = new ImageList();
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_128;
                    }, ImageListSize.Image128);
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_16;
                    }, ImageListSize.Image16);
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_20;
                    }, ImageListSize.Image20);
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_24;
                    }, ImageListSize.Image24);
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_32;
                    }, ImageListSize.Image32);
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_48;
                    }, ImageListSize.Image48);
                    _suitconference.AddImage(() =>
                    {
                        return Resources_MultiResImages.Suitconference_64;
                    }, ImageListSize.Image64);
                }
                return _suitconference;
            }
        }

#if false
        private static ImageList _suitconference;
#endif
        /// <summary>
        /// Same seven-size layout as AIReply, built from the Flag_black resources.
        /// </summary>
        public static ImageList FlagBlack
        {
            get
            {
                if ((object)_flag_black == null)
                {
                    _flag_black = new ImageList();
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_128;
                    }, ImageListSize.Image128);
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_16;
                    }, ImageListSize.Image16);
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_20;
                    }, ImageListSize.Image20);
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_24;
                    }, ImageListSize.Image24);
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_32;
                    }, ImageListSize.Image32);
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_48;
                    }, ImageListSize.Image48);
                    _flag_black.AddImage(() =>
                    {
                        return Resources_MultiResImages.Flag_black_64;
                    }, ImageListSize.Image64);
                }
                return _flag_black;
            }
        }

#if false
        private static ImageList _flag_black;
#endif
        /// <summary>
        /// Unlike the other sets, these three entries are all tagged ImageListSize.None instead of
        /// a pixel size. The sizes appear only in the resource names: 15, 30 and 60. The tag
        /// therefore cannot tell them apart, and the only thing separating them in the list is the
        /// order they are added.
        /// </summary>
        public static ImageList AccuWeatherBlack
        {
            get
            {
                if ((object)_accuWeather_Black == null)
                {
                    _accuWeather_Black = new ImageList();
                    // Added smallest first: 15, then 30, then 60. Keep this order if anything
                    // picks these images by position.
                    _accuWeather_Black.AddImage(() =>
                    {
                        return Resources_MultiResImages.AccuWeather_Black_15;
                    }, ImageListSize.None);
                    _accuWeather_Black.AddImage(() =>
                    {
                        return Resources_MultiResImages.AccuWeather_Black_30;
                    }, ImageListSize.None);
                    _accuWeather_Black.AddImage(() =>
                    {
                        return Resources_MultiResImages.AccuWeather_Black_60;
                    }, ImageListSize.None);
                }
                return _accuWeather_Black;
            }
        }

#if false
        private static ImageList _accuWeather_Black;
#endif
        /// <summary>
        /// Mirrors AccuWeatherBlack: the same 15, 30 and 60 resources, in the same order, with the
        /// same None tag. If either set changes, change the other to keep the two variants
        /// interchangeable.
        /// </summary>
        public static ImageList AccuWeatherWhite
        {
            get
            {
                if ((object)_accuWeather_White == null)
                {
                    _accuWeather_White = new ImageList();
                    _accuWeather_White.AddImage(() =>
                    {
                        return Resources_MultiResImages.AccuWeather_White_15;
                    }, ImageListSize.None);
                    _accuWeather_White.AddImage(() =>
                    {
                        return Resources_MultiResImages.AccuWeather_White_30;
                    }, ImageListSize.None);
                    _accuWeather_White.AddImage(() =>
                    {
                        return Resources_MultiResImages.AccuWeather_White_60;
                    }, ImageListSize.None);
                }
                return _accuWeather_White;
            }
        }

#if false
        private static ImageList _accuWeather_White;
#endif
        /// <summary>
        /// This set has only four sizes: 128, 32, 48 and 64. There are no 16, 20 or 24 entries, so
        /// a request for one of those sizes has no exact image in this list.
        /// </summary>
        public static ImageList AIDisable
        {
            get
            {
                if ((object)_aI_disable == null)
                {
                    _aI_disable = new ImageList();
                    _aI_disable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_disable_128;
                    }, ImageListSize.Image128);
                    _aI_disable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_disable_32;
                    }, ImageListSize.Image32);
                    _aI_disable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_disable_48;
                    }, ImageListSize.Image48);
                    _aI_disable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_disable_64;
                    }, ImageListSize.Image64);
                }
                return _aI_disable;
            }
        }

#if false
        private static ImageList _aI_disable;
#endif
        /// <summary>
        /// Same four sizes as AIDisable (128, 32, 48, 64). Keeping the enabled and disabled icons
        /// at matching sizes lets one be swapped for the other without a size mismatch.
        /// </summary>
        public static ImageList AIEnable
        {
            get
            {
                if ((object)_aI_enable == null)
                {
                    _aI_enable = new ImageList();
                    _aI_enable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_enable_128;
                    }, ImageListSize.Image128);
                    _aI_enable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_enable_32;
                    }, ImageListSize.Image32);
                    _aI_enable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_enable_48;
                    }, ImageListSize.Image48);
                    _aI_enable.AddImage(() =>
                    {
                        return Resources_MultiResImages.AI_enable_64;
                    }, ImageListSize.Image64);
                }
                return _aI_enable;
            }
        }

#if false
        private static ImageList _aI_enable;
#endif
        /// <summary>
        /// Four sizes only: 128, 32, 48 and 64. This set pairs with BadgesOn, which has the same
        /// sizes.
        /// </summary>
        public static ImageList BadgesOff
        {
            get
            {
                if ((object)_badgesOff == null)
                {
                    _badgesOff = new ImageList();
                    _badgesOff.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOff_128;
                    }, ImageListSize.Image128);
                    _badgesOff.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOff_32;
                    }, ImageListSize.Image32);
                    _badgesOff.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOff_48;
                    }, ImageListSize.Image48);
                    _badgesOff.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOff_64;
                    }, ImageListSize.Image64);
                }
                return _badgesOff;
            }
        }

#if false
        private static ImageList _badgesOff;
#endif
        /// <summary>
        /// Same four sizes as BadgesOff, in the same order.
        /// </summary>
        public static ImageList BadgesOn
        {
            get
            {
                if ((object)_badgesOn == null)
                {
                    _badgesOn = new ImageList();
                    _badgesOn.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOn_128;
                    }, ImageListSize.Image128);
                    _badgesOn.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOn_32;
                    }, ImageListSize.Image32);
                    _badgesOn.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOn_48;
                    }, ImageListSize.Image48);
                    _badgesOn.AddImage(() =>
                    {
                        return Resources_MultiResImages.BadgesOn_64;
                    }, ImageListSize.Image64);
                }
                return _badgesOn;
            }
        }

#if false
        private static ImageList _badgesOn;
#endif
        /// <summary>
        /// The three setup icons (auto, basic, custom) each carry the same four sizes, 128, 32, 48
        /// and 64, so they can be shown side by side at one size.
        /// </summary>
        public static ImageList SetupAuto
        {
            get
            {
                if ((object)_setup_auto == null)
                {
                    _setup_auto = new ImageList();
                    _setup_auto.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_auto_128;
                    }, ImageListSize.Image128);
                    _setup_auto.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_auto_32;
                    }, ImageListSize.Image32);
                    _setup_auto.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_auto_48;
                    }, ImageListSize.Image48);
                    _setup_auto.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_auto_64;
                    }, ImageListSize.Image64);
                }
                return _setup_auto;
            }
        }

#if false
        private static ImageList _setup_auto;
#endif
        /// <summary>
        /// Four sizes, matching SetupAuto and SetupCustom.
        /// </summary>
        public static ImageList SetupBasic
        {
            get
            {
                if ((object)_setup_basic == null)
                {
                    _setup_basic = new ImageList();
                    _setup_basic.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_basic_128;
                    }, ImageListSize.Image128);
                    _setup_basic.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_basic_32;
                    }, ImageListSize.Image32);
                    _setup_basic.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_basic_48;
                    }, ImageListSize.Image48);
                    _setup_basic.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_basic_64;
                    }, ImageListSize.Image64);
                }
                return _setup_basic;
            }
        }

#if false
        private static ImageList _setup_basic;
#endif
        /// <summary>
        /// Four sizes, matching SetupAuto and SetupBasic.
        /// </summary>
        public static ImageList SetupCustom
        {
            get
            {
                if ((object)_setup_custom == null)
                {
                    _setup_custom = new ImageList();
                    _setup_custom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_custom_128;
                    }, ImageListSize.Image128);
                    _setup_custom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_custom_32;
                    }, ImageListSize.Image32);
                    _setup_custom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_custom_48;
                    }, ImageListSize.Image48);
                    _setup_custom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Setup_custom_64;
                    }, ImageListSize.Image64);
                }
                return _setup_custom;
            }
        }

#if false
        private static ImageList _setup_custom;
#endif
        /// <summary>
        /// Four sizes, 128, 32, 48 and 64, the same as CategoriesPrimary.
        /// </summary>
        public static ImageList CategoriesGoogle
        {
            get
            {
                if ((object)_categories_Google == null)
                {
                    _categories_Google = new ImageList();
                    _categories_Google.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Google_128;
                    }, ImageListSize.Image128);
                    _categories_Google.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Google_32;
                    }, ImageListSize.Image32);
                    _categories_Google.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Google_48;
                    }, ImageListSize.Image48);
                    _categories_Google.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Google_64;
                    }, ImageListSize.Image64);
                }
                return _categories_Google;
            }
        }

#if false
        private static ImageList _categories_Google;
#endif
        /// <summary>
        /// Four sizes, matching CategoriesGoogle.
        /// </summary>
        public static ImageList CategoriesPrimary
        {
            get
            {
                if ((object)_categories_Primary == null)
                {
                    _categories_Primary = new ImageList();
                    _categories_Primary.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Primary_128;
                    }, ImageListSize.Image128);
                    _categories_Primary.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Primary_32;
                    }, ImageListSize.Image32);
                    _categories_Primary.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Primary_48;
                    }, ImageListSize.Image48);
                    _categories_Primary.AddImage(() =>
                    {
                        return Resources_MultiResImages.Categories_Primary_64;
                    }, ImageListSize.Image64);
                }
                return _categories_Primary;
            }
        }

#if false
        private static ImageList _categories_Primary;
#endif
        /// <summary>
        /// Four sizes, 128, 32, 48 and 64, the same as ConversationsEverywhere.
        /// </summary>
        public static ImageList ConversationsDisabled
        {
            get
            {
                if ((object)_conversations_Disabled == null)
                {
                    _conversations_Disabled = new ImageList();
                    _conversations_Disabled.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Disabled_128;
                    }, ImageListSize.Image128);
                    _conversations_Disabled.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Disabled_32;
                    }, ImageListSize.Image32);
                    _conversations_Disabled.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Disabled_48;
                    }, ImageListSize.Image48);
                    _conversations_Disabled.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Disabled_64;
                    }, ImageListSize.Image64);
                }
                return _conversations_Disabled;
            }
        }

#if false
        private static ImageList _conversations_Disabled;
#endif
        /// <summary>
        /// Four sizes, matching ConversationsDisabled.
        /// </summary>
        public static ImageList ConversationsEverywhere
        {
            get
            {
                if ((object)_conversations_Everywhere == null)
                {
                    _conversations_Everywhere = new ImageList();
                    _conversations_Everywhere.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Everywhere_128;
                    }, ImageListSize.Image128);
                    _conversations_Everywhere.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Everywhere_32;
                    }, ImageListSize.Image32);
                    _conversations_Everywhere.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Everywhere_48;
                    }, ImageListSize.Image48);
                    _conversations_Everywhere.AddImage(() =>
                    {
                        return Resources_MultiResImages.Conversations_Everywhere_64;
                    }, ImageListSize.Image64);
                }
                return _conversations_Everywhere;
            }
        }

#if false
        private static ImageList _conversations_Everywhere;
#endif
        /// <summary>
        /// The three layout icons (Bottom, DetailRight, NoDetail) share the same four sizes: 128,
        /// 32, 48 and 64.
        /// </summary>
        public static ImageList LayoutBottom
        {
            get
            {
                if ((object)_layout_Bottom == null)
                {
                    _layout_Bottom = new ImageList();
                    _layout_Bottom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_Bottom_128;
                    }, ImageListSize.Image128);
                    _layout_Bottom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_Bottom_32;
                    }, ImageListSize.Image32);
                    _layout_Bottom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_Bottom_48;
                    }, ImageListSize.Image48);
                    _layout_Bottom.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_Bottom_64;
                    }, ImageListSize.Image64);
                }
                return _layout_Bottom;
            }
        }

#if false
        private static ImageList _layout_Bottom;
#endif
        /// <summary>
        /// Four sizes, matching the other layout icons.
        /// </summary>
        public static ImageList LayoutDetailRight
        {
            get
            {
                if ((object)_layout_DetailRight == null)
                {
                    _layout_DetailRight = new ImageList();
                    _layout_DetailRight.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_DetailRight_128;
                    }, ImageListSize.Image128);
                    _layout_DetailRight.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_DetailRight_32;
                    }, ImageListSize.Image32);
                    _layout_DetailRight.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_DetailRight_48;
                    }, ImageListSize.Image48);
                    _layout_DetailRight.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_DetailRight_64;
                    }, ImageListSize.Image64);
                }
                return _layout_DetailRight;
            }
        }

#if false
        private static ImageList _layout_DetailRight;
#endif
        /// <summary>
        /// Four sizes, matching the other layout icons.
        /// </summary>
        public static ImageList LayoutNoDetail
        {
            get
            {
                if ((object)_layout_NoDetail == null)
                {
                    _layout_NoDetail = new ImageList();
                    _layout_NoDetail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_NoDetail_128;
                    }, ImageListSize.Image128);
                    _layout_NoDetail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_NoDetail_32;
                    }, ImageListSize.Image32);
                    _layout_NoDetail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_NoDetail_48;
                    }, ImageListSize.Image48);
                    _layout_NoDetail.AddImage(() =>
                    {
                        return Resources_MultiResImages.Layout_NoDetail_64;
                    }, ImageListSize.Image64);
                }
                return _layout_NoDetail;
            }
        }

#if false
        private static ImageList _layout_NoDetail;
#endif
        /// <summary>
        /// Full seven-size layout like AIReply, including the 16, 20 and 24 variants. The resource
        /// names here start with a lowercase letter, unlike most other sets.
        /// </summary>
        public static ImageList ClockSmall
        {
            get
            {
                if ((object)_clock_small == null)
                {
                    _clock_small = new ImageList();
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_128;
                    }, ImageListSize.Image128);
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_16;
                    }, ImageListSize.Image16);
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_20;
                    }, ImageListSize.Image20);
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_24;
                    }, ImageListSize.Image24);
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_32;
                    }, ImageListSize.Image32);
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_48;
                    }, ImageListSize.Image48);
                    _clock_small.AddImage(() =>
                    {
                        return Resources_MultiResImages.clock_small_64;
                    }, ImageListSize.Image64);
                }
                return _clock_small;
            }
        }

#if false
        private static ImageList _clock_small;
#endif
        /// <summary>
        /// Full seven sizes: 128, then 16, 20, 24, 32, 48 and 64.
        /// </summary>
        public static ImageList AuthorizationRequests
        {
            get
            {
                if ((object)_authorizationRequests == null)
                {
                    _authorizationRequests = new ImageList();
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_128;
                    }, ImageListSize.Image128);
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_16;
                    }, ImageListSize.Image16);
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_20;
                    }, ImageListSize.Image20);
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_24;
                    }, ImageListSize.Image24);
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_32;
                    }, ImageListSize.Image32);
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_48;
                    }, ImageListSize.Image48);
                    _authorizationRequests.AddImage(() =>
                    {
                        return Resources_MultiResImages.AuthorizationRequests_64;
                    }, ImageListSize.Image64);
                }
                return _authorizationRequests;
            }
        }

#if false
        private static ImageList _authorizationRequests;
#endif
        /// <summary>
        /// Full seven sizes in the same order as AIReply.
        /// </summary>
        public static ImageList NewContact
        {
            get
            {
                if ((object)_new_Contact == null)
                {
                    _new_Contact = new ImageList();
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_128;
                    }, ImageListSize.Image128);
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_16;
                    }, ImageListSize.Image16);
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_20;
                    }, ImageListSize.Image20);
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_24;
                    }, ImageListSize.Image24);
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_32;
                    }, ImageListSize.Image32);
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_48;
                    }, ImageListSize.Image48);
                    _new_Contact.AddImage(() =>
                    {
                        return Resources_MultiResImages.New_Contact_64;
                    }, ImageListSize.Image64);
                }
                return _new_Contact;
            }
        }

#if false
        private static ImageList _new_Contact;
#endif
        /// <summary>
        /// Seven sizes, but the order differs from every other set. The 32 pixel entry is added
        /// last, after 48 and 64. Each entry keeps its own size tag, so only code that reads this
        /// list by position sees a different sequence here.
        /// </summary>
        public static ImageList Local
        {
            get
            {
                if ((object)_local == null)
                {
                    _local = new ImageList();
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_128;
                    }, ImageListSize.Image128);
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_16;
                    }, ImageListSize.Image16);
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_20;
                    }, ImageListSize.Image20);
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_24;
                    }, ImageListSize.Image24);
                    // 48 and 64 follow 24 directly here, with no 32 between them.
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_48;
                    }, ImageListSize.Image48);
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_64;
                    }, ImageListSize.Image64);
                    // The 32 pixel variant is registered last in this set.
                    _local.AddImage(() =>
                    {
                        return Resources_MultiResImages.local_32;
                    }, ImageListSize.Image32);
                }
                // Shared instance, as with the other sets. The resource names use the lowercase
                // local_ prefix.
                return _local;
            }
        }

#if false
        private static ImageList _local;
#endif
    }
}
