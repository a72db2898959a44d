namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class MultiResImages
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal MultiResImages()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.MultiResImages", typeof(MultiResImages).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		set => resourceCulture = value;
	}

	internal static global::System.Drawing.Bitmap account_policies_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_128", resourceCulture);
	internal static global::System.Drawing.Bitmap account_policies_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_16", resourceCulture);
	internal static global::System.Drawing.Bitmap account_policies_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_20", resourceCulture);
	internal static global::System.Drawing.Bitmap account_policies_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_24", resourceCulture);
	internal static global::System.Drawing.Bitmap account_policies_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_32", resourceCulture);
	internal static global::System.Drawing.Bitmap account_policies_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_48", resourceCulture);
	internal static global::System.Drawing.Bitmap account_policies_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("account_policies_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_Cc_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_Cc_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_ReplyTo_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_ReplyTo_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Add_To_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add_To_64", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_128", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_16", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_20", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_24", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_32", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_48", resourceCulture);
	internal static global::System.Drawing.Bitmap AddSubject_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddSubject_64", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_128", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_16", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_20", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_24", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_32", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_48", resourceCulture);
	internal static global::System.Drawing.Bitmap appearance_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("appearance_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Avatar_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Avatar_64", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_128", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_16", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_20", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_24", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_32", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_48", resourceCulture);
	internal static global::System.Drawing.Bitmap backup_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("backup_64", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_128", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_16", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_20", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_24", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_32", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_48", resourceCulture);
	internal static global::System.Drawing.Bitmap confirmation_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("confirmation_64", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_128", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_16", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_20", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_24", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_32", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_48", resourceCulture);
	internal static global::System.Drawing.Bitmap DismissAll_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DismissAll_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_ => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_down_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_down_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Doublearrow_up_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Doublearrow_up_64", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_128", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_16", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_20", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_24", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_32", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_48", resourceCulture);
	internal static global::System.Drawing.Bitmap flag_outline_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("flag_outline_64", resourceCulture);
	internal static global::System.Drawing.Bitmap general_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_128", resourceCulture);
	internal static global::System.Drawing.Bitmap general_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_16", resourceCulture);
	internal static global::System.Drawing.Bitmap general_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_20", resourceCulture);
	internal static global::System.Drawing.Bitmap general_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_24", resourceCulture);
	internal static global::System.Drawing.Bitmap general_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_32", resourceCulture);
	internal static global::System.Drawing.Bitmap general_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_48", resourceCulture);
	internal static global::System.Drawing.Bitmap general_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("general_64", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_128", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_16", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_20", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_24", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_32", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_48", resourceCulture);
	internal static global::System.Drawing.Bitmap layout_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("layout_64", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_128", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_16", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_20", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_24", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_32", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_48", resourceCulture);
	internal static global::System.Drawing.Bitmap logging_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("logging_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Move_Mail_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Move_Mail_64", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_128", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_16", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_20", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_24", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_32", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_48", resourceCulture);
	internal static global::System.Drawing.Bitmap MultiSelect_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("MultiSelect_64", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_128", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_16", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_20", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_24", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_32", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_48", resourceCulture);
	internal static global::System.Drawing.Bitmap privacy_policy_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("privacy_policy_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Rules_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Rules_64", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_128", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_16", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_20", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_24", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_32", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_48", resourceCulture);
	internal static global::System.Drawing.Bitmap SelectAll_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectAll_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Shortcut_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut_64", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_128", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_16", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_20", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_24", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_32", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_48", resourceCulture);
	internal static global::System.Drawing.Bitmap SmarterMail_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SmarterMail_64", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_128", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_16", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_20", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_24", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_32", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_48", resourceCulture);
	internal static global::System.Drawing.Bitmap SnoozeAll_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SnoozeAll_64", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_128", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_16", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_20", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_24", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_32", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_48", resourceCulture);
	internal static global::System.Drawing.Bitmap storage_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("storage_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Swipe_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Swipe_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Tag_outline_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tag_outline_64", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_128", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_16", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_20", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_24", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_32", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_48", resourceCulture);
	internal static global::System.Drawing.Bitmap themes_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("themes_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_gray_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_gray_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Tick_green_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tick_green_64", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_128", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_16", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_20", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_24", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_32", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_48", resourceCulture);
	internal static global::System.Drawing.Bitmap toolbar_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolbar_64", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_128", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_16", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_20", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_24", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_32", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_48", resourceCulture);
	internal static global::System.Drawing.Bitmap UnselectAll_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnselectAll_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Upcoming_Event_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Upcoming_Event_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Uploading_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uploading_64", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_128", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_16", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_20", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_24", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_32", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_48", resourceCulture);
	internal static global::System.Drawing.Bitmap Watch_notreplied_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Watch_notreplied_64", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_128 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_128", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_16", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_20", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_24 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_24", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_32 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_32", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_48", resourceCulture);
	internal static global::System.Drawing.Bitmap watch_outline_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("watch_outline_64", resourceCulture);
}
