/*
 * Exposes a set of bitmaps as static read-only properties, each of which passes a fixed string key
 * to GetResourceBmp and returns that call's result unchanged. In every getter the key literal is
 * the property name exactly, so a caller picks an image by group name and numeric suffix. Most
 * groups listed here come with the suffixes 16, 20, 24, 32, 48, 64 and 128. These getters keep no
 * field, cache or shared state, so each read is a fresh call to GetResourceBmp, and whether Bitmap
 * instances are reused is up to that method. The properties do not depend on one another, and the
 * order they are declared in has no effect on which image is returned.
 */
namespace MailClient
{
    internal partial class Resources_MultiResImages
    {
        /// <summary>
        /// The getter stores nothing between reads, so reading NextCloud_32 twice means two calls
        /// to GetResourceBmp. Only that method decides whether both reads give back the same Bitmap
        /// object.
        /// </summary>
        internal static System.Drawing.Bitmap NextCloud_32
        {
            get
            {
                // The key is a plain string literal, not nameof(NextCloud_32), so renaming the
                // property with a refactoring tool leaves the key as it was. If only the literal
                // is edited, GetResourceBmp receives a key that no longer matches the property
                // name.
                return GetResourceBmp("NextCloud_32");
            }
        }
        
        /// <summary>
        /// This property follows the pattern of NextCloud_32 with 48 in both the name and the key.
        /// The suffix is part of the key text rather than a parameter, so each suffix needs a
        /// property of its own.
        /// </summary>
        internal static System.Drawing.Bitmap NextCloud_48
        {
            get
            {
                return GetResourceBmp("NextCloud_48");
            }
        }
        
        /// <summary>
        /// This is the same one-line getter with the suffix 64. Nothing here relates NextCloud_64
        /// to its smaller siblings; each key is looked up on its own.
        /// </summary>
        internal static System.Drawing.Bitmap NextCloud_64
        {
            get
            {
                return GetResourceBmp("NextCloud_64");
            }
        }
        
        /// <summary>
        /// The OwnCloud_ properties start with the 128 suffix and then run 16, 20, 24, 32, 48, 64.
        /// That order is only textual, because each getter looks up its own key and depends on no
        /// other.
        /// </summary>
        internal static System.Drawing.Bitmap OwnCloud_128
        {
            get
            {
                return GetResourceBmp("OwnCloud_128");
            }
        }
        
        /// <summary>
        /// The return type is System.Drawing.Bitmap, which implements IDisposable. This getter
        /// neither disposes the object nor keeps a reference to it, so ownership after the call is
        /// settled by GetResourceBmp and by whoever reads the property.
        /// </summary>
        internal static System.Drawing.Bitmap OwnCloud_16
        {
            get
            {
                return GetResourceBmp("OwnCloud_16");
            }
        }
        
        internal static System.Drawing.Bitmap OwnCloud_20
        {
            get
            {
                return GetResourceBmp("OwnCloud_20");
            }
        }

        /// <summary>
        /// OwnCloud_24 and its neighbours differ only in the digits at the end of the key. A typo
        /// in those digits, such as 42 for 24, still compiles and shows up only when GetResourceBmp
        /// receives the wrong key.
        /// </summary>
        internal static System.Drawing.Bitmap OwnCloud_24
        {
            get
            {
                return GetResourceBmp("OwnCloud_24");
            }
        }

        internal static System.Drawing.Bitmap OwnCloud_32
        {
            get
            {
                return GetResourceBmp("OwnCloud_32");
            }
        }

        internal static System.Drawing.Bitmap OwnCloud_48
        {
            get
            {
                return GetResourceBmp("OwnCloud_48");
            }
        }

        internal static System.Drawing.Bitmap OwnCloud_64
        {
            get
            {
                return GetResourceBmp("OwnCloud_64");
            }
        }

        /// <summary>
        /// The Dropbox_ keys follow the OwnCloud_ layout: seven properties listed here with
        /// suffixes 128, 16, 20, 24, 32, 48 and 64, each a one-line getter around GetResourceBmp.
        /// </summary>
        internal static System.Drawing.Bitmap Dropbox_128
        {
            get
            {
                return GetResourceBmp("Dropbox_128");
            }
        }
        
        internal static System.Drawing.Bitmap Dropbox_16
        {
            get
            {
                return GetResourceBmp("Dropbox_16");
            }
        }

        /// <summary>
        /// A caller that wants the 20 variant picks this property by name. Nothing in these getters
        /// maps a requested number to the nearest listed suffix, so asking for 22 finds no
        /// property.
        /// </summary>
        internal static System.Drawing.Bitmap Dropbox_20
        {
            get
            {
                return GetResourceBmp("Dropbox_20");
            }
        }
        
        internal static System.Drawing.Bitmap Dropbox_24
        {
            get
            {
                return GetResourceBmp("Dropbox_24");
            }
        }
        
        internal static System.Drawing.Bitmap Dropbox_32
        {
            get
            {
                return GetResourceBmp("Dropbox_32");
            }
        }
        
        internal static System.Drawing.Bitmap Dropbox_48
        {
            get
            {
                return GetResourceBmp("Dropbox_48");
            }
        }

        internal static System.Drawing.Bitmap Dropbox_64
        {
            get
            {
                return GetResourceBmp("Dropbox_64");
            }
        }

        /// <summary>
        /// This key contains the text OnlineMeeting but not OnlineMeeting_128, because ProviderIcon
        /// comes between them. A search for OnlineMeeting_ with the underscore therefore skips this
        /// group, while a search for OnlineMeeting alone finds it.
        /// </summary>
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_128
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_128");
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_16
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_16");
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_20
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_20");
            }
        }
        
        /// <summary>
        /// At 33 characters for the 128 variant, ZoomOnlineMeetingProviderIcon_ keys are the
        /// longest here. The full literal is typed out in each getter, since no shared prefix
        /// constant is used to build it.
        /// </summary>
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_24
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_24");
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_32
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_32");
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_48
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_48");
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOnlineMeetingProviderIcon_64
        {
            get
            {
                return GetResourceBmp("ZoomOnlineMeetingProviderIcon_64");
            }
        }
        
        /// <summary>
        /// The key OnlineMeeting_128 is contained in ZaltaVexOnlineMeeting_128, and the same holds
        /// for every size. A plain text search or substring test for one of these keys therefore
        /// also matches the other family. Search for the full literal including its quotes.
        /// </summary>
        internal static System.Drawing.Bitmap OnlineMeeting_128
        {
            get
            {
                // The literal is the bare group name plus suffix, with no ZaltaVex prefix. Passing
                // the prefixed key here instead would give the same call that
                // ZaltaVexOnlineMeeting_128 makes.
                return GetResourceBmp("OnlineMeeting_128");
            }
        }
        
        /// <summary>
        /// Like every property here it has no setter, so the key bound to this property cannot
        /// change at run time. Giving OnlineMeeting_16 a different image means changing either the
        /// literal or what GetResourceBmp returns for it.
        /// </summary>
        internal static System.Drawing.Bitmap OnlineMeeting_16
        {
            get
            {
                return GetResourceBmp("OnlineMeeting_16");
            }
        }
        
        internal static System.Drawing.Bitmap OnlineMeeting_20
        {
            get
            {
                return GetResourceBmp("OnlineMeeting_20");
            }
        }
        
        internal static System.Drawing.Bitmap OnlineMeeting_24
        {
            get
            {
                return GetResourceBmp("OnlineMeeting_24");
            }
        }
        
        internal static System.Drawing.Bitmap OnlineMeeting_32
        {
            get
            {
                return GetResourceBmp("OnlineMeeting_32");
            }
        }
        
        internal static System.Drawing.Bitmap OnlineMeeting_48
        {
            get
            {
                return GetResourceBmp("OnlineMeeting_48");
            }
        }
        
        internal static System.Drawing.Bitmap OnlineMeeting_64
        {
            get
            {
                return GetResourceBmp("OnlineMeeting_64");
            }
        }
        
        /// <summary>
        /// The MSTeamsIcon_ keys keep the word Icon in every key, unlike Dropbox_ or Webex_. A name
        /// built as group, underscore and suffix has to use MSTeamsIcon as the group, not MSTeams.
        /// </summary>
        internal static System.Drawing.Bitmap MSTeamsIcon_128
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_128");
            }
        }
        
        internal static System.Drawing.Bitmap MSTeamsIcon_16
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_16");
            }
        }
        
        internal static System.Drawing.Bitmap MSTeamsIcon_20
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_20");
            }
        }
        
        internal static System.Drawing.Bitmap MSTeamsIcon_24
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_24");
            }
        }
        
        internal static System.Drawing.Bitmap MSTeamsIcon_32
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_32");
            }
        }
        
        internal static System.Drawing.Bitmap MSTeamsIcon_48
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_48");
            }
        }
        
        internal static System.Drawing.Bitmap MSTeamsIcon_64
        {
            get
            {
                return GetResourceBmp("MSTeamsIcon_64");
            }
        }

        /// <summary>
        /// SpellcheckLanguage_ declares its 20 variant last, after 64, rather than between 16 and
        /// 24 as most other groups do. The order has no effect on lookups, but anyone scanning the
        /// sequence for a gap needs to read to the end of the group.
        /// </summary>
        internal static System.Drawing.Bitmap SpellcheckLanguage_128
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_128");
            }
        }

        internal static System.Drawing.Bitmap SpellcheckLanguage_16
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_16");
            }
        }

        internal static System.Drawing.Bitmap SpellcheckLanguage_24
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_24");
            }
        }

        internal static System.Drawing.Bitmap SpellcheckLanguage_32
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_32");
            }
        }

        internal static System.Drawing.Bitmap SpellcheckLanguage_48
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_48");
            }
        }

        internal static System.Drawing.Bitmap SpellcheckLanguage_64
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_64");
            }
        }

        /// <summary>
        /// This property is declared out of numeric order but is otherwise identical to its
        /// siblings. Moving it next to SpellcheckLanguage_16 changes nothing at run time.
        /// </summary>
        internal static System.Drawing.Bitmap SpellcheckLanguage_20
        {
            get
            {
                return GetResourceBmp("SpellcheckLanguage_20");
            }
        }

        /// <summary>
        /// GoogleMeet_ goes back to the 128-first layout. Each of its seven getters passes a
        /// literal that matches the property name character for character.
        /// </summary>
        internal static System.Drawing.Bitmap GoogleMeet_128
        {
            get
            {
                return GetResourceBmp("GoogleMeet_128");
            }
        }

        internal static System.Drawing.Bitmap GoogleMeet_16
        {
            get
            {
                return GetResourceBmp("GoogleMeet_16");
            }
        }

        internal static System.Drawing.Bitmap GoogleMeet_20
        {
            get
            {
                return GetResourceBmp("GoogleMeet_20");
            }
        }

        internal static System.Drawing.Bitmap GoogleMeet_24
        {
            get
            {
                return GetResourceBmp("GoogleMeet_24");
            }
        }

        internal static System.Drawing.Bitmap GoogleMeet_32
        {
            get
            {
                return GetResourceBmp("GoogleMeet_32");
            }
        }

        internal static System.Drawing.Bitmap GoogleMeet_48
        {
            get
            {
                return GetResourceBmp("GoogleMeet_48");
            }
        }

        internal static System.Drawing.Bitmap GoogleMeet_64
        {
            get
            {
                return GetResourceBmp("GoogleMeet_64");
            }
        }

        /// <summary>
        /// ZaltaVexFileSync_ and ZaltaVexOnlineMeeting_ share the ZaltaVex prefix. A search for
        /// ZaltaVex_ finds nothing, and a search for ZaltaVex alone finds both groups of seven.
        /// </summary>
        internal static System.Drawing.Bitmap ZaltaVexFileSync_128
        {
            get
            {
                return GetResourceBmp("ZaltaVexFileSync_128");
            }
        }

        internal static System.Drawing.Bitmap ZaltaVexFileSync_16
        {
            get
            {
                return GetResourceBmp("ZaltaVexFileSync_16");
            }
        }

        internal static System.Drawing.Bitmap ZaltaVexFileSync_20
        {
            get
            {
                return GetResourceBmp("ZaltaVexFileSync_20");
            }
        }

        internal static System.Drawing.Bitmap ZaltaVexFileSync_24
        {
            get
            {
                return GetResourceBmp("ZaltaVexFileSync_24");
            }
        }

        internal static System.Drawing.Bitmap ZaltaVexFileSync_32
        {
            get
            {
                // Like its siblings, this getter returns whatever GetResourceBmp gives for
                // ZaltaVexFileSync_32, with no conversion, resizing or check in between.
                return GetResourceBmp("ZaltaVexFileSync_32");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexFileSync_48
        {
            get
            {
                return GetResourceBmp("ZaltaVexFileSync_48");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexFileSync_64
        {
            get
            {
                return GetResourceBmp("ZaltaVexFileSync_64");
            }
        }
        /// <summary>
        /// This group and the OnlineMeeting_ group pass different literals, so the same suffix
        /// gives two separate GetResourceBmp calls, for example ZaltaVexOnlineMeeting_32 and
        /// OnlineMeeting_32. Nothing here makes one group fall back to the other.
        /// </summary>
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_128
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_128");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_16
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_16");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_20
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_20");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_24
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_24");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_32
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_32");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_48
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_48");
            }
        }
        internal static System.Drawing.Bitmap ZaltaVexOnlineMeeting_64
        {
            get
            {
                return GetResourceBmp("ZaltaVexOnlineMeeting_64");
            }
        }

        /// <summary>
        /// This is the only group whose keys start with a lower-case letter. Like the Task_ groups,
        /// it has an underscore inside the group name, so splitting qrcode_transparent_128 at its
        /// first underscore gives qrcode; splitting at the last underscore gives qrcode_transparent
        /// and 128.
        /// </summary>
        internal static System.Drawing.Bitmap qrcode_transparent_128
        {
            get
            {
                return GetResourceBmp("qrcode_transparent_128");
            }
        }
        internal static System.Drawing.Bitmap qrcode_transparent_16
        {
            get
            {
                return GetResourceBmp("qrcode_transparent_16");
            }
        }
        internal static System.Drawing.Bitmap qrcode_transparent_20
        {
            get
            {
                return GetResourceBmp("qrcode_transparent_20");
            }
        }
        internal static System.Drawing.Bitmap qrcode_transparent_24
        {
            get
            {
                return GetResourceBmp("qrcode_transparent_24");
            }
        }
        internal static System.Drawing.Bitmap qrcode_transparent_32
        {
            get
            {
                return GetResourceBmp("qrcode_transparent_32");
            }
        }
        internal static System.Drawing.Bitmap qrcode_transparent_48
        {
            get
            {
                return GetResourceBmp("qrcode_transparent_48");
            }
        }
        internal static System.Drawing.Bitmap qrcode_transparent_64
        {
            get
            {
                // The literal is passed exactly as written, lower-case start included, and nothing
                // in the getter changes its case before the call.
                return GetResourceBmp("qrcode_transparent_64");
            }
        }
        /// <summary>
        /// The seven Webex_ getters differ only in their suffix. To add a new variant by copying
        /// one of them, both the property name and the literal have to be edited, because the
        /// compiler checks neither against the other.
        /// </summary>
        internal static System.Drawing.Bitmap Webex_128
        {
            get
            {
                return GetResourceBmp("Webex_128");
            }
        }
        internal static System.Drawing.Bitmap Webex_16
        {
            get
            {
                return GetResourceBmp("Webex_16");
            }
        }
        internal static System.Drawing.Bitmap Webex_20
        {
            get
            {
                return GetResourceBmp("Webex_20");
            }
        }
        internal static System.Drawing.Bitmap Webex_24
        {
            get
            {
                return GetResourceBmp("Webex_24");
            }
        }
        internal static System.Drawing.Bitmap Webex_32
        {
            get
            {
                return GetResourceBmp("Webex_32");
            }
        }
        internal static System.Drawing.Bitmap Webex_48
        {
            get
            {
                return GetResourceBmp("Webex_48");
            }
        }
        internal static System.Drawing.Bitmap Webex_64
        {
            get
            {
                return GetResourceBmp("Webex_64");
            }
        }
        /// <summary>
        /// GoToMeeting_ keys contain Meeting but not OnlineMeeting, so the substring caveat on the
        /// OnlineMeeting_ group does not reach them. A search for Meeting_ finds this group
        /// together with the OnlineMeeting_ and ZaltaVexOnlineMeeting_ groups.
        /// </summary>
        internal static System.Drawing.Bitmap GoToMeeting_128
        {
            get
            {
                return GetResourceBmp("GoToMeeting_128");
            }
        }
        internal static System.Drawing.Bitmap GoToMeeting_16
        {
            get
            {
                return GetResourceBmp("GoToMeeting_16");
            }
        }
        internal static System.Drawing.Bitmap GoToMeeting_20
        {
            get
            {
                return GetResourceBmp("GoToMeeting_20");
            }
        }
        internal static System.Drawing.Bitmap GoToMeeting_24
        {
            get
            {
                return GetResourceBmp("GoToMeeting_24");
            }
        }
        internal static System.Drawing.Bitmap GoToMeeting_32
        {
            get
            {
                return GetResourceBmp("GoToMeeting_32");
            }
        }
        internal static System.Drawing.Bitmap GoToMeeting_48
        {
            get
            {
                return GetResourceBmp("GoToMeeting_48");
            }
        }
        internal static System.Drawing.Bitmap GoToMeeting_64
        {
            get
            {
                return GetResourceBmp("GoToMeeting_64");
            }
        }
        /// <summary>
        /// BrightState_ and NightState_ share the ending State_, and each lists seven suffixes, so
        /// a search for State_ returns fourteen getters.
        /// </summary>
        internal static System.Drawing.Bitmap BrightState_128
        {
            get
            {
                return GetResourceBmp("BrightState_128");
            }
        }
        internal static System.Drawing.Bitmap BrightState_16
        {
            get
            {
                return GetResourceBmp("BrightState_16");
            }
        }
        internal static System.Drawing.Bitmap BrightState_20
        {
            get
            {
                return GetResourceBmp("BrightState_20");
            }
        }
        internal static System.Drawing.Bitmap BrightState_24
        {
            get
            {
                return GetResourceBmp("BrightState_24");
            }
        }
        internal static System.Drawing.Bitmap BrightState_32
        {
            get
            {
                return GetResourceBmp("BrightState_32");
            }
        }
        internal static System.Drawing.Bitmap BrightState_48
        {
            get
            {
                return GetResourceBmp("BrightState_48");
            }
        }
        internal static System.Drawing.Bitmap BrightState_64
        {
            get
            {
                return GetResourceBmp("BrightState_64");
            }
        }
        /// <summary>
        /// NightState_ matches BrightState_ suffix for suffix, in the same order with 128 first.
        /// Each key differs from its counterpart only in the leading word.
        /// </summary>
        internal static System.Drawing.Bitmap NightState_128
        {
            get
            {
                return GetResourceBmp("NightState_128");
            }
        }
        internal static System.Drawing.Bitmap NightState_16
        {
            get
            {
                return GetResourceBmp("NightState_16");
            }
        }
        internal static System.Drawing.Bitmap NightState_20
        {
            get
            {
                return GetResourceBmp("NightState_20");
            }
        }
        internal static System.Drawing.Bitmap NightState_24
        {
            get
            {
                return GetResourceBmp("NightState_24");
            }
        }
        internal static System.Drawing.Bitmap NightState_32
        {
            get
            {
                return GetResourceBmp("NightState_32");
            }
        }
        internal static System.Drawing.Bitmap NightState_48
        {
            get
            {
                return GetResourceBmp("NightState_48");
            }
        }
        internal static System.Drawing.Bitmap NightState_64
        {
            get
            {
                return GetResourceBmp("NightState_64");
            }
        }
        /// <summary>
        /// KeysOpenPGPOrg_ starts at 16 and puts 128 after 32, so the block reads 16, 20, 24, 32,
        /// 128, 48, 64. TrackingPixel_, Server_ and Meetn_ use the same order, and it has no effect
        /// on any lookup.
        /// </summary>
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_16
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_16");
            }
        }
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_20
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_20");
            }
        }
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_24
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_24");
            }
        }
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_32
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_32");
            }
        }
        /// <summary>
        /// This property sits between the 32 and 48 variants. Someone checking this group for all
        /// seven suffixes should keep reading past KeysOpenPGPOrg_32.
        /// </summary>
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_128
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_128");
            }
        }
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_48
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_48");
            }
        }
        internal static System.Drawing.Bitmap KeysOpenPGPOrg_64
        {
            get
            {
                return GetResourceBmp("KeysOpenPGPOrg_64");
            }
        }
        /// <summary>
        /// Three Task_ groups follow, inprogress, overdue and upcoming, each with seven suffixes.
        /// The part after Task_ is lower-case, so Task_inprogress_32 and Task_InProgress_32 would
        /// be two distinct literals.
        /// </summary>
        internal static System.Drawing.Bitmap Task_inprogress_128
        {
            get
            {
                return GetResourceBmp("Task_inprogress_128");
            }
        }
        internal static System.Drawing.Bitmap Task_inprogress_16
        {
            get
            {
                return GetResourceBmp("Task_inprogress_16");
            }
        }
        internal static System.Drawing.Bitmap Task_inprogress_20
        {
            get
            {
                return GetResourceBmp("Task_inprogress_20");
            }
        }
        internal static System.Drawing.Bitmap Task_inprogress_24
        {
            get
            {
                return GetResourceBmp("Task_inprogress_24");
            }
        }
        internal static System.Drawing.Bitmap Task_inprogress_32
        {
            get
            {
                return GetResourceBmp("Task_inprogress_32");
            }
        }
        internal static System.Drawing.Bitmap Task_inprogress_48
        {
            get
            {
                return GetResourceBmp("Task_inprogress_48");
            }
        }
        internal static System.Drawing.Bitmap Task_inprogress_64
        {
            get
            {
                return GetResourceBmp("Task_inprogress_64");
            }
        }
        /// <summary>
        /// Splitting a Task_ key at its first underscore gives Task, and splitting at its last
        /// gives the suffix. For Task_overdue_48, the middle part, overdue, can only be recovered
        /// by taking the text between those two underscores.
        /// </summary>
        internal static System.Drawing.Bitmap Task_overdue_128
        {
            get
            {
                return GetResourceBmp("Task_overdue_128");
            }
        }
        internal static System.Drawing.Bitmap Task_overdue_16
        {
            get
            {
                return GetResourceBmp("Task_overdue_16");
            }
        }
        internal static System.Drawing.Bitmap Task_overdue_20
        {
            get
            {
                return GetResourceBmp("Task_overdue_20");
            }
        }
        internal static System.Drawing.Bitmap Task_overdue_24
        {
            get
            {
                return GetResourceBmp("Task_overdue_24");
            }
        }
        internal static System.Drawing.Bitmap Task_overdue_32
        {
            get
            {
                return GetResourceBmp("Task_overdue_32");
            }
        }
        internal static System.Drawing.Bitmap Task_overdue_48
        {
            get
            {
                return GetResourceBmp("Task_overdue_48");
            }
        }
        internal static System.Drawing.Bitmap Task_overdue_64
        {
            get
            {
                return GetResourceBmp("Task_overdue_64");
            }
        }
        /// <summary>
        /// A search for Task_ finds the twenty-one getters of the three task groups and no other
        /// key here.
        /// </summary>
        internal static System.Drawing.Bitmap Task_upcoming_128
        {
            get
            {
                return GetResourceBmp("Task_upcoming_128");
            }
        }
        internal static System.Drawing.Bitmap Task_upcoming_16
        {
            get
            {
                return GetResourceBmp("Task_upcoming_16");
            }
        }
        internal static System.Drawing.Bitmap Task_upcoming_20
        {
            get
            {
                return GetResourceBmp("Task_upcoming_20");
            }
        }
        internal static System.Drawing.Bitmap Task_upcoming_24
        {
            get
            {
                return GetResourceBmp("Task_upcoming_24");
            }
        }
        internal static System.Drawing.Bitmap Task_upcoming_32
        {
            get
            {
                return GetResourceBmp("Task_upcoming_32");
            }
        }
        internal static System.Drawing.Bitmap Task_upcoming_48
        {
            get
            {
                return GetResourceBmp("Task_upcoming_48");
            }
        }
        internal static System.Drawing.Bitmap Task_upcoming_64
        {
            get
            {
                return GetResourceBmp("Task_upcoming_64");
            }
        }
        /// <summary>
        /// TrackingPixel_ uses the 16-first order it shares with KeysOpenPGPOrg_. Each getter still
        /// calls GetResourceBmp anew, so reading TrackingPixel_16 inside a loop makes one call per
        /// iteration.
        /// </summary>
        internal static System.Drawing.Bitmap TrackingPixel_16
        {
            get
            {
                return GetResourceBmp("TrackingPixel_16");
            }
        }
        internal static System.Drawing.Bitmap TrackingPixel_20
        {
            get
            {
                return GetResourceBmp("TrackingPixel_20");
            }
        }
        internal static System.Drawing.Bitmap TrackingPixel_24
        {
            get
            {
                return GetResourceBmp("TrackingPixel_24");
            }
        }
        internal static System.Drawing.Bitmap TrackingPixel_32
        {
            get
            {
                return GetResourceBmp("TrackingPixel_32");
            }
        }
        internal static System.Drawing.Bitmap TrackingPixel_128
        {
            get
            {
                return GetResourceBmp("TrackingPixel_128");
            }
        }
        internal static System.Drawing.Bitmap TrackingPixel_48
        {
            get
            {
                return GetResourceBmp("TrackingPixel_48");
            }
        }
        internal static System.Drawing.Bitmap TrackingPixel_64
        {
            get
            {
                return GetResourceBmp("TrackingPixel_64");
            }
        }
        /// <summary>
        /// Server_ keeps the 16, 20, 24, 32, 128, 48, 64 order. As with every getter here, the key
        /// names an entry for GetResourceBmp, and nothing in the property checks that the entry
        /// exists.
        /// </summary>
        internal static System.Drawing.Bitmap Server_16
        {
            get
            {
                return GetResourceBmp("Server_16");
            }
        }
        internal static System.Drawing.Bitmap Server_20
        {
            get
            {
                return GetResourceBmp("Server_20");
            }
        }
        internal static System.Drawing.Bitmap Server_24
        {
            get
            {
                return GetResourceBmp("Server_24");
            }
        }
        internal static System.Drawing.Bitmap Server_32
        {
            get
            {
                return GetResourceBmp("Server_32");
            }
        }
        internal static System.Drawing.Bitmap Server_128
        {
            get
            {
                return GetResourceBmp("Server_128");
            }
        }
        internal static System.Drawing.Bitmap Server_48
        {
            get
            {
                return GetResourceBmp("Server_48");
            }
        }
        internal static System.Drawing.Bitmap Server_64
        {
            get
            {
                return GetResourceBmp("Server_64");
            }
        }
        /// <summary>
        /// Meetn_ shares only the text Meet with the meeting-named keys. A search for Meeting skips
        /// it, while a search for Meet finds it along with the GoToMeeting_, OnlineMeeting_,
        /// ZaltaVexOnlineMeeting_, ZoomOnlineMeetingProviderIcon_ and GoogleMeet_ groups.
        /// </summary>
        internal static System.Drawing.Bitmap Meetn_16
        {
            get
            {
                return GetResourceBmp("Meetn_16");
            }
        }
        internal static System.Drawing.Bitmap Meetn_20
        {
            get
            {
                return GetResourceBmp("Meetn_20");
            }
        }
        internal static System.Drawing.Bitmap Meetn_24
        {
            get
            {
                return GetResourceBmp("Meetn_24");
            }
        }
        internal static System.Drawing.Bitmap Meetn_32
        {
            get
            {
                return GetResourceBmp("Meetn_32");
            }
        }
        /// <summary>
        /// The 128 variant comes after 32 here too, matching the KeysOpenPGPOrg_ layout. Each
        /// getter is still independent of its position in the group.
        /// </summary>
        internal static System.Drawing.Bitmap Meetn_128
        {
            get
            {
                return GetResourceBmp("Meetn_128");
            }
        }
        internal static System.Drawing.Bitmap Meetn_48
        {
            get
            {
                return GetResourceBmp("Meetn_48");
            }
        }
        internal static System.Drawing.Bitmap Meetn_64
        {
            get
            {
                return GetResourceBmp("Meetn_64");
            }
        }
        /// <summary>
        /// AdvancedSearch_ goes back to the 128-first order used by most groups. Its getters have
        /// the same shape as the rest: a single return of GetResourceBmp with the property's own
        /// name as the key.
        /// </summary>
        internal static System.Drawing.Bitmap AdvancedSearch_128
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_128");
            }
        }
        internal static System.Drawing.Bitmap AdvancedSearch_16
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_16");
            }
        }
        internal static System.Drawing.Bitmap AdvancedSearch_20
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_20");
            }
        }
        internal static System.Drawing.Bitmap AdvancedSearch_24
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_24");
            }
        }
        internal static System.Drawing.Bitmap AdvancedSearch_32
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_32");
            }
        }
        internal static System.Drawing.Bitmap AdvancedSearch_48
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_48");
            }
        }
        internal static System.Drawing.Bitmap AdvancedSearch_64
        {
            get
            {
                return GetResourceBmp("AdvancedSearch_64");
            }
        }
        /// <summary>
        /// Every PublicKey_ key is contained in the PrivatePublicKey_ key with the same suffix; for
        /// example, PublicKey_16 sits inside PrivatePublicKey_16. A plain substring search for a
        /// PublicKey_ literal therefore also matches the PrivatePublicKey_ getters, and including
        /// the opening quote tells them apart.
        /// </summary>
        internal static System.Drawing.Bitmap PublicKey_128
        {
            get
            {
                return GetResourceBmp("PublicKey_128");
            }
        }
        internal static System.Drawing.Bitmap PublicKey_16
        {
            get
            {
                return GetResourceBmp("PublicKey_16");
            }
        }
        internal static System.Drawing.Bitmap PublicKey_20
        {
            get
            {
                return GetResourceBmp("PublicKey_20");
            }
        }
        internal static System.Drawing.Bitmap PublicKey_24
        {
            get
            {
                return GetResourceBmp("PublicKey_24");
            }
        }
        internal static System.Drawing.Bitmap PublicKey_32
        {
            get
            {
                return GetResourceBmp("PublicKey_32");
            }
        }
        internal static System.Drawing.Bitmap PublicKey_48
        {
            get
            {
                return GetResourceBmp("PublicKey_48");
            }
        }
        internal static System.Drawing.Bitmap PublicKey_64
        {
            get
            {
                return GetResourceBmp("PublicKey_64");
            }
        }
        /// <summary>
        /// The two groups pass distinct literals, so PrivatePublicKey_32 and PublicKey_32 make
        /// separate GetResourceBmp calls, and neither getter falls back to the other's key.
        /// </summary>
        internal static System.Drawing.Bitmap PrivatePublicKey_128
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_128");
            }
        }
        internal static System.Drawing.Bitmap PrivatePublicKey_16
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_16");
            }
        }
        internal static System.Drawing.Bitmap PrivatePublicKey_20
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_20");
            }
        }
        internal static System.Drawing.Bitmap PrivatePublicKey_24
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_24");
            }
        }
        internal static System.Drawing.Bitmap PrivatePublicKey_32
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_32");
            }
        }
        internal static System.Drawing.Bitmap PrivatePublicKey_48
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_48");
            }
        }
        internal static System.Drawing.Bitmap PrivatePublicKey_64
        {
            get
            {
                return GetResourceBmp("PrivatePublicKey_64");
            }
        }
        /// <summary>
        /// Export_ and Import_ are paired groups of seven, and each key differs from its partner
        /// only in the first two letters, Ex versus Im. A slip in those letters compiles and hands
        /// GetResourceBmp the partner's key.
        /// </summary>
        internal static System.Drawing.Bitmap Export_128
        {
            get
            {
                return GetResourceBmp("Export_128");
            }
        }
        internal static System.Drawing.Bitmap Export_16
        {
            get
            {
                return GetResourceBmp("Export_16");
            }
        }
        internal static System.Drawing.Bitmap Export_20
        {
            get
            {
                return GetResourceBmp("Export_20");
            }
        }
        internal static System.Drawing.Bitmap Export_24
        {
            get
            {
                return GetResourceBmp("Export_24");
            }
        }
        internal static System.Drawing.Bitmap Export_32
        {
            get
            {
                return GetResourceBmp("Export_32");
            }
        }
        internal static System.Drawing.Bitmap Export_48
        {
            get
            {
                return GetResourceBmp("Export_48");
            }
        }
        internal static System.Drawing.Bitmap Export_64
        {
            get
            {
                return GetResourceBmp("Export_64");
            }
        }
        /// <summary>
        /// Import_ has the same suffixes in the same order as Export_, so the two blocks can be
        /// compared line by line. A search for Import also finds LabelImportant_ further down, but
        /// a search for Import_ does not.
        /// </summary>
        internal static System.Drawing.Bitmap Import_128
        {
            get
            {
                return GetResourceBmp("Import_128");
            }
        }
        internal static System.Drawing.Bitmap Import_16
        {
            get
            {
                return GetResourceBmp("Import_16");
            }
        }
        internal static System.Drawing.Bitmap Import_20
        {
            get
            {
                return GetResourceBmp("Import_20");
            }
        }
        internal static System.Drawing.Bitmap Import_24
        {
            get
            {
                return GetResourceBmp("Import_24");
            }
        }
        internal static System.Drawing.Bitmap Import_32
        {
            get
            {
                return GetResourceBmp("Import_32");
            }
        }
        internal static System.Drawing.Bitmap Import_48
        {
            get
            {
                return GetResourceBmp("Import_48");
            }
        }
        internal static System.Drawing.Bitmap Import_64
        {
            get
            {
                return GetResourceBmp("Import_64");
            }
        }
        /// <summary>
        /// Resend_ follows the 128-first order. Like all the others, its getters are static, so
        /// they can be read without an instance of Resources_MultiResImages.
        /// </summary>
        internal static System.Drawing.Bitmap Resend_128
        {
            get
            {
                return GetResourceBmp("Resend_128");
            }
        }
        internal static System.Drawing.Bitmap Resend_16
        {
            get
            {
                return GetResourceBmp("Resend_16");
            }
        }
        internal static System.Drawing.Bitmap Resend_20
        {
            get
            {
                return GetResourceBmp("Resend_20");
            }
        }
        internal static System.Drawing.Bitmap Resend_24
        {
            get
            {
                return GetResourceBmp("Resend_24");
            }
        }
        internal static System.Drawing.Bitmap Resend_32
        {
            get
            {
                return GetResourceBmp("Resend_32");
            }
        }
        internal static System.Drawing.Bitmap Resend_48
        {
            get
            {
                return GetResourceBmp("Resend_48");
            }
        }
        internal static System.Drawing.Bitmap Resend_64
        {
            get
            {
                return GetResourceBmp("Resend_64");
            }
        }
        /// <summary>
        /// Vivomeetings_ is written with a lower-case m and a trailing s, so case-sensitive
        /// searches for Meet or Meeting_ miss it, while a case-insensitive search for meeting finds
        /// it.
        /// </summary>
        internal static System.Drawing.Bitmap Vivomeetings_128
        {
            get
            {
                return GetResourceBmp("Vivomeetings_128");
            }
        }
        internal static System.Drawing.Bitmap Vivomeetings_16
        {
            get
            {
                return GetResourceBmp("Vivomeetings_16");
            }
        }
        internal static System.Drawing.Bitmap Vivomeetings_20
        {
            get
            {
                return GetResourceBmp("Vivomeetings_20");
            }
        }
        internal static System.Drawing.Bitmap Vivomeetings_24
        {
            get
            {
                return GetResourceBmp("Vivomeetings_24");
            }
        }
        internal static System.Drawing.Bitmap Vivomeetings_32
        {
            get
            {
                return GetResourceBmp("Vivomeetings_32");
            }
        }
        internal static System.Drawing.Bitmap Vivomeetings_48
        {
            get
            {
                return GetResourceBmp("Vivomeetings_48");
            }
        }
        internal static System.Drawing.Bitmap Vivomeetings_64
        {
            get
            {
                return GetResourceBmp("Vivomeetings_64");
            }
        }
        /// <summary>
        /// LabelImportant_ contains the text Import, so a search for Import finds this group along
        /// with Import_. Adding the underscore, as in Import_, leaves only the Import_ group.
        /// </summary>
        internal static System.Drawing.Bitmap LabelImportant_128
        {
            get
            {
                return GetResourceBmp("LabelImportant_128");
            }
        }
        internal static System.Drawing.Bitmap LabelImportant_16
        {
            get
            {
                return GetResourceBmp("LabelImportant_16");
            }
        }
        internal static System.Drawing.Bitmap LabelImportant_20
        {
            get
            {
                return GetResourceBmp("LabelImportant_20");
            }
        }
        internal static System.Drawing.Bitmap LabelImportant_24
        {
            get
            {
                return GetResourceBmp("LabelImportant_24");
            }
        }
        internal static System.Drawing.Bitmap LabelImportant_32
        {
            get
            {
                return GetResourceBmp("LabelImportant_32");
            }
        }
        internal static System.Drawing.Bitmap LabelImportant_48
        {
            get
            {
                return GetResourceBmp("LabelImportant_48");
            }
        }
        internal static System.Drawing.Bitmap LabelImportant_64
        {
            get
            {
                return GetResourceBmp("LabelImportant_64");
            }
        }
        /// <summary>
        /// PlayOutlined_ uses the common 128, 16, 20, 24, 32, 48, 64 order. Each getter returns
        /// GetResourceBmp's result directly with no try or null check, so a null or an exception
        /// from that method reaches the caller unchanged.
        /// </summary>
        internal static System.Drawing.Bitmap PlayOutlined_128
        {
            get
            {
                return GetResourceBmp("PlayOutlined_128");
            }
        }
        internal static System.Drawing.Bitmap PlayOutlined_16
        {
            get
            {
                return GetResourceBmp("PlayOutlined_16");
            }
        }
        internal static System.Drawing.Bitmap PlayOutlined_20
        {
            get
            {
                return GetResourceBmp("PlayOutlined_20");
            }
        }
        internal static System.Drawing.Bitmap PlayOutlined_24
        {
            get
            {
                return GetResourceBmp("PlayOutlined_24");
            }
        }
        internal static System.Drawing.Bitmap PlayOutlined_32
        {
            get
            {
                return GetResourceBmp("PlayOutlined_32");
            }
        }
        internal static System.Drawing.Bitmap PlayOutlined_48
        {
            get
            {
                return GetResourceBmp("PlayOutlined_48");
            }
        }
        internal static System.Drawing.Bitmap PlayOutlined_64
        {
            get
            {
                return GetResourceBmp("PlayOutlined_64");
            }
        }
        /// <summary>
        /// SnoozeAll_ and DismissAll_ share the ending All_, so a search for All_ finds both groups
        /// and no other key here.
        /// </summary>
        internal static System.Drawing.Bitmap SnoozeAll_128
        {
            get
            {
                return GetResourceBmp("SnoozeAll_128");
            }
        }
        internal static System.Drawing.Bitmap SnoozeAll_16
        {
            get
            {
                return GetResourceBmp("SnoozeAll_16");
            }
        }
        internal static System.Drawing.Bitmap SnoozeAll_20
        {
            get
            {
                return GetResourceBmp("SnoozeAll_20");
            }
        }
        internal static System.Drawing.Bitmap SnoozeAll_24
        {
            get
            {
                return GetResourceBmp("SnoozeAll_24");
            }
        }
        internal static System.Drawing.Bitmap SnoozeAll_32
        {
            get
            {
                return GetResourceBmp("SnoozeAll_32");
            }
        }
        internal static System.Drawing.Bitmap SnoozeAll_48
        {
            get
            {
                return GetResourceBmp("SnoozeAll_48");
            }
        }
        internal static System.Drawing.Bitmap SnoozeAll_64
        {
            get
            {
                return GetResourceBmp("SnoozeAll_64");
            }
        }
        /// <summary>
        /// DismissAll_128 is declared first in its group, like SnoozeAll_128, and wraps one
        /// GetResourceBmp call keyed by its own name.
        /// </summary>
        internal static System.Drawing.Bitmap DismissAll_128
        {
            get
            {
                return GetResourceBmp("DismissAll_128");
            }
        }
        internal static System.Drawing.Bitmap DismissAll_16
        {
            get
            {
                // The 16 variant is read the same way as the 128 one above it. Reading both in a
                // row makes two independent GetResourceBmp calls with different keys.
                return GetResourceBmp("DismissAll_16");
            }
        }
    }
}
