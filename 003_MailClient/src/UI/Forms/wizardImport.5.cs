/*
 * Defines the helper types behind the import wizard. ImportAction turns its group into a localized
 * heading string, while UITargetAccount, UIAccount, UIServiceItem and UIEncodingInfo wrap
 * accounts, services and encodings as list items with a label or image. The enums list the import
 * sources and groupings, and IsBrowserDisplayEncoding lets encodings be checked without a
 * NotSupportedException escaping.
 */
using MailClient.Accounts;
using MailClient.UI.Controls;
using System;
using System.Text;
using MailClient.Resources.Importers;

namespace MailClient.UI.Forms
{
	public partial class wizardImport : BorderlessBaseForm
	{
		/// <summary>
		/// Group holds the resolved heading text, not the ImportGroup value, so callers can use it
		/// directly as a display string.
		/// </summary>
		private class ImportAction
		{
			public string Group { get; private set; }

			public ImportType Type { get; private set; }

			public string Label { get; private set; }

			public ImportAction(ImportGroup group, ImportType type, string label)
			{
				// Only Application maps to the Applications heading; File, or any other value,
				// falls through to Files.
				Group = (group == ImportGroup.Application) ? Importers_base.Applications : Importers_base.Files;
				Type = type;
				Label = label;
			}
		}

        /// <summary>
        /// ToString returns the label, so a list control that calls ToString shows the label rather
        /// than the type name.
        /// </summary>
        public class UITargetAccount
        {
            private readonly IAccountWithFolder account;

            private readonly string label;

            public IAccountWithFolder Account => account;

            public string Label => label;

            public UITargetAccount(IAccountWithFolder account, string label)
            {
                this.account = account;
                this.label = label;
            }

            public override string ToString()
            {
                return label;
            }
        }

        /// <summary>
        /// Data is an untyped payload kept alongside the name; Import is the only settable flag and
        /// starts false.
        /// </summary>
        public class UIAccount
        {
            public string DisplayName { get; private set; }

            public object Data { get; private set; }

            public bool Import { get; set; }

            public UIAccount(string displayName, object data)
            {
                DisplayName = displayName;
                Data = data;
            }
        }

        private class UIServiceItem
        {
            private readonly AccountType accountType;

            /// <summary>
            /// Services start checked, so each one is selected until the user clears it.
            /// </summary>
            private bool check = true;

            public UIServiceItem(AccountType accountType)
            {
                this.accountType = accountType;
            }

            /// <summary>
            /// Flags are tested in a fixed order, so a combined value picks the first match; for
            /// example, Email | Calendar returns Mail, and a value with none of the four flags
            /// returns null.
            /// </summary>
            public Common.UI.ImageList.ImageList ServiceImage
            {
                get
                {
                    if ((accountType & AccountType.Email) != 0)
                    {
                        return MultiResImageResources.Mail;
                    }
                    if ((accountType & AccountType.Calendar) != 0)
                    {
                        return MultiResImageResources.Month;
                    }
                    if ((accountType & AccountType.Contact) != 0)
                    {
                        return MultiResImageResources.UserOutline;
                    }
                    if ((accountType & AccountType.Chat) != 0)
                    {
                        return MultiResImageResources.Chat;
                    }
                    return null;
                }
            }

            public string DisplayName => MailClient.Accounts.DesktopAccountUtils.AccountTypeToString(accountType);

            public bool Checked
            {
                get { return check; }
                set { check = value; }
            }

            public AccountType AccountType => accountType;
        }

        /// <summary>
        /// Keeps the EncodingInfo, which supplies the display name, together with the Encoding that
        /// is actually used.
        /// </summary>
        private class UIEncodingInfo
        {
            private readonly Encoding encoding;

            private readonly EncodingInfo encodingInfo;

            public Encoding Encoding => encoding;

            public EncodingInfo EncodingInfo => encodingInfo;

            public UIEncodingInfo(EncodingInfo info, Encoding encoding)
            {
                encodingInfo = info;
                this.encoding = encoding;
            }

            public override string ToString()
            {
                return encodingInfo.DisplayName;
            }
        }

        public enum ImportType
        {
            Outlook,
            OutlookExpress,
            WindowsAddressBook,
            WindowsMail,
            WindowsLiveMail,
            IncrediMail,
            Thunderbird,
            Postbox,
            MailApp,
            EmlFolder,
            TheBat,
            iCalendar,
            vCard,
            vNote,
            csv,
            mbox,
            pst,
            olm,
            settings,
            Version6,
            rwz,
            emdf
        }

        private enum EmlImportApplication
        {
            WindowsMail,
            WindowsLiveMail
        }

        /// <summary>
        /// The choice between the two heading strings in ImportAction is made from this enum.
        /// </summary>
        private enum ImportGroup
        {
            Application,
            File
        }

        /// <summary>
        /// Reading IsBrowserDisplay can throw NotSupportedException, and that case is reported as
        /// false; any other exception still propagates.
        /// </summary>
        internal static bool IsBrowserDisplayEncoding(Encoding encoding)
        {
            try
            {
                return encoding.IsBrowserDisplay;
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }
    }
}
