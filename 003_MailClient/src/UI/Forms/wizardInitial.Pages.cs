using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.Protocols.ZaltaVex.Chat;
using MailClient.UI.Controls.WizardControls;
using MailClient.UI.Wizard;

namespace MailClient.UI.Forms;

/// <summary>
/// The account type page (the expandable boxes of mail, chat, calendar and contacts), the account
/// details page, the chat service pages and the closing of the wizard.
/// </summary>
public partial class wizardInitial
{
	/// <summary>
	/// One choice in an expandable box of the account type page: the text shown and the account
	/// type (or <see cref="ExpandablePanelItemTags"/> tag) it stands for.
	/// </summary>
	private sealed class AccountTypeOption
	{
		public AccountTypeOption(string text, AccountType type, MailClient.AccountType services)
		{
			Text = text;
			Type = type;
			Services = services;
		}

		public string Text { get; }

		public AccountType Type { get; }

		/// <summary>The services the choice sets up (the specific provider type).</summary>
		public MailClient.AccountType Services { get; }

		public override string ToString() => Text;
	}

	#region Account type page

	/// <summary>
	/// Fills the boxes of the account type page with their choices. Chat choices are offered only
	/// when the edition has chat.
	/// </summary>
	private void InitializeAccountTypePageData()
	{
		expandablePanelMail.Options.Clear();
		expandablePanelMail.Options.Add(new AccountTypeOption("IMAP / POP3", AccountType.InternetEmail, MailClient.AccountType.InternetEmail));
		expandablePanelMail.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.Exchange, AccountType.Exchange, MailClient.AccountType.MailContactsCalendar));
		expandablePanelMail.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.Ox, AccountType.OX, MailClient.AccountType.MailContactsCalendar));

		expandablePanelChat.Options.Clear();
		if (BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
		{
			expandablePanelChat.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.Jabber, AccountType.Jabber, MailClient.AccountType.Chat));
			expandablePanelChat.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.Slack, AccountType.Slack, MailClient.AccountType.Chat));
			expandablePanelChat.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.Teams, AccountType.Teams, MailClient.AccountType.Chat));
			expandablePanelChat.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.RocketChat, AccountType.RocketChat, MailClient.AccountType.Chat));
			expandablePanelChat.Options.Add(new AccountTypeOption(ExpandablePanelItemTags.TeamChat, AccountType.TeamChat, MailClient.AccountType.Chat));
		}

		expandablePanelCalendar.Options.Clear();
		expandablePanelCalendar.Options.Add(new AccountTypeOption("CalDAV", AccountType.CalDAV, MailClient.AccountType.Calendar));

		expandablePanelContacts.Options.Clear();
		expandablePanelContacts.Options.Add(new AccountTypeOption("CardDAV", AccountType.CalDAV, MailClient.AccountType.Contacts));

		foreach (ControlExpandablePanelOptions panel in new[] { expandablePanelMail, expandablePanelChat, expandablePanelCalendar, expandablePanelContacts })
		{
			if (panel.Options.Count > 0)
			{
				panel.SelectedOption = panel.Options[0];
			}
		}
	}

	private void accountTypeWizardPage_ShowFromNext(object sender, EventArgs e)
	{
		setLeftPanel(LeftPanelMode.Mail);
	}

	private void accountTypeWizardPage_ShowFromBack(object sender, EventArgs e)
	{
		// Coming back stops a discovery still running for the earlier choice.
		tokenSource_Autodiscovery?.Cancel();
		setLeftPanel(LeftPanelMode.Mail);
	}

	/// <summary>
	/// Sets the pages that follow from the expanded box and its chosen option. The autodiscover
	/// box leaves by its own buttons, so Next there keeps the wizard on this page.
	/// </summary>
	private void accountTypeWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		MailClient.UI.Controls.WizardControls.ControlExpandablePanel? expanded = expandablePanelContainer_AccountType.ExpandablePanels.FirstOrDefault(p => p.Expanded);

		if (expanded is ControlExpandablePanelOptions options && options.SelectedOption is AccountTypeOption option)
		{
			accountType = option.Type;
			specificProviderType = option.Services;
			e.Page = setPagesForAccountType(option);
			return;
		}

		e.Page = accountTypeWizardPage;
	}

	/// <summary>Puts the pages of the chosen type in place and returns the first of them.</summary>
	private WizardPage setPagesForAccountType(AccountTypeOption option)
	{
		switch (option.Type)
		{
			case AccountType.Exchange:
				setWizardPages("exchange");
				return exchangeWizardPage;
			case AccountType.OX:
				setWizardPages(OxAccount);
				return identityWizardPage;
			case AccountType.Jabber:
				setWizardPages("jabber");
				return jabberWizardPage;
			case AccountType.Slack:
				setWizardPages("slack");
				return slackWizardPage;
			case AccountType.Teams:
				setWizardPages("teams");
				return teamsWizardPage;
			case AccountType.RocketChat:
				setWizardPages("rocket.chat");
				return rocketChatWizardPage;
			case AccountType.TeamChat:
				setWizardPages("teamchat");
				return teamChatWizardPage;
			case AccountType.CalDAV:
				setWizardPages("calDav");
				return calDavWizardPage;
			default:
				setWizardPages("mail");
				return identityWizardPage;
		}
	}

	private void expandablePanel_OptionDoubleClicked(object sender, EventArgs e)
	{
		wizard.Next();
	}

	/// <summary>
	/// Stops a running discovery; the Exchange page's stop button comes here as well.
	/// </summary>
	private void expandablePanelAutodiscover_StopAutodiscover(object sender, EventArgs e)
	{
		tokenSource_Autodiscovery?.Cancel();
	}

	/// <summary>
	/// The user enters the servers himself: the mail pages follow, starting with the identity.
	/// </summary>
	private void expandablePanelAutodiscover_ManualConfiguration(object sender, EventArgs e)
	{
		tokenSource_Autodiscovery?.Cancel();
		accountType = AccountType.InternetEmail;
		specificProviderType = MailClient.AccountType.InternetEmail;
		setWizardPages("mail");
		wizard.NextTo(identityWizardPage);
	}

	#endregion

	#region Account details page

	private void accountDetailsWizardPage_ShowFromNext(object sender, EventArgs e)
	{
		// The Jabber ID is the account of a Jabber registration; every other type keeps the
		// address or login given on the earlier pages.
		if (accountType == AccountType.Jabber && JabberRegisteredCredentials is { } registered && string.IsNullOrEmpty(accountID))
		{
			accountID = registered.username;
		}

		userName ??= getDefaultUserName();
		accountName ??= accountID;

		text_AccountDetails_UserName.Text = userName ?? string.Empty;
		text_AccountDetails_AccountName.Text = accountName ?? string.Empty;
	}

	private void accountDetailsWizardPage_CloseFromBack(object sender, PageEventArgs e)
	{
		userName = text_AccountDetails_UserName.Text.Trim();
		accountName = text_AccountDetails_AccountName.Text.Trim();
	}

	/// <summary>
	/// Takes the display name and the account name into the configuration being built; a Jabber
	/// account gets its configuration here, from the ID and password of its page.
	/// </summary>
	private void accountDetailsWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		userName = text_AccountDetails_UserName.Text.Trim();
		accountName = text_AccountDetails_AccountName.Text.Trim();

		if (string.IsNullOrEmpty(accountName))
		{
			MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.AccountName, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			e.Page = accountDetailsWizardPage;
			ActiveControl = text_AccountDetails_AccountName;
			return;
		}

		if (accountType == AccountType.Jabber)
		{
			newAccountConfiguration = createJabberConfiguration();
		}
		else if (accountType == AccountType.CalDAV)
		{
			newAccountConfiguration = createCalDavConfiguration();
		}

		if (newAccountConfiguration == null)
		{
			return;
		}

		newAccountConfiguration.AccountName = accountName;
		if (newAccountConfiguration is IBindingAccountConfiguration bindingConfiguration)
		{
			foreach (IAccountConfiguration configuration in bindingConfiguration.AccountConfigurations)
			{
				configuration.AccountName = accountName;
			}
		}

		if (newAccountConfiguration is MailAccountConfiguration mailConfiguration && MailAddress.TryCreate(userName, mailConfiguration.EmailAddress.Address, out MailAddress address))
		{
			mailConfiguration.EmailAddress = address;
		}
	}

	/// <summary>
	/// The Jabber account of an existing ID, or of the one just registered: host and user from the
	/// ID page (or the registration), the standard client port.
	/// </summary>
	private IAccountConfiguration createJabberConfiguration()
	{
		string host;
		string login;
		string secret;
		bool useSsl;

		if (JabberRegisteredCredentials is { } registered)
		{
			host = combo_JabberRegisterNewAccount_JabberServerHost.Text.Trim();
			login = registered.username;
			secret = registered.password;
			useSsl = cb_JabberRegisterNewAccount_UseSSL.Checked;
		}
		else
		{
			detectJabberServerAndUserName();
			host = text_JabberSelectExisting_ServerHost.Text.Trim();
			login = text_JabberSelectExisting_UserName.Text.Trim();
			secret = text_JabberUseExisting_Password.Text;
			useSsl = true;
		}

		return new JabberAccountConfiguration(accountName ?? accountID ?? login,
			new CredentialsConfiguration(SecretType.Password, login, Sensitive.From(secret), true),
			true, host, 5222, host, useSsl, OnlineStatus.Online, CredentialsModelTypes.Custom, new PassphraseConfiguration());
	}

	/// <summary>
	/// The CalDAV/CardDAV account of the CalDAV page. Chosen from the calendar or the contacts box,
	/// it leaves out the other kind of data the way the OX pages do.
	/// </summary>
	private IAccountConfiguration createCalDavConfiguration()
	{
		Secret<char> secret = Sensitive.From(calDavCardDavPanel_calDavWizardPage_CalDavCardDav.Password);
		var configuration = new CalDavAccountConfiguration(accountName ?? string.Empty,
			new(SecretType.Password, calDavCardDavPanel_calDavWizardPage_CalDavCardDav.Login, secret, !Sensitive.IsClear(secret)),
			true, calDavCardDavPanel_calDavWizardPage_CalDavCardDav.Url);

		if (specificProviderType == MailClient.AccountType.Calendar)
		{
			configuration.DavOptionsMask &= ~DavOptions.Calendar;
		}
		else if (specificProviderType == MailClient.AccountType.Contacts)
		{
			configuration.DavOptionsMask &= ~DavOptions.CardDav;
		}

		return configuration;
	}

	#endregion

	#region Chat service pages

	private void SlackWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		if (!checkChatAccountName(controlTextBoxSlackAccountName, slackWizardPage, e))
		{
			return;
		}

		accountName = controlTextBoxSlackAccountName.Text.Trim();
		newAccountConfiguration = new SlackAccountConfiguration(accountName, CredentialsConfiguration.None, true, 0);
	}

	private void TeamsWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		if (!checkChatAccountName(controlTextBoxTeamsAccountName, teamsWizardPage, e))
		{
			return;
		}

		accountName = controlTextBoxTeamsAccountName.Text.Trim();
		newAccountConfiguration = new TeamsAccountConfiguration(accountName, CredentialsConfiguration.None, true, 0);
	}

	private void rocketChatWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		if (!checkChatServerPage(textBox_rocketchat_accountName, textBox_rocketchat_serverUrl, rocketChatWizardPage, e, out Uri? server))
		{
			return;
		}

		accountName = textBox_rocketchat_accountName.Text.Trim();
		Secret<char> secret = Sensitive.From(textBox_rocketchat_pass.Text);
		newAccountConfiguration = new RocketChatAccountConfiguration(accountName,
			new CredentialsConfiguration(SecretType.Password, textBox_rocketchat_userName.Text.Trim(), secret, !Sensitive.IsClear(secret)), true, 0)
		{
			BaseUrl = server.OriginalString
		};
	}

	private void teamChatWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		if (!checkChatServerPage(textBox_teamchat_accountName, textBox_teamchat_serverUrl, teamChatWizardPage, e, out Uri? server))
		{
			return;
		}

		accountName = textBox_teamchat_accountName.Text.Trim();
		Secret<char> secret = Sensitive.From(textBox_teamchat_pass.Text);
		newAccountConfiguration = new ZaltaVexChatAccountConfiguration(accountName, server.OriginalString,
			new CredentialsConfiguration(SecretType.Password, textBox_teamchat_userName.Text.Trim(), secret, !Sensitive.IsClear(secret)), true);
	}

	private void textBox_rocketchat_TextChanged(object sender, EventArgs e)
	{
		UpdateRocketChatNextEnabled();
	}

	private void textBox_teamchat_TextChanged(object sender, EventArgs e)
	{
		if (wizard.Page == teamChatWizardPage)
		{
			wizard.NextEnabled = allFilled(textBox_teamchat_accountName, textBox_teamchat_serverUrl, textBox_teamchat_userName, textBox_teamchat_pass);
		}
	}

	/// <summary>Next is offered on the Rocket.Chat page only once every box is filled in.</summary>
	private void UpdateRocketChatNextEnabled()
	{
		if (wizard.Page == rocketChatWizardPage)
		{
			wizard.NextEnabled = allFilled(textBox_rocketchat_accountName, textBox_rocketchat_serverUrl, textBox_rocketchat_userName, textBox_rocketchat_pass);
		}
	}

	private static bool allFilled(params Control[] boxes) => boxes.All(b => !string.IsNullOrWhiteSpace(b.Text));

	private bool checkChatAccountName(Control accountNameBox, WizardPage page, PageEventArgs e)
	{
		if (!string.IsNullOrWhiteSpace(accountNameBox.Text))
		{
			return true;
		}

		MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.AccountName, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		e.Page = page;
		ActiveControl = accountNameBox;
		return false;
	}

	/// <summary>
	/// The account name must be given and the server must be an http(s) address; a bare host is
	/// taken as https.
	/// </summary>
	private bool checkChatServerPage(Control accountNameBox, Control serverBox, WizardPage page, PageEventArgs e, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out Uri? server)
	{
		server = null;
		if (!checkChatAccountName(accountNameBox, page, e))
		{
			return false;
		}

		string url = serverBox.Text.Trim();
		if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
		{
			url = "https://" + url;
		}

		if (Uri.TryCreate(url, UriKind.Absolute, out server) && server.Host.Length > 0)
		{
			return true;
		}

		MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PleaseEnterValidURL, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		e.Page = page;
		ActiveControl = serverBox;
		server = null;
		return false;
	}

	#endregion

	#region Finish

	/// <summary>
	/// Adds the account built by the pages to the account manager, with the picture and the
	/// offline mode chosen on the last page.
	/// </summary>
	private void wizard1_CloseFromFinish(object sender, CancelEventArgs e)
	{
		tokenSource_Autodiscovery?.Cancel();

		if (newAccountConfiguration != null && accountType != AccountType.None)
		{
			if (avatarChanged && newAccountConfiguration is IAccountConfigurationWithAvatar withAvatar)
			{
				withAvatar.Avatar = controlChooseAccountAvatar.GetAvatarData();
			}

			if (newAccountConfiguration is IBindingAccountConfiguration bindingConfiguration)
			{
				var (mode, _) = GetSelectedOfflineMode();
				foreach (ImapAccountConfiguration imapConfiguration in bindingConfiguration.AccountConfigurations.OfType<ImapAccountConfiguration>())
				{
					imapConfiguration.DefaultOfflineSynchronizationMode = mode;
				}
			}

			Program.AccountManager.Add(newAccountConfiguration, "wizardInitial");
		}

		Program.Telemetry?.AddTimedEntry(string.Format("wizardInitial.Finished  {0} {1}", accountType.ToString(), userName ?? string.Empty), false);
		DialogResult = DialogResult.OK;
	}

	#endregion
}
