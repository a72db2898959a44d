/*
 * Part of the initial setup wizard. It links an account configuration to the configuration being
 * created and defines two private row types for the wizard's lists. UIServiceItem is a grid row
 * for one service: its checked state is kept locally when it has no accounts, and otherwise
 * mirrors its accounts' Enabled flags. LimitedSyncOption pairs a day count with the label shown
 * for it.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MailClient;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.AutoDiscover.Xml;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.ImageList;
using MailClient.Storage;
using MailClient.UI;
using MailClient.UI.Controls;
using MailClient.UI.Controls.WizardControls;
using MailClient.Updates;
using MailClient.Utils;

namespace MailClient.UI.Forms
{
	public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
	{
		/// <summary>
		/// Copies the new configuration's ConfigurationUID onto the given configuration, which
		/// binds it to the account being set up.
		/// </summary>
		private void cxc(IBindableAccountConfiguration a)
		{
			a.BindingConfigurationUID = newAccountConfiguration.ConfigurationUID;
		}

		private class UIServiceItem
		{
			private readonly IBindableAccountConfiguration[] accounts;
			private readonly MailClient.AccountType accountType;
			private readonly string displayName;
			private readonly MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid parentControl;
			private bool check = true;

			public UIServiceItem(MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid parentControl, MailClient.AccountType accountType, IBindableAccountConfiguration[] accounts, string displayName)
			{
				this.parentControl = parentControl;
				this.accounts = accounts;
				this.accountType = accountType;
				this.displayName = displayName;
			}

			/// <summary>
			/// Leaves accounts null, so Checked reads and writes the local check field, which
			/// starts true. The display name comes from the account type.
			/// </summary>
			public UIServiceItem(MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid parentControl, MailClient.AccountType accountType)
			{
				this.parentControl = parentControl;
				this.accountType = accountType;
				displayName = DesktopAccountUtils.AccountTypeToString(accountType);
			}

			public IBindableAccountConfiguration[] Accounts
			{
				// Returns an empty array when no accounts were given, so callers can enumerate
				// without a null check.
				get { return accounts ?? Array.Empty<IBindableAccountConfiguration>(); }
			}

			public MailClient.Common.UI.ImageList.ImageList ServiceImage
			{
				get
				{
					// Flags are tested in the order Mail, Calendar, Contacts, Chat, and the first
					// match wins. For example, Mail|Calendar shows the Mail image. A type with
					// none of these flags gets null.
					if ((accountType & MailClient.AccountType.Mail) != 0)
					{
						return MultiResImageResources.Mail;
					}
					if ((accountType & MailClient.AccountType.Calendar) != 0)
					{
						return MultiResImageResources.Month;
					}
					if ((accountType & MailClient.AccountType.Contacts) != 0)
					{
						return MultiResImageResources.UserOutline;
					}
					if ((accountType & MailClient.AccountType.Chat) != 0)
					{
						return MultiResImageResources.Chat;
					}
					return null;
				}
			}

			public string DisplayName
			{
				get { return displayName; }
			}

			public MailClient.AccountType AccountType
			{
				get { return accountType; }
			}

			public bool Checked
			{
				get
				{
					if (accounts == null)
					{
						return check;
					}
					// With accounts, only the first account's Enabled flag is read, so the array
					// must hold at least one item.
					return ((IAccountConfiguration)accounts[0]).Enabled;
				}
				set
				{
					if (accounts == null)
					{
						check = value;
						return;
					}
					// Writes the flag to every account, which keeps the first account in step with
					// the rest and so matches what the getter reads.
					foreach (IBindableAccountConfiguration c in accounts)
					{
						((IAccountConfiguration)c).Enabled = value;
					}
				}
			}
		}

		private class LimitedSyncOption
		{
			public LimitedSyncOption(int days, string text)
			{
				Days = days;
				Text = text;
			}

			public int Days { get; }

			public string Text { get; }

			/// <summary>
			/// Controls that display items through ToString show the label, while Days holds the
			/// value behind it.
			/// </summary>
			public override string ToString()
			{
				return Text;
			}
		}
	}
}
