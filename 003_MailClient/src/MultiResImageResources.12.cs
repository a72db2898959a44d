using MailClient.Common.UI.ImageList;
using MultiResImages = MailClient.Resources_MultiResImages;

namespace MailClient
{
	/// <summary>
	/// Each property builds its list on first read and keeps it in a static field. Every later
	/// read, from any screen, gets that same instance for the life of the process, so a caller that
	/// changes a returned list changes it for all other users. ImageList here is the type from
	/// MailClient.Common.UI.ImageList, so its members follow that library.
	/// </summary>
	public static partial class MultiResImageResources
	{
		/// <summary>
		/// A null field means the list has not been built yet. Nothing ever resets these fields, so
		/// each list is built at most once per reader that finds it null.
		/// </summary>
#if false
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
#endif

		public static ImageList SnoozeAll
		{
			get
			{
				// The null check is the only guard. A list is built the first time this property
				// is read, never at type load.
				if (_snoozeAll == null)
				{
					// The field is assigned before any image is added. Any code that reads the
					// field while the adds below are still running sees a list with fewer than
					// seven sizes.
					_snoozeAll = new ImageList();
					// Each image is passed as a lambda, so the MultiResImages resource is not read
					// here. It is read only when the lambda is invoked. A missing or failing
					// resource therefore surfaces at that later call, not while the list is built.
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_128, ImageListSize.XXL);
					// The size keys map to pixel sizes as follows: 16 is XS, 20 is S, 24 is SM, 32
					// is MD, 48 is L, 64 is XL and 128 is XXL. The 128 entry is added first and
					// the rest follow in ascending order. Every property below uses the same order
					// and mapping, so keep them matched when adding a size.
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_16, ImageListSize.XS);
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_20, ImageListSize.S);
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_24, ImageListSize.SM);
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_32, ImageListSize.MD);
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_48, ImageListSize.L);
					_snoozeAll.AddImage(() => MultiResImages.SnoozeAll_64, ImageListSize.XL);
				}

				return _snoozeAll;
			}
		}

		/// <summary>
		/// This property uses the same build-once pattern and the same seven size keys as
		/// SnoozeAll.
		/// </summary>
		public static ImageList DismissAll
		{
			get
			{
				if (_dismissAll == null)
				{
					_dismissAll = new ImageList();
					_dismissAll.AddImage(() => MultiResImages.DismissAll_128, ImageListSize.XXL);
					_dismissAll.AddImage(() => MultiResImages.DismissAll_16, ImageListSize.XS);
					_dismissAll.AddImage(() => MultiResImages.DismissAll_20, ImageListSize.S);
					_dismissAll.AddImage(() => MultiResImages.DismissAll_24, ImageListSize.SM);
					_dismissAll.AddImage(() => MultiResImages.DismissAll_32, ImageListSize.MD);
					_dismissAll.AddImage(() => MultiResImages.DismissAll_48, ImageListSize.L);
					_dismissAll.AddImage(() => MultiResImages.DismissAll_64, ImageListSize.XL);
				}

				return _dismissAll;
			}
		}

		public static ImageList SelectAll
		{
			get
			{
				if (_selectAll == null)
				{
					_selectAll = new ImageList();
					_selectAll.AddImage(() => MultiResImages.SelectAll_128, ImageListSize.XXL);
					_selectAll.AddImage(() => MultiResImages.SelectAll_16, ImageListSize.XS);
					_selectAll.AddImage(() => MultiResImages.SelectAll_20, ImageListSize.S);
					_selectAll.AddImage(() => MultiResImages.SelectAll_24, ImageListSize.SM);
					_selectAll.AddImage(() => MultiResImages.SelectAll_32, ImageListSize.MD);
					_selectAll.AddImage(() => MultiResImages.SelectAll_48, ImageListSize.L);
					_selectAll.AddImage(() => MultiResImages.SelectAll_64, ImageListSize.XL);
				}

				return _selectAll;
			}
		}

		public static ImageList UnselectAll
		{
			get
			{
				if (_unselectAll == null)
				{
					_unselectAll = new ImageList();
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_128, ImageListSize.XXL);
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_16, ImageListSize.XS);
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_20, ImageListSize.S);
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_24, ImageListSize.SM);
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_32, ImageListSize.MD);
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_48, ImageListSize.L);
					_unselectAll.AddImage(() => MultiResImages.UnselectAll_64, ImageListSize.XL);
				}

				return _unselectAll;
			}
		}

		/// <summary>
		/// The field name differs in style from the property name, but the pattern is unchanged:
		/// the list is built on first read and then cached.
		/// </summary>
		public static ImageList TagOutline
		{
			get
			{
				if (_tag_outline == null)
				{
					_tag_outline = new ImageList();
					// The resource names in this list start with a capital "Tag_outline". The
					// names must match the generated MultiResImages members exactly, or the code
					// does not compile.
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_128, ImageListSize.XXL);
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_16, ImageListSize.XS);
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_20, ImageListSize.S);
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_24, ImageListSize.SM);
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_32, ImageListSize.MD);
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_48, ImageListSize.L);
					_tag_outline.AddImage(() => MultiResImages.Tag_outline_64, ImageListSize.XL);
				}

				return _tag_outline;
			}
		}

		/// <summary>
		/// From here on, the resource names are lower case, as in account_policies_16. The pixel
		/// suffix must still match the size key passed beside it.
		/// </summary>
		public static ImageList AccountPolicies
		{
			get
			{
				if (_account_policies == null)
				{
					_account_policies = new ImageList();
					// Pairing a resource with the wrong key, for example a _32 image with XS,
					// still compiles. The list would then hand out a wrongly sized image for that
					// slot.
					_account_policies.AddImage(() => MultiResImages.account_policies_128, ImageListSize.XXL);
					_account_policies.AddImage(() => MultiResImages.account_policies_16, ImageListSize.XS);
					_account_policies.AddImage(() => MultiResImages.account_policies_20, ImageListSize.S);
					_account_policies.AddImage(() => MultiResImages.account_policies_24, ImageListSize.SM);
					_account_policies.AddImage(() => MultiResImages.account_policies_32, ImageListSize.MD);
					_account_policies.AddImage(() => MultiResImages.account_policies_48, ImageListSize.L);
					_account_policies.AddImage(() => MultiResImages.account_policies_64, ImageListSize.XL);
				}

				return _account_policies;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping, 16 to XS up to 128 to XXL.
		/// </summary>
		public static ImageList Backup
		{
			get
			{
				if (_backup == null)
				{
					_backup = new ImageList();
					_backup.AddImage(() => MultiResImages.backup_128, ImageListSize.XXL);
					_backup.AddImage(() => MultiResImages.backup_16, ImageListSize.XS);
					_backup.AddImage(() => MultiResImages.backup_20, ImageListSize.S);
					_backup.AddImage(() => MultiResImages.backup_24, ImageListSize.SM);
					_backup.AddImage(() => MultiResImages.backup_32, ImageListSize.MD);
					_backup.AddImage(() => MultiResImages.backup_48, ImageListSize.L);
					_backup.AddImage(() => MultiResImages.backup_64, ImageListSize.XL);
				}

				return _backup;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Confirmation
		{
			get
			{
				if (_confirmation == null)
				{
					_confirmation = new ImageList();
					_confirmation.AddImage(() => MultiResImages.confirmation_128, ImageListSize.XXL);
					_confirmation.AddImage(() => MultiResImages.confirmation_16, ImageListSize.XS);
					_confirmation.AddImage(() => MultiResImages.confirmation_20, ImageListSize.S);
					_confirmation.AddImage(() => MultiResImages.confirmation_24, ImageListSize.SM);
					_confirmation.AddImage(() => MultiResImages.confirmation_32, ImageListSize.MD);
					_confirmation.AddImage(() => MultiResImages.confirmation_48, ImageListSize.L);
					_confirmation.AddImage(() => MultiResImages.confirmation_64, ImageListSize.XL);
				}

				return _confirmation;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList General
		{
			get
			{
				if (_general == null)
				{
					_general = new ImageList();
					_general.AddImage(() => MultiResImages.general_128, ImageListSize.XXL);
					_general.AddImage(() => MultiResImages.general_16, ImageListSize.XS);
					_general.AddImage(() => MultiResImages.general_20, ImageListSize.S);
					_general.AddImage(() => MultiResImages.general_24, ImageListSize.SM);
					_general.AddImage(() => MultiResImages.general_32, ImageListSize.MD);
					_general.AddImage(() => MultiResImages.general_48, ImageListSize.L);
					_general.AddImage(() => MultiResImages.general_64, ImageListSize.XL);
				}

				return _general;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Layout
		{
			get
			{
				if (_layout == null)
				{
					_layout = new ImageList();
					_layout.AddImage(() => MultiResImages.layout_128, ImageListSize.XXL);
					_layout.AddImage(() => MultiResImages.layout_16, ImageListSize.XS);
					_layout.AddImage(() => MultiResImages.layout_20, ImageListSize.S);
					_layout.AddImage(() => MultiResImages.layout_24, ImageListSize.SM);
					_layout.AddImage(() => MultiResImages.layout_32, ImageListSize.MD);
					_layout.AddImage(() => MultiResImages.layout_48, ImageListSize.L);
					_layout.AddImage(() => MultiResImages.layout_64, ImageListSize.XL);
				}

				return _layout;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Logging
		{
			get
			{
				if (_logging == null)
				{
					_logging = new ImageList();
					_logging.AddImage(() => MultiResImages.logging_128, ImageListSize.XXL);
					_logging.AddImage(() => MultiResImages.logging_16, ImageListSize.XS);
					_logging.AddImage(() => MultiResImages.logging_20, ImageListSize.S);
					_logging.AddImage(() => MultiResImages.logging_24, ImageListSize.SM);
					_logging.AddImage(() => MultiResImages.logging_32, ImageListSize.MD);
					_logging.AddImage(() => MultiResImages.logging_48, ImageListSize.L);
					_logging.AddImage(() => MultiResImages.logging_64, ImageListSize.XL);
				}

				return _logging;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Storage
		{
			get
			{
				if (_storage == null)
				{
					_storage = new ImageList();
					_storage.AddImage(() => MultiResImages.storage_128, ImageListSize.XXL);
					_storage.AddImage(() => MultiResImages.storage_16, ImageListSize.XS);
					_storage.AddImage(() => MultiResImages.storage_20, ImageListSize.S);
					_storage.AddImage(() => MultiResImages.storage_24, ImageListSize.SM);
					_storage.AddImage(() => MultiResImages.storage_32, ImageListSize.MD);
					_storage.AddImage(() => MultiResImages.storage_48, ImageListSize.L);
					_storage.AddImage(() => MultiResImages.storage_64, ImageListSize.XL);
				}

				return _storage;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Themes
		{
			get
			{
				if (_themes == null)
				{
					_themes = new ImageList();
					_themes.AddImage(() => MultiResImages.themes_128, ImageListSize.XXL);
					_themes.AddImage(() => MultiResImages.themes_16, ImageListSize.XS);
					_themes.AddImage(() => MultiResImages.themes_20, ImageListSize.S);
					_themes.AddImage(() => MultiResImages.themes_24, ImageListSize.SM);
					_themes.AddImage(() => MultiResImages.themes_32, ImageListSize.MD);
					_themes.AddImage(() => MultiResImages.themes_48, ImageListSize.L);
					_themes.AddImage(() => MultiResImages.themes_64, ImageListSize.XL);
				}

				return _themes;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Toolbar
		{
			get
			{
				if (_toolbar == null)
				{
					_toolbar = new ImageList();
					_toolbar.AddImage(() => MultiResImages.toolbar_128, ImageListSize.XXL);
					_toolbar.AddImage(() => MultiResImages.toolbar_16, ImageListSize.XS);
					_toolbar.AddImage(() => MultiResImages.toolbar_20, ImageListSize.S);
					_toolbar.AddImage(() => MultiResImages.toolbar_24, ImageListSize.SM);
					_toolbar.AddImage(() => MultiResImages.toolbar_32, ImageListSize.MD);
					_toolbar.AddImage(() => MultiResImages.toolbar_48, ImageListSize.L);
					_toolbar.AddImage(() => MultiResImages.toolbar_64, ImageListSize.XL);
				}

				return _toolbar;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList PrivacyPolicy
		{
			get
			{
				if (_privacy_policy == null)
				{
					_privacy_policy = new ImageList();
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_128, ImageListSize.XXL);
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_16, ImageListSize.XS);
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_20, ImageListSize.S);
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_24, ImageListSize.SM);
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_32, ImageListSize.MD);
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_48, ImageListSize.L);
					_privacy_policy.AddImage(() => MultiResImages.privacy_policy_64, ImageListSize.XL);
				}

				return _privacy_policy;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList WatchOutline
		{
			get
			{
				if (_watch_outline == null)
				{
					_watch_outline = new ImageList();
					_watch_outline.AddImage(() => MultiResImages.watch_outline_128, ImageListSize.XXL);
					_watch_outline.AddImage(() => MultiResImages.watch_outline_16, ImageListSize.XS);
					_watch_outline.AddImage(() => MultiResImages.watch_outline_20, ImageListSize.S);
					_watch_outline.AddImage(() => MultiResImages.watch_outline_24, ImageListSize.SM);
					_watch_outline.AddImage(() => MultiResImages.watch_outline_32, ImageListSize.MD);
					_watch_outline.AddImage(() => MultiResImages.watch_outline_48, ImageListSize.L);
					_watch_outline.AddImage(() => MultiResImages.watch_outline_64, ImageListSize.XL);
				}

				return _watch_outline;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping.
		/// </summary>
		public static ImageList Appearance
		{
			get
			{
				if (_appearance == null)
				{
					_appearance = new ImageList();
					_appearance.AddImage(() => MultiResImages.appearance_128, ImageListSize.XXL);
					_appearance.AddImage(() => MultiResImages.appearance_16, ImageListSize.XS);
					_appearance.AddImage(() => MultiResImages.appearance_20, ImageListSize.S);
					_appearance.AddImage(() => MultiResImages.appearance_24, ImageListSize.SM);
					_appearance.AddImage(() => MultiResImages.appearance_32, ImageListSize.MD);
					_appearance.AddImage(() => MultiResImages.appearance_48, ImageListSize.L);
					_appearance.AddImage(() => MultiResImages.appearance_64, ImageListSize.XL);
				}

				return _appearance;
			}
		}

		/// <summary>
		/// This property follows the same pattern and mapping. Its resource names use the
		/// capitalised form that matches the property name.
		/// </summary>
		public static ImageList SmarterMail
		{
			get
			{
				if (_smarterMail == null)
				{
					_smarterMail = new ImageList();
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_128, ImageListSize.XXL);
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_16, ImageListSize.XS);
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_20, ImageListSize.S);
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_24, ImageListSize.SM);
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_32, ImageListSize.MD);
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_48, ImageListSize.L);
					_smarterMail.AddImage(() => MultiResImages.SmarterMail_64, ImageListSize.XL);
				}

				return _smarterMail;
			}
		}
	}
}
