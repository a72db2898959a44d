/*
 * Decides whether chat accounts may go online or be added, using a set of restricted service flags
 * and an optional host pattern for Jabber accounts. Register hooks the account manager's
 * online-changing and collection-changed events. The online handler checks each account that is
 * going online. It vetoes the change when the account's service is restricted or its Jabber host
 * fails the pattern, and queues a warning on the UI thread. Jabber accounts that pass the pattern
 * are cached so later checks skip the regex, and removed accounts are dropped from that cache.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Protocols.ZaltaVex.Chat;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.UI;

namespace MailClient.Licensing.Restrictions
{
	public class ChatRestriction : Restriction
	{
		/// <summary>
		/// Single-bit values from 2 to 32, so services combine with | and are tested with HasFlag;
		/// bit value 1 is not used.
		/// </summary>
		[Flags]
		public enum Services : long
		{
			XMPP = 2,
			Slack = 4,
			MSTeams = 8,
			IWTC = 16,
			RocketChat = 32
		}

		/// <summary>
		/// Jabber accounts whose host already matched the pattern; checked first so they are
		/// allowed without running the regex again.
		/// </summary>
		private readonly List<IAccount> allowedOnlineAccounts = new List<IAccount>();

		private string allowedHostRegExp;

		/// <summary>
		/// Accounts that have already had the account-name warning, so each account gets it once.
		/// </summary>
		private HashSet<IAccount> warningAllowedShown = new HashSet<IAccount>();

		/// <summary>
		/// Set after the first host-mismatch warning; later mismatches for any Jabber account show
		/// nothing.
		/// </summary>
		private bool warningXMPPShown;

		/// <summary>
		/// Serializes the online handler so the cache and warning state change under one caller at
		/// a time.
		/// </summary>
		private object instanceLock = new object();

		[XmlIgnore]
		public Services RestrictedServices { get; private set; }

		/// <summary>
		/// XML view of the XMPP flag. The getter yields null when unset, so XmlSerializer writes no
		/// element, and an empty string when set. The setter ignores the value and only adds the
		/// flag, so reading any element, even an empty one, restricts the service. Nothing here
		/// clears it. Slack, MSTeams, IWTC and RocketChat below follow the same pattern.
		/// </summary>
		public string XMPP
		{
			get
			{
				if (!RestrictedServices.HasFlag(Services.XMPP))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				RestrictedServices |= Services.XMPP;
			}
		}

		public string Slack
		{
			get
			{
				if (!RestrictedServices.HasFlag(Services.Slack))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				RestrictedServices |= Services.Slack;
			}
		}

		public string MSTeams
		{
			get
			{
				if (!RestrictedServices.HasFlag(Services.MSTeams))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				RestrictedServices |= Services.MSTeams;
			}
		}

		public string IWTC
		{
			get
			{
				if (!RestrictedServices.HasFlag(Services.IWTC))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				RestrictedServices |= Services.IWTC;
			}
		}

		public string RocketChat
		{
			get
			{
				if (!RestrictedServices.HasFlag(Services.RocketChat))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				RestrictedServices |= Services.RocketChat;
			}
		}

		/// <summary>
		/// Pattern matched against a Jabber account's host; null or empty means no host check.
		/// </summary>
		public string AllowedHostRegExp
		{
			get
			{
				return allowedHostRegExp;
			}
			set
			{
				allowedHostRegExp = value;
			}
		}

		/// <summary>
		/// Empty pattern: Jabber hosts are not filtered unless XMPP itself is restricted.
		/// </summary>
		public ChatRestriction()
			: this(string.Empty)
		{
		}

		public ChatRestriction(string allowedHostRegExp)
		{
			this.allowedHostRegExp = allowedHostRegExp;
		}

		public void Register(AccountManager accountManager)
		{
			if (accountManager != null)
			{
				accountManager.OnlineChanging += AccountManager_OnlineChanging;
				accountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;
			}
			// A CustomUserSettings restriction with no services listed restricts all of them.
			// int.MaxValue sets bits 0 to 30, which covers every flag from 2 to 32.
			if (source == RestrictionSource.CustomUserSettings && ((long)RestrictedServices == 0L))
			{
				RestrictedServices = (Services)int.MaxValue;
			}
		}

		public void Unregister(AccountManager accountManager)
		{
			if (accountManager != null)
			{
				accountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
				accountManager.OnlineChanging -= AccountManager_OnlineChanging;
			}
		}

		private void AccountManager_OnlineChanging(object sender, StateChangeEventArgs e)
		{
			// Only transitions to online are checked; going offline is never vetoed here.
			if (e.ToOnline)
			{
				lock (instanceLock)
				{
					bool allowChange;
					bool showRestrictionWarning = false;
					bool showAccountNameWarning = false;
					bool isAllowed = true;
					JabberAccount jabberAcc = e.Account as JabberAccount;
					// Cache hit: a Jabber account that passed the host pattern earlier.
					if (allowedOnlineAccounts.Contains(e.Account))
					{
						allowChange = true;
					}
					else if (e.Account is SlackAccount && RestrictedServices.HasFlag(Services.Slack))
					{
						allowChange = false;
					}
					else if (e.Account is TeamsAccount && RestrictedServices.HasFlag(Services.MSTeams))
					{
						allowChange = false;
					}
					else if (e.Account is ZaltaVexChatAccount && RestrictedServices.HasFlag(Services.IWTC))
					{
						allowChange = false;
					}
					else if (e.Account is RocketChatAccount && RestrictedServices.HasFlag(Services.RocketChat))
					{
						allowChange = false;
					}
					else if (jabberAcc != null)
					{
						// XMPP restricted: veto, but isAllowed stays true, so the account-name
						// warning path below is used instead of the host warning.
						if (RestrictedServices.HasFlag(Services.XMPP))
						{
							allowChange = false;
						}
						else if (!string.IsNullOrEmpty(allowedHostRegExp))
						{
							// Built on each check. Matching is case-insensitive and unanchored, so
							// a match anywhere in the host counts unless the pattern uses ^ and $.
							Regex regex = new Regex(allowedHostRegExp, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
							if (regex.Matches(((JabberAccountConfiguration)jabberAcc.Configuration).Host).Count > 0)
							{
								allowedOnlineAccounts.Add(e.Account);
								allowChange = true;
							}
							else
							{
								isAllowed = false;
								allowChange = false;
							}
						}
						else
						{
							allowChange = true;
						}
					}
					else
					{
						allowChange = true;
					}
					// AllowChange is only ever set to false here; an allowed change leaves the
					// value the event already carries.
					if (!allowChange)
					{
						e.AllowChange = allowChange;
						// Host mismatch: the restriction prompt shows once per instance, shared by
						// all Jabber accounts.
						if (jabberAcc != null && !isAllowed)
						{
							showRestrictionWarning = !warningXMPPShown;
							if (!warningXMPPShown)
							{
								warningXMPPShown = true;
							}
						}
						else
						{
							showRestrictionWarning = false;
							// Other vetoes: the account-name warning shows once per account;
							// HashSet.Add ignores repeats.
							showAccountNameWarning = !warningAllowedShown.Contains(e.Account);
							warningAllowedShown.Add(e.Account);
						}
					}
					if (showRestrictionWarning)
					{
						// Marshalled to the UI thread and posted again with BeginInvoke, so the
						// handler does not wait for the user's answer.
						Common.UI.Marshalling.SafeBeginInvoke(Common.UI.Marshalling.InvokeForm, delegate
						{
							Common.UI.Marshalling.InvokeForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate
							{
								// Yes disables the account and marks it as disabled by the
								// restriction; No or Cancel leave it unchanged.
								if (Common.UI.MessageBox.Show(string.Format(MailClient.Resources.Accounts_base.ChatRestrictionText, System.Windows.Forms.Application.ProductName, e.Account.Configuration.AccountName), MailClient.Resources.Accounts_base.ChatRestriction, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
								{
									e.Account.Configuration.Enabled = false;
									e.Account.Configuration.DisabledByRestriction = true;
								}
							}));
						});
						return;
					}
					// Only a Registry source shows the task dialog from here; a CustomUserSettings
					// veto shows nothing on this path.
					if (showAccountNameWarning && source == RestrictionSource.Registry)
					{
						ShowRestrictionTaskDialog(UIUtils.FindTopLevelForm(), e.Account.Configuration);
					}
				}
			}
		}

		/// <summary>
		/// Shows the notice on the UI thread. A Registry source gets a task dialog whose button 100
		/// opens the upsell URL. CustomUserSettings gets an information box naming the protocol,
		/// and any other source gets nothing.
		/// </summary>
		public void ShowRestrictionTaskDialog(System.Windows.Forms.IWin32Window owner, IAccountConfiguration configuration)
		{
			Common.UI.Marshalling.SafeBeginInvoke(Common.UI.Marshalling.InvokeForm, delegate
			{
				if (source == RestrictionSource.Registry)
				{
					Common.UI.TaskDialog.TaskDialog taskDialog = new Common.UI.TaskDialog.TaskDialog();
					taskDialog.WindowTitle = MailClient.Resources.Licensing_base.zaltaVikTaskDialogFeatureRestrictedTitle;
					taskDialog.MainInstruction = MailClient.Resources.Licensing_base.zaltaVikTaskDialogChatRestrictionTitle;
					// Trim strips only the ends: an empty account name with protocol Slack gives
					// "(Slack)" rather than " (Slack)".
					taskDialog.Content = string.Format(MailClient.Resources.Licensing_base.zaltaVikTaskDialogChatRestrictionMoreInformationWithBrandNameAndAccountTyp, BrandingUtils.BrandFullName, (configuration.AccountName + " (" + configuration.ProtocolName + ")").Trim());
					taskDialog.MainIcon = System.Windows.Forms.MessageBoxIcon.Exclamation;
					taskDialog.Buttons = new Common.UI.TaskDialog.TaskDialogButton[2]
					{
						new Common.UI.TaskDialog.TaskDialogButton(100, MailClient.Resources.Licensing_base.zaltaVikBuyProLicense),
						new Common.UI.TaskDialog.TaskDialogButton(101, MailClient.Resources.UI.Forms.Close)
					};
					if (taskDialog.Show(owner) == 100)
					{
						UIUtils.OpenUrl(BrandingUtils.UpsellUrl);
					}
				}
				else if (source == RestrictionSource.CustomUserSettings)
				{
					Common.UI.MessageBox.Show(string.Format(MailClient.Resources.Accounts_base.ChatRestrictionText, System.Windows.Forms.Application.ProductName, configuration.ProtocolName), MailClient.Resources.Accounts_base.ChatRestriction, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
			});
		}

		/// <summary>
		/// Drops removed accounts from the cache so they are not treated as already allowed.
		/// </summary>
		private void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccount> e)
		{
			if (e.OldItems != null)
			{
				foreach (IAccount oldItem in e.OldItems)
				{
					allowedOnlineAccounts.Remove(oldItem);
				}
			}
		}

		/// <summary>
		/// Checked by configuration type before an account is added. Jabber configurations always
		/// pass here, because XMPP and the host pattern are applied only by the online handler.
		/// </summary>
		public bool CanAddAccount(IAccountConfiguration configuration)
		{
			if (configuration is SlackAccountConfiguration && RestrictedServices.HasFlag(Services.Slack))
			{
				return false;
			}
			if (configuration is TeamsAccountConfiguration && RestrictedServices.HasFlag(Services.MSTeams))
			{
				return false;
			}
			if (configuration is ZaltaVexChatAccountConfiguration && RestrictedServices.HasFlag(Services.IWTC))
			{
				return false;
			}
			if (configuration is RocketChatAccountConfiguration && RestrictedServices.HasFlag(Services.RocketChat))
			{
				return false;
			}
			return true;
		}
	}
}
