namespace MailClient {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources_MultiResImages {

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Doublearrow_down_48 {
            get {
                return GetResourceBmp("Doublearrow_down_48");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_down_64 {
            get {
                return GetResourceBmp("Doublearrow_down_64");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_128 {
            get {
                return GetResourceBmp("Doublearrow_up_128");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_16 {
            get {
                return GetResourceBmp("Doublearrow_up_16");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_20 {
            get {
                return GetResourceBmp("Doublearrow_up_20");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_24 {
            get {
                return GetResourceBmp("Doublearrow_up_24");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_32 {
            get {
                return GetResourceBmp("Doublearrow_up_32");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_48 {
            get {
                return GetResourceBmp("Doublearrow_up_48");
            }
        }

        internal static System.Drawing.Bitmap Doublearrow_up_64 {
            get {
                return GetResourceBmp("Doublearrow_up_64");
            }
        }

        internal static System.Drawing.Bitmap Rules_128 {
            get {
                return GetResourceBmp("Rules_128");
            }
        }

        internal static System.Drawing.Bitmap Rules_16 {
            get {
                return GetResourceBmp("Rules_16");
            }
        }

        internal static System.Drawing.Bitmap Rules_20 {
            get {
                return GetResourceBmp("Rules_20");
            }
        }

        internal static System.Drawing.Bitmap Rules_24 {
            get {
                return GetResourceBmp("Rules_24");
            }
        }

        internal static System.Drawing.Bitmap Rules_32 {
            get {
                return GetResourceBmp("Rules_32");
            }
        }

        internal static System.Drawing.Bitmap Rules_48 {
            get {
                return GetResourceBmp("Rules_48");
            }
        }

        internal static System.Drawing.Bitmap Rules_64 {
            get {
                return GetResourceBmp("Rules_64");
            }
        }

        internal static System.Drawing.Bitmap Border_all_128 {
            get {
                return GetResourceBmp("Border_all_128");
            }
        }

        internal static System.Drawing.Bitmap Border_all_16 {
            get {
                return GetResourceBmp("Border_all_16");
            }
        }

        internal static System.Drawing.Bitmap Border_all_20 {
            get {
                return GetResourceBmp("Border_all_20");
            }
        }

        internal static System.Drawing.Bitmap Border_all_24 {
            get {
                return GetResourceBmp("Border_all_24");
            }
        }

        internal static System.Drawing.Bitmap Border_all_32 {
            get {
                return GetResourceBmp("Border_all_32");
            }
        }

        internal static System.Drawing.Bitmap Border_all_48 {
            get {
                return GetResourceBmp("Border_all_48");
            }
        }

        internal static System.Drawing.Bitmap Border_all_64 {
            get {
                return GetResourceBmp("Border_all_64");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_16 {
            get {
                return GetResourceBmp("Border_bottom_16");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_128 {
            get {
                return GetResourceBmp("Border_inside_128");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_16 {
            get {
                return GetResourceBmp("Border_inside_16");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_20 {
            get {
                return GetResourceBmp("Border_inside_20");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_24 {
            get {
                return GetResourceBmp("Border_inside_24");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_32 {
            get {
                return GetResourceBmp("Border_inside_32");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_48 {
            get {
                return GetResourceBmp("Border_inside_48");
            }
        }

        internal static System.Drawing.Bitmap Border_inside_64 {
            get {
                return GetResourceBmp("Border_inside_64");
            }
        }

        internal static System.Drawing.Bitmap Border_left_128 {
            get {
                return GetResourceBmp("Border_left_128");
            }
        }

        internal static System.Drawing.Bitmap Border_left_16 {
            get {
                return GetResourceBmp("Border_left_16");
            }
        }

        internal static System.Drawing.Bitmap Border_left_20 {
            get {
                return GetResourceBmp("Border_left_20");
            }
        }

        internal static System.Drawing.Bitmap Border_left_24 {
            get {
                return GetResourceBmp("Border_left_24");
            }
        }

        internal static System.Drawing.Bitmap Border_left_32 {
            get {
                return GetResourceBmp("Border_left_32");
            }
        }

        internal static System.Drawing.Bitmap Border_left_48 {
            get {
                return GetResourceBmp("Border_left_48");
            }
        }

        internal static System.Drawing.Bitmap Border_left_64 {
            get {
                return GetResourceBmp("Border_left_64");
            }
        }

        internal static System.Drawing.Bitmap Border_None_128 {
            get {
                return GetResourceBmp("Border_None_128");
            }
        }

        internal static System.Drawing.Bitmap Border_None_16 {
            get {
                return GetResourceBmp("Border_None_16");
            }
        }

        internal static System.Drawing.Bitmap Border_None_20 {
            get {
                return GetResourceBmp("Border_None_20");
            }
        }

        internal static System.Drawing.Bitmap Border_None_24 {
            get {
                return GetResourceBmp("Border_None_24");
            }
        }

        internal static System.Drawing.Bitmap Border_None_32 {
            get {
                return GetResourceBmp("Border_None_32");
            }
        }

        internal static System.Drawing.Bitmap Border_None_48 {
            get {
                return GetResourceBmp("Border_None_48");
            }
        }

        internal static System.Drawing.Bitmap Border_None_64 {
            get {
                return GetResourceBmp("Border_None_64");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_128 {
            get {
                return GetResourceBmp("Border_outside_128");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_16 {
            get {
                return GetResourceBmp("Border_outside_16");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_20 {
            get {
                return GetResourceBmp("Border_outside_20");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_24 {
            get {
                return GetResourceBmp("Border_outside_24");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_32 {
            get {
                return GetResourceBmp("Border_outside_32");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_48 {
            get {
                return GetResourceBmp("Border_outside_48");
            }
        }

        internal static System.Drawing.Bitmap Border_outside_64 {
            get {
                return GetResourceBmp("Border_outside_64");
            }
        }

        internal static System.Drawing.Bitmap Border_right_128 {
            get {
                return GetResourceBmp("Border_right_128");
            }
        }

        internal static System.Drawing.Bitmap Border_right_16 {
            get {
                return GetResourceBmp("Border_right_16");
            }
        }

        internal static System.Drawing.Bitmap Border_right_20 {
            get {
                return GetResourceBmp("Border_right_20");
            }
        }

        internal static System.Drawing.Bitmap Border_right_24 {
            get {
                return GetResourceBmp("Border_right_24");
            }
        }

        internal static System.Drawing.Bitmap Border_right_32 {
            get {
                return GetResourceBmp("Border_right_32");
            }
        }

        internal static System.Drawing.Bitmap Border_right_48 {
            get {
                return GetResourceBmp("Border_right_48");
            }
        }

        internal static System.Drawing.Bitmap Border_right_64 {
            get {
                return GetResourceBmp("Border_right_64");
            }
        }

        internal static System.Drawing.Bitmap Border_top_128 {
            get {
                return GetResourceBmp("Border_top_128");
            }
        }

        internal static System.Drawing.Bitmap Border_top_16 {
            get {
                return GetResourceBmp("Border_top_16");
            }
        }

        internal static System.Drawing.Bitmap Border_top_20 {
            get {
                return GetResourceBmp("Border_top_20");
            }
        }

        internal static System.Drawing.Bitmap Border_top_24 {
            get {
                return GetResourceBmp("Border_top_24");
            }
        }

        internal static System.Drawing.Bitmap Border_top_32 {
            get {
                return GetResourceBmp("Border_top_32");
            }
        }

        internal static System.Drawing.Bitmap Border_top_48 {
            get {
                return GetResourceBmp("Border_top_48");
            }
        }

        internal static System.Drawing.Bitmap Border_top_64 {
            get {
                return GetResourceBmp("Border_top_64");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_128 {
            get {
                return GetResourceBmp("Border_bottom_128");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_20 {
            get {
                return GetResourceBmp("Border_bottom_20");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_24 {
            get {
                return GetResourceBmp("Border_bottom_24");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_32 {
            get {
                return GetResourceBmp("Border_bottom_32");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_48 {
            get {
                return GetResourceBmp("Border_bottom_48");
            }
        }

        internal static System.Drawing.Bitmap Border_bottom_64 {
            get {
                return GetResourceBmp("Border_bottom_64");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_128 {
            get {
                return GetResourceBmp("Align_BottomCenter_128");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_16 {
            get {
                return GetResourceBmp("Align_BottomCenter_16");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_20 {
            get {
                return GetResourceBmp("Align_BottomCenter_20");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_24 {
            get {
                return GetResourceBmp("Align_BottomCenter_24");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_32 {
            get {
                return GetResourceBmp("Align_BottomCenter_32");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_48 {
            get {
                return GetResourceBmp("Align_BottomCenter_48");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomCenter_64 {
            get {
                return GetResourceBmp("Align_BottomCenter_64");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_128 {
            get {
                return GetResourceBmp("Align_BottomLeft_128");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_16 {
            get {
                return GetResourceBmp("Align_BottomLeft_16");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_20 {
            get {
                return GetResourceBmp("Align_BottomLeft_20");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_24 {
            get {
                return GetResourceBmp("Align_BottomLeft_24");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_32 {
            get {
                return GetResourceBmp("Align_BottomLeft_32");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_48 {
            get {
                return GetResourceBmp("Align_BottomLeft_48");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomLeft_64 {
            get {
                return GetResourceBmp("Align_BottomLeft_64");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_128 {
            get {
                return GetResourceBmp("Align_BottomRight_128");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_16 {
            get {
                return GetResourceBmp("Align_BottomRight_16");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_20 {
            get {
                return GetResourceBmp("Align_BottomRight_20");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_24 {
            get {
                return GetResourceBmp("Align_BottomRight_24");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_32 {
            get {
                return GetResourceBmp("Align_BottomRight_32");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_48 {
            get {
                return GetResourceBmp("Align_BottomRight_48");
            }
        }

        internal static System.Drawing.Bitmap Align_BottomRight_64 {
            get {
                return GetResourceBmp("Align_BottomRight_64");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_128 {
            get {
                return GetResourceBmp("Align_MidCenter_128");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_16 {
            get {
                return GetResourceBmp("Align_MidCenter_16");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_20 {
            get {
                return GetResourceBmp("Align_MidCenter_20");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_24 {
            get {
                return GetResourceBmp("Align_MidCenter_24");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_32 {
            get {
                return GetResourceBmp("Align_MidCenter_32");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_48 {
            get {
                return GetResourceBmp("Align_MidCenter_48");
            }
        }

        internal static System.Drawing.Bitmap Align_MidCenter_64 {
            get {
                return GetResourceBmp("Align_MidCenter_64");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_128 {
            get {
                return GetResourceBmp("Align_MidLeft_128");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_16 {
            get {
                return GetResourceBmp("Align_MidLeft_16");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_20 {
            get {
                return GetResourceBmp("Align_MidLeft_20");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_24 {
            get {
                return GetResourceBmp("Align_MidLeft_24");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_32 {
            get {
                return GetResourceBmp("Align_MidLeft_32");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_48 {
            get {
                return GetResourceBmp("Align_MidLeft_48");
            }
        }

        internal static System.Drawing.Bitmap Align_MidLeft_64 {
            get {
                return GetResourceBmp("Align_MidLeft_64");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_128 {
            get {
                return GetResourceBmp("Align_MidRight_128");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_16 {
            get {
                return GetResourceBmp("Align_MidRight_16");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_20 {
            get {
                return GetResourceBmp("Align_MidRight_20");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_24 {
            get {
                return GetResourceBmp("Align_MidRight_24");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_32 {
            get {
                return GetResourceBmp("Align_MidRight_32");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_48 {
            get {
                return GetResourceBmp("Align_MidRight_48");
            }
        }

        internal static System.Drawing.Bitmap Align_MidRight_64 {
            get {
                return GetResourceBmp("Align_MidRight_64");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_128 {
            get {
                return GetResourceBmp("Align_TopCenter_128");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_64 {
            get {
                return GetResourceBmp("Align_TopCenter_64");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_16 {
            get {
                return GetResourceBmp("Align_TopCenter_16");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_20 {
            get {
                return GetResourceBmp("Align_TopCenter_20");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_24 {
            get {
                return GetResourceBmp("Align_TopCenter_24");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_32 {
            get {
                return GetResourceBmp("Align_TopCenter_32");
            }
        }

        internal static System.Drawing.Bitmap Align_TopCenter_48 {
            get {
                return GetResourceBmp("Align_TopCenter_48");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_128 {
            get {
                return GetResourceBmp("Align_TopLeft_128");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_16 {
            get {
                return GetResourceBmp("Align_TopLeft_16");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_20 {
            get {
                return GetResourceBmp("Align_TopLeft_20");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_24 {
            get {
                return GetResourceBmp("Align_TopLeft_24");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_32 {
            get {
                return GetResourceBmp("Align_TopLeft_32");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_48 {
            get {
                return GetResourceBmp("Align_TopLeft_48");
            }
        }

        internal static System.Drawing.Bitmap Align_TopLeft_64 {
            get {
                return GetResourceBmp("Align_TopLeft_64");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_128 {
            get {
                return GetResourceBmp("Align_TopRight_128");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_16 {
            get {
                return GetResourceBmp("Align_TopRight_16");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_20 {
            get {
                return GetResourceBmp("Align_TopRight_20");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_24 {
            get {
                return GetResourceBmp("Align_TopRight_24");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_32 {
            get {
                return GetResourceBmp("Align_TopRight_32");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_48 {
            get {
                return GetResourceBmp("Align_TopRight_48");
            }
        }

        internal static System.Drawing.Bitmap Align_TopRight_64 {
            get {
                return GetResourceBmp("Align_TopRight_64");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_128 {
            get {
                return GetResourceBmp("AI_Reply_128");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_16 {
            get {
                return GetResourceBmp("AI_Reply_16");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_20 {
            get {
                return GetResourceBmp("AI_Reply_20");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_24 {
            get {
                return GetResourceBmp("AI_Reply_24");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_32 {
            get {
                return GetResourceBmp("AI_Reply_32");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_48 {
            get {
                return GetResourceBmp("AI_Reply_48");
            }
        }

        internal static System.Drawing.Bitmap AI_Reply_64 {
            get {
                return GetResourceBmp("AI_Reply_64");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_128 {
            get {
                return GetResourceBmp("Suitconference_128");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_16 {
            get {
                return GetResourceBmp("Suitconference_16");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_20 {
            get {
                return GetResourceBmp("Suitconference_20");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_24 {
            get {
                return GetResourceBmp("Suitconference_24");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_32 {
            get {
                return GetResourceBmp("Suitconference_32");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_48 {
            get {
                return GetResourceBmp("Suitconference_48");
            }
        }

        internal static System.Drawing.Bitmap Suitconference_64 {
            get {
                return GetResourceBmp("Suitconference_64");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_128 {
            get {
                return GetResourceBmp("Flag_black_128");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_16 {
            get {
                return GetResourceBmp("Flag_black_16");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_20 {
            get {
                return GetResourceBmp("Flag_black_20");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_24 {
            get {
                return GetResourceBmp("Flag_black_24");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_32 {
            get {
                return GetResourceBmp("Flag_black_32");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_48 {
            get {
                return GetResourceBmp("Flag_black_48");
            }
        }

        internal static System.Drawing.Bitmap Flag_black_64 {
            get {
                return GetResourceBmp("Flag_black_64");
            }
        }

        internal static System.Drawing.Bitmap Popup_32 {
            get {
                return GetResourceBmp("Popup_32");
            }
        }

        internal static System.Drawing.Bitmap AccuWeather_Black_15 {
            get {
                return GetResourceBmp("AccuWeather_Black_15");
            }
        }

        internal static System.Drawing.Bitmap AccuWeather_Black_30 {
            get {
                return GetResourceBmp("AccuWeather_Black_30");
            }
        }

        internal static System.Drawing.Bitmap AccuWeather_Black_60 {
            get {
                return GetResourceBmp("AccuWeather_Black_60");
            }
        }

        internal static System.Drawing.Bitmap AccuWeather_White_15 {
            get {
                return GetResourceBmp("AccuWeather_White_15");
            }
        }

        internal static System.Drawing.Bitmap AccuWeather_White_30 {
            get {
                return GetResourceBmp("AccuWeather_White_30");
            }
        }

        internal static System.Drawing.Bitmap AccuWeather_White_60 {
            get {
                return GetResourceBmp("AccuWeather_White_60");
            }
        }

        internal static System.Drawing.Bitmap AI_disable_128 {
            get {
                return GetResourceBmp("AI_disable_128");
            }
        }

        internal static System.Drawing.Bitmap AI_disable_32 {
            get {
                return GetResourceBmp("AI_disable_32");
            }
        }

        internal static System.Drawing.Bitmap AI_disable_48 {
            get {
                return GetResourceBmp("AI_disable_48");
            }
        }

        internal static System.Drawing.Bitmap AI_disable_64 {
            get {
                return GetResourceBmp("AI_disable_64");
            }
        }

        internal static System.Drawing.Bitmap AI_enable_128 {
            get {
                return GetResourceBmp("AI_enable_128");
            }
        }

        internal static System.Drawing.Bitmap AI_enable_32 {
            get {
                return GetResourceBmp("AI_enable_32");
            }
        }

        internal static System.Drawing.Bitmap AI_enable_48 {
            get {
                return GetResourceBmp("AI_enable_48");
            }
        }

        internal static System.Drawing.Bitmap AI_enable_64 {
            get {
                return GetResourceBmp("AI_enable_64");
            }
        }

        internal static System.Drawing.Bitmap BadgesOff_128 {
            get {
                return GetResourceBmp("BadgesOff_128");
            }
        }

        internal static System.Drawing.Bitmap BadgesOff_32 {
            get {
                return GetResourceBmp("BadgesOff_32");
            }
        }

        internal static System.Drawing.Bitmap BadgesOff_48 {
            get {
                return GetResourceBmp("BadgesOff_48");
            }
        }

        internal static System.Drawing.Bitmap BadgesOff_64 {
            get {
                return GetResourceBmp("BadgesOff_64");
            }
        }

        internal static System.Drawing.Bitmap BadgesOn_128 {
            get {
                return GetResourceBmp("BadgesOn_128");
            }
        }

        internal static System.Drawing.Bitmap BadgesOn_32 {
            get {
                return GetResourceBmp("BadgesOn_32");
            }
        }

        internal static System.Drawing.Bitmap BadgesOn_48 {
            get {
                return GetResourceBmp("BadgesOn_48");
            }
        }

        internal static System.Drawing.Bitmap BadgesOn_64 {
            get {
                return GetResourceBmp("BadgesOn_64");
            }
        }

        internal static System.Drawing.Bitmap Setup_auto_128 {
            get {
                return GetResourceBmp("Setup_auto_128");
            }
        }

        internal static System.Drawing.Bitmap Setup_auto_32 {
            get {
                return GetResourceBmp("Setup_auto_32");
            }
        }

        internal static System.Drawing.Bitmap Setup_auto_48 {
            get {
                return GetResourceBmp("Setup_auto_48");
            }
        }

        internal static System.Drawing.Bitmap Setup_auto_64 {
            get {
                return GetResourceBmp("Setup_auto_64");
            }
        }

        internal static System.Drawing.Bitmap Setup_basic_128 {
            get {
                return GetResourceBmp("Setup_basic_128");
            }
        }

        internal static System.Drawing.Bitmap Setup_basic_32 {
            get {
                return GetResourceBmp("Setup_basic_32");
            }
        }

        internal static System.Drawing.Bitmap Setup_basic_48 {
            get {
                return GetResourceBmp("Setup_basic_48");
            }
        }

        internal static System.Drawing.Bitmap Setup_basic_64 {
            get {
                return GetResourceBmp("Setup_basic_64");
            }
        }

        internal static System.Drawing.Bitmap Setup_custom_128 {
            get {
                return GetResourceBmp("Setup_custom_128");
            }
        }

        internal static System.Drawing.Bitmap Setup_custom_32 {
            get {
                return GetResourceBmp("Setup_custom_32");
            }
        }

        internal static System.Drawing.Bitmap Setup_custom_48 {
            get {
                return GetResourceBmp("Setup_custom_48");
            }
        }

        internal static System.Drawing.Bitmap Setup_custom_64 {
            get {
                return GetResourceBmp("Setup_custom_64");
            }
        }

        internal static System.Drawing.Bitmap Categories_Google_128 {
            get {
                return GetResourceBmp("Categories_Google_128");
            }
        }

        internal static System.Drawing.Bitmap Categories_Google_32 {
            get {
                return GetResourceBmp("Categories_Google_32");
            }
        }

        internal static System.Drawing.Bitmap Categories_Google_48 {
            get {
                return GetResourceBmp("Categories_Google_48");
            }
        }

        internal static System.Drawing.Bitmap Categories_Google_64 {
            get {
                return GetResourceBmp("Categories_Google_64");
            }
        }

        internal static System.Drawing.Bitmap Categories_Primary_128 {
            get {
                return GetResourceBmp("Categories_Primary_128");
            }
        }

        internal static System.Drawing.Bitmap Categories_Primary_32 {
            get {
                return GetResourceBmp("Categories_Primary_32");
            }
        }

        internal static System.Drawing.Bitmap Categories_Primary_48 {
            get {
                return GetResourceBmp("Categories_Primary_48");
            }
        }

        internal static System.Drawing.Bitmap Categories_Primary_64 {
            get {
                return GetResourceBmp("Categories_Primary_64");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Disabled_128 {
            get {
                return GetResourceBmp("Conversations_Disabled_128");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Disabled_32 {
            get {
                return GetResourceBmp("Conversations_Disabled_32");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Disabled_48 {
            get {
                return GetResourceBmp("Conversations_Disabled_48");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Disabled_64 {
            get {
                return GetResourceBmp("Conversations_Disabled_64");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Everywhere_128 {
            get {
                return GetResourceBmp("Conversations_Everywhere_128");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Everywhere_32 {
            get {
                return GetResourceBmp("Conversations_Everywhere_32");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Everywhere_48 {
            get {
                return GetResourceBmp("Conversations_Everywhere_48");
            }
        }

        internal static System.Drawing.Bitmap Conversations_Everywhere_64 {
            get {
                return GetResourceBmp("Conversations_Everywhere_64");
            }
        }

        internal static System.Drawing.Bitmap Layout_Bottom_128 {
            get {
                return GetResourceBmp("Layout_Bottom_128");
            }
        }

        internal static System.Drawing.Bitmap Layout_Bottom_32 {
            get {
                return GetResourceBmp("Layout_Bottom_32");
            }
        }

        internal static System.Drawing.Bitmap Layout_Bottom_48 {
            get {
                return GetResourceBmp("Layout_Bottom_48");
            }
        }

        internal static System.Drawing.Bitmap Layout_Bottom_64 {
            get {
                return GetResourceBmp("Layout_Bottom_64");
            }
        }

        internal static System.Drawing.Bitmap Layout_DetailRight_128 {
            get {
                return GetResourceBmp("Layout_DetailRight_128");
            }
        }

        internal static System.Drawing.Bitmap Layout_DetailRight_32 {
            get {
                return GetResourceBmp("Layout_DetailRight_32");
            }
        }

        internal static System.Drawing.Bitmap Layout_DetailRight_48 {
            get {
                return GetResourceBmp("Layout_DetailRight_48");
            }
        }

        internal static System.Drawing.Bitmap Layout_DetailRight_64 {
            get {
                return GetResourceBmp("Layout_DetailRight_64");
            }
        }

        internal static System.Drawing.Bitmap Layout_NoDetail_128 {
            get {
                return GetResourceBmp("Layout_NoDetail_128");
            }
        }

        internal static System.Drawing.Bitmap Layout_NoDetail_32 {
            get {
                return GetResourceBmp("Layout_NoDetail_32");
            }
        }

        internal static System.Drawing.Bitmap Layout_NoDetail_48 {
            get {
                return GetResourceBmp("Layout_NoDetail_48");
            }
        }

        internal static System.Drawing.Bitmap Layout_NoDetail_64 {
            get {
                return GetResourceBmp("Layout_NoDetail_64");
            }
        }

        internal static System.Drawing.Bitmap clock_small_128 {
            get {
                return GetResourceBmp("clock_small_128");
            }
        }

        internal static System.Drawing.Bitmap clock_small_16 {
            get {
                return GetResourceBmp("clock_small_16");
            }
        }

        internal static System.Drawing.Bitmap clock_small_20 {
            get {
                return GetResourceBmp("clock_small_20");
            }
        }

        internal static System.Drawing.Bitmap clock_small_24 {
            get {
                return GetResourceBmp("clock_small_24");
            }
        }

        internal static System.Drawing.Bitmap clock_small_32 {
            get {
                return GetResourceBmp("clock_small_32");
            }
        }

        internal static System.Drawing.Bitmap clock_small_48 {
            get {
                return GetResourceBmp("clock_small_48");
            }
        }

        internal static System.Drawing.Bitmap clock_small_64 {
            get {
                return GetResourceBmp("clock_small_64");
            }
        }
    }
}
