/*
 * Builds a replacement configuration for an imported mail account from an autodiscover provider,
 * and optionally lets the account switch from POP3 to IMAP. TryCreateAsync is the entry point: it
 * finds a provider by email address, then by matching server hosts, and falls back to Office 365
 * autodiscover when neither matches. The constructors build newAccountConfiguration.
 * GetAccountConfiguration later changes that object in place according to ChangeFromPop3ToImap and
 * EnabledServices, and then returns it. The same ChangeFromPop3ToImap flag also decides whether
 * GetImporters still asks the wrapped account for mail data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.AutoDiscover.Xml;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.Resources;

namespace MailClient.Import;

class BetterConfigurationImportAccount : IImportAccount
{
    private readonly IImportAccount originalAccount;
    private readonly BindingAccountConfiguration mailAccountConfiguration;
    private readonly MailAccountConfiguration newAccountConfiguration;
    private readonly ProviderXml provider;

    /// <summary>
    /// Used when a provider XML was found. The provider field must be set before
    /// CanChangeFromPop3ToImap is read, because that property returns false while provider is null.
    /// </summary>
    private BetterConfigurationImportAccount(IImportAccount originalAccount, BindingAccountConfiguration mailAccountConfiguration, ProviderXml provider)
    {
        this.originalAccount = originalAccount;
        this.mailAccountConfiguration = mailAccountConfiguration;
        this.provider = provider;

        // Switching to IMAP is on by default whenever it is possible.
        ChangeFromPop3ToImap = CanChangeFromPop3ToImap;

        var newConfiguration = (MailAccountConfiguration)DesktopAutoDiscover.XmlProviderServices.CreateAccount(
            mailAccountConfiguration.EmailAddress,
            provider, Program.InteractionController,
            out _);

        newAccountConfiguration = newConfiguration;
        // The generated configuration has no secrets of its own, so the credentials and AutoBcc
        // setting carry over from the imported account.
        newConfiguration.Credentials = mailAccountConfiguration.Credentials;
        newConfiguration.AutoBcc = mailAccountConfiguration.AutoBcc;
        // Every service of the new configuration starts out enabled.
        EnabledServices = newAccountConfiguration.AccountType;
    }

    /// <summary>
    /// Used for the Office 365 result, which has no provider XML, so CanChangeFromPop3ToImap is
    /// false here and ChangeFromPop3ToImap ends up false.
    /// </summary>
    private BetterConfigurationImportAccount(IImportAccount originalAccount, BindingAccountConfiguration mailAccountConfiguration, MailAccountConfiguration newConfiguration)
    {
        this.originalAccount = originalAccount;
        this.mailAccountConfiguration = mailAccountConfiguration;

        ChangeFromPop3ToImap = CanChangeFromPop3ToImap;
        ChangeFromPop3ToImap = CanChangeFromPop3ToImap;

        newAccountConfiguration = newConfiguration;
        EnabledServices = newAccountConfiguration.AccountType;
    }

    /// <summary>
    /// True only when the imported account has a POP3 part and the matched provider offers an IMAP
    /// protocol.
    /// </summary>
    public bool CanChangeFromPop3ToImap
    {
        get
        {
            if (!mailAccountConfiguration.AccountConfigurations.OfType<Pop3AccountConfiguration>().Any())
                return false;

            if (provider == null)
                return false;

            return provider.Account.Protocol.Any(p => p.Type == "IMAP");
        }
    }

    public bool ChangeFromPop3ToImap { get; set; }

    public AccountType EnabledServices { get; set; }

    public string AccountName => originalAccount.AccountName;

    public string ProfileName => originalAccount.ProfileName;

    /// <summary>
    /// Reports Mail only when POP3 is kept although IMAP was possible. In that case local mail
    /// still has to be imported.
    /// </summary>
    public AccountType SupportedData
    {
        get
        {
            if (CanChangeFromPop3ToImap && !ChangeFromPop3ToImap)
                return AccountType.Mail;
            return AccountType.None;
        }
    }

    /// <summary>
    /// Tries the provider Id first, then its Name, and then the new configuration's ProviderName.
    /// </summary>
    public bool IsOAuth => OAuthHelper.TryCreate(provider?.Id ?? provider?.Name ?? newAccountConfiguration.ProviderName ?? string.Empty, out _);

    /// <summary>
    /// Returns null when the account is not a BindingAccountConfiguration, when there is no
    /// provider and the address is invalid, when Office 365 autodiscover fails, or when the
    /// provider result offers nothing new.
    /// </summary>
    public static async Task<BetterConfigurationImportAccount> TryCreateAsync(IImportAccount importAccount)
    {
        if (importAccount.GetAccountConfiguration() is not BindingAccountConfiguration mailAccountConfiguration)
            return null;

        var provider = await FindSuitableProviderAsync(mailAccountConfiguration);

        if (provider == null)
        {
            if (mailAccountConfiguration.EmailAddress.EqualAddress(Mail.MailAddress.Invalid))
                return null;

            var autoDiscoverRequest = new AutoDiscoverRequest(mailAccountConfiguration.EmailAddress, null, null, false);
            var result = await DesktopAutoDiscover.Office365Provider.TryCreateAccountAsync(autoDiscoverRequest, progress =>
            {
            }, Program.InteractionController, CancellationToken.None);

            if (result is { Status: AutoDiscoverStatus.Ok })
            {
                if (result.Identity is MailAccountConfiguration configuration)
                {
                    return new BetterConfigurationImportAccount(importAccount, mailAccountConfiguration, configuration);
                }
            }
        
            return null;
        }

        var betterConfigurationImportAccount = new BetterConfigurationImportAccount(importAccount, mailAccountConfiguration, provider);
        // The wrapper is worth offering only if the account can move to IMAP, or if the provider's
        // configuration covers anything other than plain mail.
        if (betterConfigurationImportAccount.CanChangeFromPop3ToImap || betterConfigurationImportAccount.EnabledServices != AccountType.Mail)
            return betterConfigurationImportAccount;
        return null;
    }

    /// <summary>
    /// A lookup by email address wins. Otherwise the first IMAP or POP3 part of the account decides
    /// the protocol type and host to look for. For example, an IMAP part on imap.example.com plus
    /// SMTP on smtp.example.com matches the first provider in list order that lists both servers.
    /// Host comparison ignores case.
    /// </summary>
    private static async Task<ProviderXml> FindSuitableProviderAsync(BindingAccountConfiguration accountConfiguration)
    {
        var provider = await DesktopAutoDiscover.XmlProviderServices.FindMatchingProviderFromEmailAsync(accountConfiguration.EmailAddress, CancellationToken.None);

        if (provider != null)
            return provider;

        var imapOrPop3 = accountConfiguration.AccountConfigurations.FirstOrDefault(c => c is ImapAccountConfiguration or Pop3AccountConfiguration);
        var smtp = accountConfiguration.AccountConfigurations.OfType<SmtpAccountConfiguration>().FirstOrDefault();

        if (imapOrPop3 == null)
            return null;

        var serverType = imapOrPop3 is ImapAccountConfiguration ? "IMAP" : "POP3";
        // The cast is sound because the FirstOrDefault filter above admits only IMAP or POP3
        // parts.
        var host = imapOrPop3 is ImapAccountConfiguration imap ? imap.Host : ((Pop3AccountConfiguration) imapOrPop3).Host;

        var providers = DesktopAutoDiscover.XmlProviderServices.GetServiceProviders().Provider ?? Array.Empty<ProviderXml>();

        foreach (var serviceProvider in providers)
        {
            if (serviceProvider.Account != null)
            {
                var imapOrPop3WasFound = false;
                var smtpWasFound = false;

                foreach (var protocol in serviceProvider.Account.Protocol ?? Array.Empty<ProtocolXml>())
                {
                    if (protocol.Type == serverType)
                    {
                        if (protocol.Server?.Equals(host, StringComparison.OrdinalIgnoreCase) ?? false)
                        {
                            imapOrPop3WasFound = true;
                        }
                    }

                    if (smtp != null && protocol.Type == "SMTP" && string.Equals(protocol.Server, smtp.Host, StringComparison.OrdinalIgnoreCase))
                    {
                        smtpWasFound = true;
                    }
                }

                // If the account has no SMTP part, the incoming server alone is enough for a
                // match.
                if (imapOrPop3WasFound && (smtpWasFound || smtp == null))
                {
                    return serviceProvider;
                }
            }
        }

        return null;
    }

    public IAccountConfiguration GetAccountConfiguration()
    {
        // Keeping POP3 means swapping the provider's IMAP part for the original POP3 part. The
        // loop stops after the first IMAP entry.
        if (CanChangeFromPop3ToImap && !ChangeFromPop3ToImap)
        {
            for (int i = 0; i < newAccountConfiguration.AccountConfigurations.Count; i++)
            {
                if (newAccountConfiguration.AccountConfigurations[i] is ImapAccountConfiguration)
                {
                    // This is the only case where we need to use an old account configuration from the new configuration.
                    var pop3Config = mailAccountConfiguration.AccountConfigurations.OfType<Pop3AccountConfiguration>().First();
                    newAccountConfiguration.AccountConfigurations[i] = pop3Config;

                    if (mailAccountConfiguration is MailAccountConfiguration mailConfiguration)
                    {
                        newAccountConfiguration.UseSeparateFolderTree = mailConfiguration.UseSeparateFolderTree;
                        break;
                    }
                    
                    // A source that is not a MailAccountConfiguration has no folder-tree setting
                    // to copy, so a separate tree is forced.
                    newAccountConfiguration.UseSeparateFolderTree = true;
                    break;
                }
            }
        }

        // The new configuration takes over the original identity, so it replaces the old account
        // instead of appearing beside it.
        newAccountConfiguration.ConfigurationUID = mailAccountConfiguration.ConfigurationUID;

        foreach (var accountConfiguration in newAccountConfiguration.AccountConfigurations)
        {
            ((IBindableAccountConfiguration)accountConfiguration).BindingConfigurationUID = mailAccountConfiguration.ConfigurationUID;
        }

        // The receiving part also keeps the UID of the original receiving part.
        var newPrimaryAccountConfig = (AccountConfiguration)newAccountConfiguration.AccountConfigurations.FirstOrDefault(a => a is Pop3AccountConfiguration or ImapAccountConfiguration);
        var originalPrimaryAccountConfig = mailAccountConfiguration.AccountConfigurations.FirstOrDefault(a => a is Pop3AccountConfiguration or ImapAccountConfiguration);

        if (newPrimaryAccountConfig != null && originalPrimaryAccountConfig != null)
        {
            newPrimaryAccountConfig.ConfigurationUID = originalPrimaryAccountConfig.ConfigurationUID;
        }

        mailAccountConfiguration.AccountName = AccountName;

        foreach (var accountConfiguration in newAccountConfiguration.AccountConfigurations)
        {
            // A part is enabled when its type is in EnabledServices. For example, with
            // EnabledServices = Mail a Mail part is enabled, and a part of type None stays enabled
            // in every case.
            accountConfiguration.Enabled = (EnabledServices & accountConfiguration.AccountType) != AccountType.None || accountConfiguration.AccountType == AccountType.None;
        }

        return newAccountConfiguration;
    }

    /// <summary>
    /// When switching to IMAP, Mail is removed from the requested data, so the wrapped account is
    /// not asked to import local mail.
    /// </summary>
    public IEnumerable<Importer> GetImporters(AccountType importData) => originalAccount.GetImporters(ChangeFromPop3ToImap ? importData & ~AccountType.Mail : importData);
}
