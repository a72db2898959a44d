namespace MailClient {
    internal partial class Resources_MultiResImages {

        internal static System.Drawing.Bitmap DismissAll_20 {
            get {
                return GetResourceBmp("DismissAll_20");
            }
        }

        internal static System.Drawing.Bitmap DismissAll_24 {
            get {
                return GetResourceBmp("DismissAll_24");
            }
        }

        internal static System.Drawing.Bitmap DismissAll_32 {
            get {
                return GetResourceBmp("DismissAll_32");
            }
        }

        internal static System.Drawing.Bitmap DismissAll_48 {
            get {
                return GetResourceBmp("DismissAll_48");
            }
        }

        internal static System.Drawing.Bitmap DismissAll_64 {
            get {
                return GetResourceBmp("DismissAll_64");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_128 {
            get {
                return GetResourceBmp("SelectAll_128");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_16 {
            get {
                return GetResourceBmp("SelectAll_16");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_20 {
            get {
                return GetResourceBmp("SelectAll_20");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_24 {
            get {
                return GetResourceBmp("SelectAll_24");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_32 {
            get {
                return GetResourceBmp("SelectAll_32");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_48 {
            get {
                return GetResourceBmp("SelectAll_48");
            }
        }

        internal static System.Drawing.Bitmap SelectAll_64 {
            get {
                return GetResourceBmp("SelectAll_64");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_128 {
            get {
                return GetResourceBmp("UnselectAll_128");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_16 {
            get {
                return GetResourceBmp("UnselectAll_16");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_20 {
            get {
                return GetResourceBmp("UnselectAll_20");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_24 {
            get {
                return GetResourceBmp("UnselectAll_24");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_32 {
            get {
                return GetResourceBmp("UnselectAll_32");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_48 {
            get {
                return GetResourceBmp("UnselectAll_48");
            }
        }

        internal static System.Drawing.Bitmap UnselectAll_64 {
            get {
                return GetResourceBmp("UnselectAll_64");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_128 {
            get {
                return GetResourceBmp("Tag_outline_128");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_16 {
            get {
                return GetResourceBmp("Tag_outline_16");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_20 {
            get {
                return GetResourceBmp("Tag_outline_20");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_24 {
            get {
                return GetResourceBmp("Tag_outline_24");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_32 {
            get {
                return GetResourceBmp("Tag_outline_32");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_48 {
            get {
                return GetResourceBmp("Tag_outline_48");
            }
        }

        internal static System.Drawing.Bitmap Tag_outline_64 {
            get {
                return GetResourceBmp("Tag_outline_64");
            }
        }

        internal static System.Drawing.Bitmap account_policies_128 {
            get {
                return GetResourceBmp("account policies_128");
            }
        }

        internal static System.Drawing.Bitmap account_policies_16 {
            get {
                return GetResourceBmp("account policies_16");
            }
        }

        internal static System.Drawing.Bitmap account_policies_20 {
            get {
                return GetResourceBmp("account policies_20");
            }
        }

        internal static System.Drawing.Bitmap account_policies_24 {
            get {
                return GetResourceBmp("account policies_24");
            }
        }

        internal static System.Drawing.Bitmap account_policies_32 {
            get {
                return GetResourceBmp("account policies_32");
            }
        }

        internal static System.Drawing.Bitmap account_policies_48 {
            get {
                return GetResourceBmp("account policies_48");
            }
        }

        internal static System.Drawing.Bitmap account_policies_64 {
            get {
                return GetResourceBmp("account policies_64");
            }
        }

        internal static System.Drawing.Bitmap backup_128 {
            get {
                return GetResourceBmp("backup_128");
            }
        }

        internal static System.Drawing.Bitmap backup_16 {
            get {
                return GetResourceBmp("backup_16");
            }
        }

        internal static System.Drawing.Bitmap backup_20 {
            get {
                return GetResourceBmp("backup_20");
            }
        }

        internal static System.Drawing.Bitmap backup_24 {
            get {
                return GetResourceBmp("backup_24");
            }
        }

        internal static System.Drawing.Bitmap backup_32 {
            get {
                return GetResourceBmp("backup_32");
            }
        }

        internal static System.Drawing.Bitmap backup_48 {
            get {
                return GetResourceBmp("backup_48");
            }
        }

        internal static System.Drawing.Bitmap backup_64 {
            get {
                return GetResourceBmp("backup_64");
            }
        }

        internal static System.Drawing.Bitmap confirmation_128 {
            get {
                return GetResourceBmp("confirmation_128");
            }
        }

        internal static System.Drawing.Bitmap confirmation_16 {
            get {
                return GetResourceBmp("confirmation_16");
            }
        }

        internal static System.Drawing.Bitmap confirmation_20 {
            get {
                return GetResourceBmp("confirmation_20");
            }
        }

        internal static System.Drawing.Bitmap confirmation_24 {
            get {
                return GetResourceBmp("confirmation_24");
            }
        }

        internal static System.Drawing.Bitmap confirmation_32 {
            get {
                return GetResourceBmp("confirmation_32");
            }
        }

        internal static System.Drawing.Bitmap confirmation_48 {
            get {
                return GetResourceBmp("confirmation_48");
            }
        }

        internal static System.Drawing.Bitmap confirmation_64 {
            get {
                return GetResourceBmp("confirmation_64");
            }
        }

        internal static System.Drawing.Bitmap general_128 {
            get {
                return GetResourceBmp("general_128");
            }
        }

        internal static System.Drawing.Bitmap general_16 {
            get {
                return GetResourceBmp("general_16");
            }
        }

        internal static System.Drawing.Bitmap general_20 {
            get {
                return GetResourceBmp("general_20");
            }
        }

        internal static System.Drawing.Bitmap general_24 {
            get {
                return GetResourceBmp("general_24");
            }
        }

        internal static System.Drawing.Bitmap general_32 {
            get {
                return GetResourceBmp("general_32");
            }
        }

        internal static System.Drawing.Bitmap general_48 {
            get {
                return GetResourceBmp("general_48");
            }
        }

        internal static System.Drawing.Bitmap general_64 {
            get {
                return GetResourceBmp("general_64");
            }
        }

        internal static System.Drawing.Bitmap layout_128 {
            get {
                return GetResourceBmp("layout_128");
            }
        }

        internal static System.Drawing.Bitmap layout_16 {
            get {
                return GetResourceBmp("layout_16");
            }
        }

        internal static System.Drawing.Bitmap layout_20 {
            get {
                return GetResourceBmp("layout_20");
            }
        }

        internal static System.Drawing.Bitmap layout_24 {
            get {
                return GetResourceBmp("layout_24");
            }
        }

        internal static System.Drawing.Bitmap layout_32 {
            get {
                return GetResourceBmp("layout_32");
            }
        }

        internal static System.Drawing.Bitmap layout_48 {
            get {
                return GetResourceBmp("layout_48");
            }
        }

        internal static System.Drawing.Bitmap layout_64 {
            get {
                return GetResourceBmp("layout_64");
            }
        }

        internal static System.Drawing.Bitmap logging_128 {
            get {
                return GetResourceBmp("logging_128");
            }
        }

        internal static System.Drawing.Bitmap logging_16 {
            get {
                return GetResourceBmp("logging_16");
            }
        }

        internal static System.Drawing.Bitmap logging_20 {
            get {
                return GetResourceBmp("logging_20");
            }
        }

        internal static System.Drawing.Bitmap logging_24 {
            get {
                return GetResourceBmp("logging_24");
            }
        }

        internal static System.Drawing.Bitmap logging_32 {
            get {
                return GetResourceBmp("logging_32");
            }
        }

        internal static System.Drawing.Bitmap logging_48 {
            get {
                return GetResourceBmp("logging_48");
            }
        }

        internal static System.Drawing.Bitmap logging_64 {
            get {
                return GetResourceBmp("logging_64");
            }
        }

        internal static System.Drawing.Bitmap storage_128 {
            get {
                return GetResourceBmp("storage_128");
            }
        }

        internal static System.Drawing.Bitmap storage_16 {
            get {
                return GetResourceBmp("storage_16");
            }
        }

        internal static System.Drawing.Bitmap storage_20 {
            get {
                return GetResourceBmp("storage_20");
            }
        }

        internal static System.Drawing.Bitmap storage_24 {
            get {
                return GetResourceBmp("storage_24");
            }
        }

        internal static System.Drawing.Bitmap storage_32 {
            get {
                return GetResourceBmp("storage_32");
            }
        }

        internal static System.Drawing.Bitmap storage_48 {
            get {
                return GetResourceBmp("storage_48");
            }
        }

        internal static System.Drawing.Bitmap storage_64 {
            get {
                return GetResourceBmp("storage_64");
            }
        }

        internal static System.Drawing.Bitmap themes_128 {
            get {
                return GetResourceBmp("themes_128");
            }
        }

        internal static System.Drawing.Bitmap themes_16 {
            get {
                return GetResourceBmp("themes_16");
            }
        }

        internal static System.Drawing.Bitmap themes_20 {
            get {
                return GetResourceBmp("themes_20");
            }
        }

        internal static System.Drawing.Bitmap themes_24 {
            get {
                return GetResourceBmp("themes_24");
            }
        }

        internal static System.Drawing.Bitmap themes_32 {
            get {
                return GetResourceBmp("themes_32");
            }
        }

        internal static System.Drawing.Bitmap themes_48 {
            get {
                return GetResourceBmp("themes_48");
            }
        }

        internal static System.Drawing.Bitmap themes_64 {
            get {
                return GetResourceBmp("themes_64");
            }
        }

        internal static System.Drawing.Bitmap toolbar_128 {
            get {
                return GetResourceBmp("toolbar_128");
            }
        }

        internal static System.Drawing.Bitmap toolbar_16 {
            get {
                return GetResourceBmp("toolbar_16");
            }
        }

        internal static System.Drawing.Bitmap toolbar_20 {
            get {
                return GetResourceBmp("toolbar_20");
            }
        }

        internal static System.Drawing.Bitmap toolbar_24 {
            get {
                return GetResourceBmp("toolbar_24");
            }
        }

        internal static System.Drawing.Bitmap toolbar_32 {
            get {
                return GetResourceBmp("toolbar_32");
            }
        }

        internal static System.Drawing.Bitmap toolbar_48 {
            get {
                return GetResourceBmp("toolbar_48");
            }
        }

        internal static System.Drawing.Bitmap toolbar_64 {
            get {
                return GetResourceBmp("toolbar_64");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_128 {
            get {
                return GetResourceBmp("privacy policy_128");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_16 {
            get {
                return GetResourceBmp("privacy policy_16");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_20 {
            get {
                return GetResourceBmp("privacy policy_20");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_24 {
            get {
                return GetResourceBmp("privacy policy_24");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_32 {
            get {
                return GetResourceBmp("privacy policy_32");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_48 {
            get {
                return GetResourceBmp("privacy policy_48");
            }
        }

        internal static System.Drawing.Bitmap privacy_policy_64 {
            get {
                return GetResourceBmp("privacy policy_64");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_128 {
            get {
                return GetResourceBmp("watch_outline_128");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_16 {
            get {
                return GetResourceBmp("watch_outline_16");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_20 {
            get {
                return GetResourceBmp("watch_outline_20");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_24 {
            get {
                return GetResourceBmp("watch_outline_24");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_32 {
            get {
                return GetResourceBmp("watch_outline_32");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_48 {
            get {
                return GetResourceBmp("watch_outline_48");
            }
        }

        internal static System.Drawing.Bitmap watch_outline_64 {
            get {
                return GetResourceBmp("watch_outline_64");
            }
        }

        internal static System.Drawing.Bitmap appearance_128 {
            get {
                return GetResourceBmp("appearance_128");
            }
        }

        internal static System.Drawing.Bitmap appearance_16 {
            get {
                return GetResourceBmp("appearance_16");
            }
        }

        internal static System.Drawing.Bitmap appearance_20 {
            get {
                return GetResourceBmp("appearance_20");
            }
        }

        internal static System.Drawing.Bitmap appearance_24 {
            get {
                return GetResourceBmp("appearance_24");
            }
        }

        internal static System.Drawing.Bitmap appearance_32 {
            get {
                return GetResourceBmp("appearance_32");
            }
        }

        internal static System.Drawing.Bitmap appearance_48 {
            get {
                return GetResourceBmp("appearance_48");
            }
        }

        internal static System.Drawing.Bitmap appearance_64 {
            get {
                return GetResourceBmp("appearance_64");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_128 {
            get {
                return GetResourceBmp("SmarterMail_128");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_16 {
            get {
                return GetResourceBmp("SmarterMail_16");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_20 {
            get {
                return GetResourceBmp("SmarterMail_20");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_24 {
            get {
                return GetResourceBmp("SmarterMail_24");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_32 {
            get {
                return GetResourceBmp("SmarterMail_32");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_48 {
            get {
                return GetResourceBmp("SmarterMail_48");
            }
        }

        internal static System.Drawing.Bitmap SmarterMail_64 {
            get {
                return GetResourceBmp("SmarterMail_64");
            }
        }

        internal static System.Drawing.Bitmap duplicate_128 {
            get {
                return GetResourceBmp("duplicate_128");
            }
        }

        internal static System.Drawing.Bitmap duplicate_16 {
            get {
                return GetResourceBmp("duplicate_16");
            }
        }

        internal static System.Drawing.Bitmap duplicate_20 {
            get {
                return GetResourceBmp("duplicate_20");
            }
        }

        internal static System.Drawing.Bitmap duplicate_24 {
            get {
                return GetResourceBmp("duplicate_24");
            }
        }

        internal static System.Drawing.Bitmap duplicate_32 {
            get {
                return GetResourceBmp("duplicate_32");
            }
        }

        internal static System.Drawing.Bitmap duplicate_48 {
            get {
                return GetResourceBmp("duplicate_48");
            }
        }

        internal static System.Drawing.Bitmap duplicate_64 {
            get {
                return GetResourceBmp("duplicate_64");
            }
        }

        internal static System.Drawing.Bitmap weather_128 {
            get {
                return GetResourceBmp("weather_128");
            }
        }

        internal static System.Drawing.Bitmap weather_16 {
            get {
                return GetResourceBmp("weather_16");
            }
        }

        internal static System.Drawing.Bitmap weather_20 {
            get {
                return GetResourceBmp("weather_20");
            }
        }

        internal static System.Drawing.Bitmap weather_24 {
            get {
                return GetResourceBmp("weather_24");
            }
        }

        internal static System.Drawing.Bitmap weather_32 {
            get {
                return GetResourceBmp("weather_32");
            }
        }

        internal static System.Drawing.Bitmap weather_48 {
            get {
                return GetResourceBmp("weather_48");
            }
        }

        internal static System.Drawing.Bitmap weather_64 {
            get {
                return GetResourceBmp("weather_64");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_128 {
            get {
                return GetResourceBmp("LeitzCloud_128");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_16 {
            get {
                return GetResourceBmp("LeitzCloud_16");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_20 {
            get {
                return GetResourceBmp("LeitzCloud_20");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_24 {
            get {
                return GetResourceBmp("LeitzCloud_24");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_32 {
            get {
                return GetResourceBmp("LeitzCloud_32");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_48 {
            get {
                return GetResourceBmp("LeitzCloud_48");
            }
        }

        internal static System.Drawing.Bitmap LeitzCloud_64 {
            get {
                return GetResourceBmp("LeitzCloud_64");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_128 {
            get {
                return GetResourceBmp("vboxxCloud_128");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_16 {
            get {
                return GetResourceBmp("vboxxCloud_16");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_20 {
            get {
                return GetResourceBmp("vboxxCloud_20");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_24 {
            get {
                return GetResourceBmp("vboxxCloud_24");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_32 {
            get {
                return GetResourceBmp("vboxxCloud_32");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_48 {
            get {
                return GetResourceBmp("vboxxCloud_48");
            }
        }

        internal static System.Drawing.Bitmap vboxxCloud_64 {
            get {
                return GetResourceBmp("vboxxCloud_64");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_128 {
            get {
                return GetResourceBmp("NextcloudTalk_128");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_16 {
            get {
                return GetResourceBmp("NextcloudTalk_16");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_20 {
            get {
                return GetResourceBmp("NextcloudTalk_20");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_24 {
            get {
                return GetResourceBmp("NextcloudTalk_24");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_32 {
            get {
                return GetResourceBmp("NextcloudTalk_32");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_48 {
            get {
                return GetResourceBmp("NextcloudTalk_48");
            }
        }

        internal static System.Drawing.Bitmap NextcloudTalk_64 {
            get {
                return GetResourceBmp("NextcloudTalk_64");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_128 {
            get {
                return GetResourceBmp("QuickAction_128");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_16 {
            get {
                return GetResourceBmp("QuickAction_16");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_20 {
            get {
                return GetResourceBmp("QuickAction_20");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_24 {
            get {
                return GetResourceBmp("QuickAction_24");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_32 {
            get {
                return GetResourceBmp("QuickAction_32");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_48 {
            get {
                return GetResourceBmp("QuickAction_48");
            }
        }

        internal static System.Drawing.Bitmap QuickAction_64 {
            get {
                return GetResourceBmp("QuickAction_64");
            }
        }

        internal static System.Drawing.Bitmap Template_128 {
            get {
                return GetResourceBmp("Template_128");
            }
        }

        internal static System.Drawing.Bitmap Template_16 {
            get {
                return GetResourceBmp("Template_16");
            }
        }

        internal static System.Drawing.Bitmap Template_20 {
            get {
                return GetResourceBmp("Template_20");
            }
        }

        internal static System.Drawing.Bitmap Template_24 {
            get {
                return GetResourceBmp("Template_24");
            }
        }

        internal static System.Drawing.Bitmap Template_32 {
            get {
                return GetResourceBmp("Template_32");
            }
        }

        internal static System.Drawing.Bitmap Template_48 {
            get {
                return GetResourceBmp("Template_48");
            }
        }

        internal static System.Drawing.Bitmap Template_64 {
            get {
                return GetResourceBmp("Template_64");
            }
        }

        internal static System.Drawing.Bitmap AI_128 {
            get {
                return GetResourceBmp("AI_128");
            }
        }

        internal static System.Drawing.Bitmap AI_16 {
            get {
                return GetResourceBmp("AI_16");
            }
        }

        internal static System.Drawing.Bitmap AI_20 {
            get {
                return GetResourceBmp("AI_20");
            }
        }

        internal static System.Drawing.Bitmap AI_24 {
            get {
                return GetResourceBmp("AI_24");
            }
        }

        internal static System.Drawing.Bitmap AI_32 {
            get {
                return GetResourceBmp("AI_32");
            }
        }

        internal static System.Drawing.Bitmap AI_48 {
            get {
                return GetResourceBmp("AI_48");
            }
        }

        internal static System.Drawing.Bitmap AI_64 {
            get {
                return GetResourceBmp("AI_64");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_128 {
            get {
                return GetResourceBmp("DirectMessages_128");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_16 {
            get {
                return GetResourceBmp("DirectMessages_16");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_20 {
            get {
                return GetResourceBmp("DirectMessages_20");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_24 {
            get {
                return GetResourceBmp("DirectMessages_24");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_32 {
            get {
                return GetResourceBmp("DirectMessages_32");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_48 {
            get {
                return GetResourceBmp("DirectMessages_48");
            }
        }

        internal static System.Drawing.Bitmap DirectMessages_64 {
            get {
                return GetResourceBmp("DirectMessages_64");
            }
        }

        internal static System.Drawing.Bitmap Mention_128 {
            get {
                return GetResourceBmp("Mention_128");
            }
        }

        internal static System.Drawing.Bitmap Mention_16 {
            get {
                return GetResourceBmp("Mention_16");
            }
        }

        internal static System.Drawing.Bitmap Mention_20 {
            get {
                return GetResourceBmp("Mention_20");
            }
        }

        internal static System.Drawing.Bitmap Mention_24 {
            get {
                return GetResourceBmp("Mention_24");
            }
        }

        internal static System.Drawing.Bitmap Mention_32 {
            get {
                return GetResourceBmp("Mention_32");
            }
        }

        internal static System.Drawing.Bitmap Mention_48 {
            get {
                return GetResourceBmp("Mention_48");
            }
        }

        internal static System.Drawing.Bitmap Mention_64 {
            get {
                return GetResourceBmp("Mention_64");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_128 {
            get {
                return GetResourceBmp("MultiConversations_128");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_16 {
            get {
                return GetResourceBmp("MultiConversations_16");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_20 {
            get {
                return GetResourceBmp("MultiConversations_20");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_24 {
            get {
                return GetResourceBmp("MultiConversations_24");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_32 {
            get {
                return GetResourceBmp("MultiConversations_32");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_48 {
            get {
                return GetResourceBmp("MultiConversations_48");
            }
        }

        internal static System.Drawing.Bitmap MultiConversations_64 {
            get {
                return GetResourceBmp("MultiConversations_64");
            }
        }

        internal static System.Drawing.Bitmap Threads_128 {
            get {
                return GetResourceBmp("Threads_128");
            }
        }

        internal static System.Drawing.Bitmap Threads_16 {
            get {
                return GetResourceBmp("Threads_16");
            }
        }

        internal static System.Drawing.Bitmap Threads_20 {
            get {
                return GetResourceBmp("Threads_20");
            }
        }

        internal static System.Drawing.Bitmap Threads_24 {
            get {
                return GetResourceBmp("Threads_24");
            }
        }

        internal static System.Drawing.Bitmap Threads_32 {
            get {
                return GetResourceBmp("Threads_32");
            }
        }

        internal static System.Drawing.Bitmap Threads_48 {
            get {
                return GetResourceBmp("Threads_48");
            }
        }

        internal static System.Drawing.Bitmap Threads_64 {
            get {
                return GetResourceBmp("Threads_64");
            }
        }

        internal static System.Drawing.Bitmap Topic_128 {
            get {
                return GetResourceBmp("Topic_128");
            }
        }

        internal static System.Drawing.Bitmap Topic_16 {
            get {
                return GetResourceBmp("Topic_16");
            }
        }

        internal static System.Drawing.Bitmap Topic_20 {
            get {
                return GetResourceBmp("Topic_20");
            }
        }

        internal static System.Drawing.Bitmap Topic_24 {
            get {
                return GetResourceBmp("Topic_24");
            }
        }

        internal static System.Drawing.Bitmap Topic_32 {
            get {
                return GetResourceBmp("Topic_32");
            }
        }

        internal static System.Drawing.Bitmap Topic_48 {
            get {
                return GetResourceBmp("Topic_48");
            }
        }

        internal static System.Drawing.Bitmap Topic_64 {
            get {
                return GetResourceBmp("Topic_64");
            }
        }

        internal static System.Drawing.Bitmap Share_128 {
            get {
                return GetResourceBmp("Share_128");
            }
        }

        internal static System.Drawing.Bitmap Share_16 {
            get {
                return GetResourceBmp("Share_16");
            }
        }

        internal static System.Drawing.Bitmap Share_20 {
            get {
                return GetResourceBmp("Share_20");
            }
        }

        internal static System.Drawing.Bitmap Share_24 {
            get {
                return GetResourceBmp("Share_24");
            }
        }

        internal static System.Drawing.Bitmap Share_32 {
            get {
                return GetResourceBmp("Share_32");
            }
        }

        internal static System.Drawing.Bitmap Share_48 {
            get {
                return GetResourceBmp("Share_48");
            }
        }

        internal static System.Drawing.Bitmap Share_64 {
            get {
                return GetResourceBmp("Share_64");
            }
        }

        internal static System.Drawing.Bitmap Leave_128 {
            get {
                return GetResourceBmp("Leave_128");
            }
        }

        internal static System.Drawing.Bitmap Leave_16 {
            get {
                return GetResourceBmp("Leave_16");
            }
        }

        internal static System.Drawing.Bitmap Leave_20 {
            get {
                return GetResourceBmp("Leave_20");
            }
        }

        internal static System.Drawing.Bitmap Leave_24 {
            get {
                return GetResourceBmp("Leave_24");
            }
        }

        internal static System.Drawing.Bitmap Leave_32 {
            get {
                return GetResourceBmp("Leave_32");
            }
        }

        internal static System.Drawing.Bitmap Leave_48 {
            get {
                return GetResourceBmp("Leave_48");
            }
        }

        internal static System.Drawing.Bitmap Leave_64 {
            get {
                return GetResourceBmp("Leave_64");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_128 {
            get {
                return GetResourceBmp("Strikeout_128");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_16 {
            get {
                return GetResourceBmp("Strikeout_16");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_20 {
            get {
                return GetResourceBmp("Strikeout_20");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_24 {
            get {
                return GetResourceBmp("Strikeout_24");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_32 {
            get {
                return GetResourceBmp("Strikeout_32");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_48 {
            get {
                return GetResourceBmp("Strikeout_48");
            }
        }

        internal static System.Drawing.Bitmap Strikeout_64 {
            get {
                return GetResourceBmp("Strikeout_64");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_128 {
            get {
                return GetResourceBmp("ThreadView_128");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_16 {
            get {
                return GetResourceBmp("ThreadView_16");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_20 {
            get {
                return GetResourceBmp("ThreadView_20");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_24 {
            get {
                return GetResourceBmp("ThreadView_24");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_32 {
            get {
                return GetResourceBmp("ThreadView_32");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_48 {
            get {
                return GetResourceBmp("ThreadView_48");
            }
        }

        internal static System.Drawing.Bitmap ThreadView_64 {
            get {
                return GetResourceBmp("ThreadView_64");
            }
        }

        internal static System.Drawing.Bitmap Shorten_128 {
            get {
                return GetResourceBmp("Shorten_128");
            }
        }

        internal static System.Drawing.Bitmap Shorten_16 {
            get {
                return GetResourceBmp("Shorten_16");
            }
        }

        internal static System.Drawing.Bitmap Shorten_20 {
            get {
                return GetResourceBmp("Shorten_20");
            }
        }

        internal static System.Drawing.Bitmap Shorten_24 {
            get {
                return GetResourceBmp("Shorten_24");
            }
        }

        internal static System.Drawing.Bitmap Shorten_32 {
            get {
                return GetResourceBmp("Shorten_32");
            }
        }

        internal static System.Drawing.Bitmap Shorten_48 {
            get {
                return GetResourceBmp("Shorten_48");
            }
        }

        internal static System.Drawing.Bitmap Shorten_64 {
            get {
                return GetResourceBmp("Shorten_64");
            }
        }

        internal static System.Drawing.Bitmap Send_later_128 {
            get {
                return GetResourceBmp("Send_later_128");
            }
        }

        internal static System.Drawing.Bitmap Send_later_16 {
            get {
                return GetResourceBmp("Send_later_16");
            }
        }
    }
}
