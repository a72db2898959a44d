namespace MailClient {
    internal partial class Resources_MultiResImages {
        internal static System.Drawing.Bitmap Send_later_20 {
            get {
                return GetResourceBmp("Send_later_20");
            }
        }
        internal static System.Drawing.Bitmap Send_later_24 {
            get {
                return GetResourceBmp("Send_later_24");
            }
        }
        internal static System.Drawing.Bitmap Send_later_32 {
            get {
                return GetResourceBmp("Send_later_32");
            }
        }
        internal static System.Drawing.Bitmap Send_later_48 {
            get {
                return GetResourceBmp("Send_later_48");
            }
        }
        internal static System.Drawing.Bitmap Send_later_64 {
            get {
                return GetResourceBmp("Send_later_64");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_128 {
            get {
                return GetResourceBmp("Rewrite_128");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_16 {
            get {
                return GetResourceBmp("Rewrite_16");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_20 {
            get {
                return GetResourceBmp("Rewrite_20");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_24 {
            get {
                return GetResourceBmp("Rewrite_24");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_32 {
            get {
                return GetResourceBmp("Rewrite_32");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_48 {
            get {
                return GetResourceBmp("Rewrite_48");
            }
        }
        internal static System.Drawing.Bitmap Rewrite_64 {
            get {
                return GetResourceBmp("Rewrite_64");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_128 {
            get {
                return GetResourceBmp("Rephrase_128");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_16 {
            get {
                return GetResourceBmp("Rephrase_16");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_20 {
            get {
                return GetResourceBmp("Rephrase_20");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_24 {
            get {
                return GetResourceBmp("Rephrase_24");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_32 {
            get {
                return GetResourceBmp("Rephrase_32");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_48 {
            get {
                return GetResourceBmp("Rephrase_48");
            }
        }
        internal static System.Drawing.Bitmap Rephrase_64 {
            get {
                return GetResourceBmp("Rephrase_64");
            }
        }
        internal static System.Drawing.Bitmap Proofread_128 {
            get {
                return GetResourceBmp("Proofread_128");
            }
        }
        internal static System.Drawing.Bitmap Proofread_16 {
            get {
                return GetResourceBmp("Proofread_16");
            }
        }
        internal static System.Drawing.Bitmap Proofread_20 {
            get {
                return GetResourceBmp("Proofread_20");
            }
        }
        internal static System.Drawing.Bitmap Proofread_24 {
            get {
                return GetResourceBmp("Proofread_24");
            }
        }
        internal static System.Drawing.Bitmap Proofread_32 {
            get {
                return GetResourceBmp("Proofread_32");
            }
        }
        internal static System.Drawing.Bitmap Proofread_48 {
            get {
                return GetResourceBmp("Proofread_48");
            }
        }
        internal static System.Drawing.Bitmap Proofread_64 {
            get {
                return GetResourceBmp("Proofread_64");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_128 {
            get {
                return GetResourceBmp("Lengthen_128");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_16 {
            get {
                return GetResourceBmp("Lengthen_16");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_20 {
            get {
                return GetResourceBmp("Lengthen_20");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_24 {
            get {
                return GetResourceBmp("Lengthen_24");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_32 {
            get {
                return GetResourceBmp("Lengthen_32");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_48 {
            get {
                return GetResourceBmp("Lengthen_48");
            }
        }
        internal static System.Drawing.Bitmap Lengthen_64 {
            get {
                return GetResourceBmp("Lengthen_64");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_128 {
            get {
                return GetResourceBmp("Generate_text_128");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_16 {
            get {
                return GetResourceBmp("Generate_text_16");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_20 {
            get {
                return GetResourceBmp("Generate_text_20");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_24 {
            get {
                return GetResourceBmp("Generate_text_24");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_32 {
            get {
                return GetResourceBmp("Generate_text_32");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_48 {
            get {
                return GetResourceBmp("Generate_text_48");
            }
        }
        internal static System.Drawing.Bitmap Generate_text_64 {
            get {
                return GetResourceBmp("Generate_text_64");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_128 {
            get {
                return GetResourceBmp("Delete_permanently_128");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_16 {
            get {
                return GetResourceBmp("Delete_permanently_16");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_20 {
            get {
                return GetResourceBmp("Delete_permanently_20");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_24 {
            get {
                return GetResourceBmp("Delete_permanently_24");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_32 {
            get {
                return GetResourceBmp("Delete_permanently_32");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_48 {
            get {
                return GetResourceBmp("Delete_permanently_48");
            }
        }
        internal static System.Drawing.Bitmap Delete_permanently_64 {
            get {
                return GetResourceBmp("Delete_permanently_64");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_128 {
            get {
                return GetResourceBmp("Trash_small_128");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_16 {
            get {
                return GetResourceBmp("Trash_small_16");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_20 {
            get {
                return GetResourceBmp("Trash_small_20");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_24 {
            get {
                return GetResourceBmp("Trash_small_24");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_32 {
            get {
                return GetResourceBmp("Trash_small_32");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_48 {
            get {
                return GetResourceBmp("Trash_small_48");
            }
        }
        internal static System.Drawing.Bitmap Trash_small_64 {
            get {
                return GetResourceBmp("Trash_small_64");
            }
        }
        internal static System.Drawing.Bitmap send_128 {
            get {
                return GetResourceBmp("send_128");
            }
        }
        internal static System.Drawing.Bitmap send_16 {
            get {
                return GetResourceBmp("send_16");
            }
        }
        internal static System.Drawing.Bitmap send_20 {
            get {
                return GetResourceBmp("send_20");
            }
        }
        internal static System.Drawing.Bitmap send_24 {
            get {
                return GetResourceBmp("send_24");
            }
        }
        internal static System.Drawing.Bitmap send_32 {
            get {
                return GetResourceBmp("send_32");
            }
        }
        internal static System.Drawing.Bitmap send_48 {
            get {
                return GetResourceBmp("send_48");
            }
        }
        internal static System.Drawing.Bitmap send_64 {
            get {
                return GetResourceBmp("send_64");
            }
        }
        internal static System.Drawing.Bitmap Invite_128 {
            get {
                return GetResourceBmp("Invite_128");
            }
        }
        internal static System.Drawing.Bitmap Invite_16 {
            get {
                return GetResourceBmp("Invite_16");
            }
        }
        internal static System.Drawing.Bitmap Invite_20 {
            get {
                return GetResourceBmp("Invite_20");
            }
        }
        internal static System.Drawing.Bitmap Invite_24 {
            get {
                return GetResourceBmp("Invite_24");
            }
        }
        internal static System.Drawing.Bitmap Invite_32 {
            get {
                return GetResourceBmp("Invite_32");
            }
        }
        internal static System.Drawing.Bitmap Invite_48 {
            get {
                return GetResourceBmp("Invite_48");
            }
        }
        internal static System.Drawing.Bitmap Invite_64 {
            get {
                return GetResourceBmp("Invite_64");
            }
        }
        internal static System.Drawing.Bitmap Menu_128 {
            get {
                return GetResourceBmp("Menu_128");
            }
        }
        internal static System.Drawing.Bitmap Menu_16 {
            get {
                return GetResourceBmp("Menu_16");
            }
        }
        internal static System.Drawing.Bitmap Menu_20 {
            get {
                return GetResourceBmp("Menu_20");
            }
        }
        internal static System.Drawing.Bitmap Menu_24 {
            get {
                return GetResourceBmp("Menu_24");
            }
        }
        internal static System.Drawing.Bitmap Menu_32 {
            get {
                return GetResourceBmp("Menu_32");
            }
        }
        internal static System.Drawing.Bitmap Menu_48 {
            get {
                return GetResourceBmp("Menu_48");
            }
        }
        internal static System.Drawing.Bitmap Menu_64 {
            get {
                return GetResourceBmp("Menu_64");
            }
        }
        internal static System.Drawing.Bitmap Team_128 {
            get {
                return GetResourceBmp("Team_128");
            }
        }
        internal static System.Drawing.Bitmap Team_16 {
            get {
                return GetResourceBmp("Team_16");
            }
        }
        internal static System.Drawing.Bitmap Team_20 {
            get {
                return GetResourceBmp("Team_20");
            }
        }
        internal static System.Drawing.Bitmap Team_24 {
            get {
                return GetResourceBmp("Team_24");
            }
        }
        internal static System.Drawing.Bitmap Team_32 {
            get {
                return GetResourceBmp("Team_32");
            }
        }
        internal static System.Drawing.Bitmap Team_48 {
            get {
                return GetResourceBmp("Team_48");
            }
        }
        internal static System.Drawing.Bitmap Team_64 {
            get {
                return GetResourceBmp("Team_64");
            }
        }
        internal static System.Drawing.Bitmap Next_black_128 {
            get {
                return GetResourceBmp("Next_black_128");
            }
        }
        internal static System.Drawing.Bitmap Next_black_16 {
            get {
                return GetResourceBmp("Next_black_16");
            }
        }
        internal static System.Drawing.Bitmap Next_black_20 {
            get {
                return GetResourceBmp("Next_black_20");
            }
        }
        internal static System.Drawing.Bitmap Next_black_24 {
            get {
                return GetResourceBmp("Next_black_24");
            }
        }
        internal static System.Drawing.Bitmap Next_black_32 {
            get {
                return GetResourceBmp("Next_black_32");
            }
        }
        internal static System.Drawing.Bitmap Next_black_48 {
            get {
                return GetResourceBmp("Next_black_48");
            }
        }
        internal static System.Drawing.Bitmap Next_black_64 {
            get {
                return GetResourceBmp("Next_black_64");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_128 {
            get {
                return GetResourceBmp("Previous_black_128");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_16 {
            get {
                return GetResourceBmp("Previous_black_16");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_20 {
            get {
                return GetResourceBmp("Previous_black_20");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_24 {
            get {
                return GetResourceBmp("Previous_black_24");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_32 {
            get {
                return GetResourceBmp("Previous_black_32");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_48 {
            get {
                return GetResourceBmp("Previous_black_48");
            }
        }
        internal static System.Drawing.Bitmap Previous_black_64 {
            get {
                return GetResourceBmp("Previous_black_64");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_128 {
            get {
                return GetResourceBmp("Reminder_small_128");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_16 {
            get {
                return GetResourceBmp("Reminder_small_16");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_20 {
            get {
                return GetResourceBmp("Reminder_small_20");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_24 {
            get {
                return GetResourceBmp("Reminder_small_24");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_32 {
            get {
                return GetResourceBmp("Reminder_small_32");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_48 {
            get {
                return GetResourceBmp("Reminder_small_48");
            }
        }
        internal static System.Drawing.Bitmap Reminder_small_64 {
            get {
                return GetResourceBmp("Reminder_small_64");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_128 {
            get {
                return GetResourceBmp("OnlineMeeting_small_128");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_16 {
            get {
                return GetResourceBmp("OnlineMeeting_small_16");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_20 {
            get {
                return GetResourceBmp("OnlineMeeting_small_20");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_24 {
            get {
                return GetResourceBmp("OnlineMeeting_small_24");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_32 {
            get {
                return GetResourceBmp("OnlineMeeting_small_32");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_48 {
            get {
                return GetResourceBmp("OnlineMeeting_small_48");
            }
        }
        internal static System.Drawing.Bitmap OnlineMeeting_small_64 {
            get {
                return GetResourceBmp("OnlineMeeting_small_64");
            }
        }
        internal static System.Drawing.Bitmap Categories_128 {
            get {
                return GetResourceBmp("Categories_128");
            }
        }
        internal static System.Drawing.Bitmap Categories_16 {
            get {
                return GetResourceBmp("Categories_16");
            }
        }
        internal static System.Drawing.Bitmap Categories_24 {
            get {
                return GetResourceBmp("Categories_24");
            }
        }
        internal static System.Drawing.Bitmap Categories_32 {
            get {
                return GetResourceBmp("Categories_32");
            }
        }
        internal static System.Drawing.Bitmap Categories_64 {
            get {
                return GetResourceBmp("Categories_64");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_128 {
            get {
                return GetResourceBmp("Add_Bcc_128");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_16 {
            get {
                return GetResourceBmp("Add_Bcc_16");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_20 {
            get {
                return GetResourceBmp("Add_Bcc_20");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_24 {
            get {
                return GetResourceBmp("Add_Bcc_24");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_32 {
            get {
                return GetResourceBmp("Add_Bcc_32");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_48 {
            get {
                return GetResourceBmp("Add_Bcc_48");
            }
        }
        internal static System.Drawing.Bitmap Add_Bcc_64 {
            get {
                return GetResourceBmp("Add_Bcc_64");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_128 {
            get {
                return GetResourceBmp("Add_Cc_128");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_16 {
            get {
                return GetResourceBmp("Add_Cc_16");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_20 {
            get {
                return GetResourceBmp("Add_Cc_20");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_24 {
            get {
                return GetResourceBmp("Add_Cc_24");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_32 {
            get {
                return GetResourceBmp("Add_Cc_32");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_48 {
            get {
                return GetResourceBmp("Add_Cc_48");
            }
        }
        internal static System.Drawing.Bitmap Add_Cc_64 {
            get {
                return GetResourceBmp("Add_Cc_64");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_128 {
            get {
                return GetResourceBmp("MultiSelect_128");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_16 {
            get {
                return GetResourceBmp("MultiSelect_16");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_20 {
            get {
                return GetResourceBmp("MultiSelect_20");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_24 {
            get {
                return GetResourceBmp("MultiSelect_24");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_32 {
            get {
                return GetResourceBmp("MultiSelect_32");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_48 {
            get {
                return GetResourceBmp("MultiSelect_48");
            }
        }
        internal static System.Drawing.Bitmap MultiSelect_64 {
            get {
                return GetResourceBmp("MultiSelect_64");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_128 {
            get {
                return GetResourceBmp("Watch_notreplied_128");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_16 {
            get {
                return GetResourceBmp("Watch_notreplied_16");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_20 {
            get {
                return GetResourceBmp("Watch_notreplied_20");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_24 {
            get {
                return GetResourceBmp("Watch_notreplied_24");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_32 {
            get {
                return GetResourceBmp("Watch_notreplied_32");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_48 {
            get {
                return GetResourceBmp("Watch_notreplied_48");
            }
        }
        internal static System.Drawing.Bitmap Watch_notreplied_64 {
            get {
                return GetResourceBmp("Watch_notreplied_64");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_128 {
            get {
                return GetResourceBmp("Upcoming_Event_128");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_16 {
            get {
                return GetResourceBmp("Upcoming_Event_16");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_20 {
            get {
                return GetResourceBmp("Upcoming_Event_20");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_24 {
            get {
                return GetResourceBmp("Upcoming_Event_24");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_32 {
            get {
                return GetResourceBmp("Upcoming_Event_32");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_48 {
            get {
                return GetResourceBmp("Upcoming_Event_48");
            }
        }
        internal static System.Drawing.Bitmap Upcoming_Event_64 {
            get {
                return GetResourceBmp("Upcoming_Event_64");
            }
        }
        internal static System.Drawing.Bitmap Add_To_128 {
            get {
                return GetResourceBmp("Add_To_128");
            }
        }
        internal static System.Drawing.Bitmap Add_To_16 {
            get {
                return GetResourceBmp("Add_To_16");
            }
        }
        internal static System.Drawing.Bitmap Add_To_20 {
            get {
                return GetResourceBmp("Add_To_20");
            }
        }
        internal static System.Drawing.Bitmap Add_To_24 {
            get {
                return GetResourceBmp("Add_To_24");
            }
        }
        internal static System.Drawing.Bitmap Add_To_32 {
            get {
                return GetResourceBmp("Add_To_32");
            }
        }
        internal static System.Drawing.Bitmap Add_To_48 {
            get {
                return GetResourceBmp("Add_To_48");
            }
        }
        internal static System.Drawing.Bitmap Add_To_64 {
            get {
                return GetResourceBmp("Add_To_64");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_128 {
            get {
                return GetResourceBmp("Add_ReplyTo_128");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_16 {
            get {
                return GetResourceBmp("Add_ReplyTo_16");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_20 {
            get {
                return GetResourceBmp("Add_ReplyTo_20");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_24 {
            get {
                return GetResourceBmp("Add_ReplyTo_24");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_32 {
            get {
                return GetResourceBmp("Add_ReplyTo_32");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_48 {
            get {
                return GetResourceBmp("Add_ReplyTo_48");
            }
        }
        internal static System.Drawing.Bitmap Add_ReplyTo_64 {
            get {
                return GetResourceBmp("Add_ReplyTo_64");
            }
        }
        internal static System.Drawing.Bitmap Encryption_16 {
            get {
                return GetResourceBmp("Encryption_16");
            }
        }
        internal static System.Drawing.Bitmap Encryption_20 {
            get {
                return GetResourceBmp("Encryption_20");
            }
        }
        internal static System.Drawing.Bitmap Encryption_24 {
            get {
                return GetResourceBmp("Encryption_24");
            }
        }
        internal static System.Drawing.Bitmap Swipe_128 {
            get {
                return GetResourceBmp("Swipe_128");
            }
        }
        internal static System.Drawing.Bitmap Swipe_16 {
            get {
                return GetResourceBmp("Swipe_16");
            }
        }
        internal static System.Drawing.Bitmap Swipe_20 {
            get {
                return GetResourceBmp("Swipe_20");
            }
        }
        internal static System.Drawing.Bitmap Swipe_24 {
            get {
                return GetResourceBmp("Swipe_24");
            }
        }
        internal static System.Drawing.Bitmap Swipe_32 {
            get {
                return GetResourceBmp("Swipe_32");
            }
        }
        internal static System.Drawing.Bitmap Swipe_48 {
            get {
                return GetResourceBmp("Swipe_48");
            }
        }
        internal static System.Drawing.Bitmap Swipe_64 {
            get {
                return GetResourceBmp("Swipe_64");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_128 {
            get {
                return GetResourceBmp("flag_outline_128");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_16 {
            get {
                return GetResourceBmp("flag_outline_16");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_20 {
            get {
                return GetResourceBmp("flag_outline_20");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_24 {
            get {
                return GetResourceBmp("flag_outline_24");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_32 {
            get {
                return GetResourceBmp("flag_outline_32");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_48 {
            get {
                return GetResourceBmp("flag_outline_48");
            }
        }
        internal static System.Drawing.Bitmap flag_outline_64 {
            get {
                return GetResourceBmp("flag_outline_64");
            }
        }
        internal static System.Drawing.Bitmap Avatar_128 {
            get {
                return GetResourceBmp("Avatar_128");
            }
        }
        internal static System.Drawing.Bitmap Avatar_16 {
            get {
                return GetResourceBmp("Avatar_16");
            }
        }
        internal static System.Drawing.Bitmap Avatar_20 {
            get {
                return GetResourceBmp("Avatar_20");
            }
        }
        internal static System.Drawing.Bitmap Avatar_24 {
            get {
                return GetResourceBmp("Avatar_24");
            }
        }
        internal static System.Drawing.Bitmap Avatar_32 {
            get {
                return GetResourceBmp("Avatar_32");
            }
        }
        internal static System.Drawing.Bitmap Avatar_48 {
            get {
                return GetResourceBmp("Avatar_48");
            }
        }
        internal static System.Drawing.Bitmap Avatar_64 {
            get {
                return GetResourceBmp("Avatar_64");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_128 {
            get {
                return GetResourceBmp("Tick_green_128");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_16 {
            get {
                return GetResourceBmp("Tick_green_16");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_20 {
            get {
                return GetResourceBmp("Tick_green_20");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_24 {
            get {
                return GetResourceBmp("Tick_green_24");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_32 {
            get {
                return GetResourceBmp("Tick_green_32");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_48 {
            get {
                return GetResourceBmp("Tick_green_48");
            }
        }
        internal static System.Drawing.Bitmap Tick_green_64 {
            get {
                return GetResourceBmp("Tick_green_64");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_128 {
            get {
                return GetResourceBmp("Tick_gray_128");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_16 {
            get {
                return GetResourceBmp("Tick_gray_16");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_20 {
            get {
                return GetResourceBmp("Tick_gray_20");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_24 {
            get {
                return GetResourceBmp("Tick_gray_24");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_32 {
            get {
                return GetResourceBmp("Tick_gray_32");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_48 {
            get {
                return GetResourceBmp("Tick_gray_48");
            }
        }
        internal static System.Drawing.Bitmap Tick_gray_64 {
            get {
                return GetResourceBmp("Tick_gray_64");
            }
        }
        internal static System.Drawing.Bitmap Uploading_128 {
            get {
                return GetResourceBmp("Uploading_128");
            }
        }
        internal static System.Drawing.Bitmap Uploading_16 {
            get {
                return GetResourceBmp("Uploading_16");
            }
        }
        internal static System.Drawing.Bitmap Uploading_20 {
            get {
                return GetResourceBmp("Uploading_20");
            }
        }
        internal static System.Drawing.Bitmap Uploading_24 {
            get {
                return GetResourceBmp("Uploading_24");
            }
        }
        internal static System.Drawing.Bitmap Uploading_32 {
            get {
                return GetResourceBmp("Uploading_32");
            }
        }
        internal static System.Drawing.Bitmap Uploading_48 {
            get {
                return GetResourceBmp("Uploading_48");
            }
        }
        internal static System.Drawing.Bitmap Uploading_64 {
            get {
                return GetResourceBmp("Uploading_64");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_128 {
            get {
                return GetResourceBmp("Move_Mail_128");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_16 {
            get {
                return GetResourceBmp("Move_Mail_16");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_20 {
            get {
                return GetResourceBmp("Move_Mail_20");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_24 {
            get {
                return GetResourceBmp("Move_Mail_24");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_32 {
            get {
                return GetResourceBmp("Move_Mail_32");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_48 {
            get {
                return GetResourceBmp("Move_Mail_48");
            }
        }
        internal static System.Drawing.Bitmap Move_Mail_64 {
            get {
                return GetResourceBmp("Move_Mail_64");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_128 {
            get {
                return GetResourceBmp("Shortcut_128");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_16 {
            get {
                return GetResourceBmp("Shortcut_16");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_20 {
            get {
                return GetResourceBmp("Shortcut_20");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_24 {
            get {
                return GetResourceBmp("Shortcut_24");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_32 {
            get {
                return GetResourceBmp("Shortcut_32");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_48 {
            get {
                return GetResourceBmp("Shortcut_48");
            }
        }
        internal static System.Drawing.Bitmap Shortcut_64 {
            get {
                return GetResourceBmp("Shortcut_64");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_128 {
            get {
                return GetResourceBmp("AddSubject_128");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_16 {
            get {
                return GetResourceBmp("AddSubject_16");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_20 {
            get {
                return GetResourceBmp("AddSubject_20");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_24 {
            get {
                return GetResourceBmp("AddSubject_24");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_32 {
            get {
                return GetResourceBmp("AddSubject_32");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_48 {
            get {
                return GetResourceBmp("AddSubject_48");
            }
        }
        internal static System.Drawing.Bitmap AddSubject_64 {
            get {
                return GetResourceBmp("AddSubject_64");
            }
        }
        internal static System.Drawing.Bitmap Doublearrow_down_ {
            get {
                return GetResourceBmp("Doublearrow_down_");
            }
        }
        internal static System.Drawing.Bitmap Doublearrow_down_128 {
            get {
                return GetResourceBmp("Doublearrow_down_128");
            }
        }
        internal static System.Drawing.Bitmap Doublearrow_down_20 {
            get {
                return GetResourceBmp("Doublearrow_down_20");
            }
        }
        internal static System.Drawing.Bitmap Doublearrow_down_24 {
            get {
                return GetResourceBmp("Doublearrow_down_24");
            }
        }
        internal static System.Drawing.Bitmap Doublearrow_down_32 {
            get {
                return GetResourceBmp("Doublearrow_down_32");
            }
        }
    }
}
