/*
 * Vetoes accounts going online when their server host does not match a license pattern. Register
 * hooks the handlers into an AccountManager, and Unregister must be given the same manager to
 * detach them. When an account is refused, the user is warned once per account on the UI thread
 * and can choose to disable it. Both account lists are guarded by instanceLock while a state
 * change is decided. They are emptied of accounts that are removed from the manager.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.Resources;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MailClient.Licensing.Restrictions
{
  public class MailRestriction : Restriction
  {
    private string allowedHostRegExp = string.Empty;
    private readonly List<IAccount> allowedOnlineAccounts = new List<IAccount>();
    private readonly List<IAccount> disallowedAccounts = new List<IAccount>();
    private readonly object instanceLock = new object();

    public string AllowedHostRegExp
    {
      get => this.allowedHostRegExp;
      set => this.allowedHostRegExp = value;
    }

    public MailRestriction()
    {
    }

    public MailRestriction(string allowedHostRegExp) => this.allowedHostRegExp = allowedHostRegExp;

    public void Register(AccountManager accountManager)
    {
      if (accountManager == null)
        return;
      accountManager.OnlineChanging += new EventHandler<StateChangeEventArgs>(this.AccountManager_OnlineChanging);
      accountManager.Accounts.CollectionChanged += new EventHandler<NotifyCollectionChangedEventArgs<IAccount>>(this.Accounts_CollectionChanged);
    }

    public void Unregister(AccountManager accountManager)
    {
      if (accountManager == null)
        return;
      accountManager.Accounts.CollectionChanged -= new EventHandler<NotifyCollectionChangedEventArgs<IAccount>>(this.Accounts_CollectionChanged);
      accountManager.OnlineChanging -= new EventHandler<StateChangeEventArgs>(this.AccountManager_OnlineChanging);
    }

    /// <summary>
    /// Only switches to online are checked. Mail account objects and accounts without the Mail flag
    /// always pass. An empty pattern blocks all other mail-capable accounts.
    /// </summary>
    private void AccountManager_OnlineChanging(object sender, StateChangeEventArgs e)
    {
      if (!e.ToOnline)
        return;
      bool allowed;
      bool showRestrictionMessage = false;
      lock (this.instanceLock)
      {
        if (e.Account is MailAccount)
        {
          allowed = true;
        }
        else if (!e.Account.AccountType.HasFlag(AccountType.Mail))
        {
          allowed = true;
        }
        else if (!string.IsNullOrEmpty(this.allowedHostRegExp))
        {
          // An account of any other type keeps an empty host, so only a pattern that matches the
          // empty string lets it through.
          string host = string.Empty;
          if (e.Account is ImapAccount imapAccount)
            host = imapAccount.IMAPConfiguration.Host;
          else if (e.Account is Pop3Account pop3Account)
            host = pop3Account.POP3Configuration.Host;
          else if (e.Account is ExchangeAccount exchangeAccount)
            host = exchangeAccount.ExchangeConfiguration.Server;
          else if (e.Account is SmtpAccount smtpAccount)
            host = smtpAccount.SMTPConfiguration.Host;
          // An invalid pattern makes the Regex constructor throw, and that counts as not allowed.
          try
          {
            if (new Regex(this.allowedHostRegExp, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant).Matches(host).Count > 0)
            {
              this.allowedOnlineAccounts.Add(e.Account);
              allowed = true;
            }
            else
              allowed = false;
          }
          catch
          {
            allowed = false;
          }
        }
        else
          allowed = false;
        if (!allowed)
        {
          e.AllowChange = allowed;
          // The warning appears only the first time a given account is refused. Removing the
          // account from the manager clears this memory.
          if (!this.disallowedAccounts.Contains(e.Account))
          {
            showRestrictionMessage = true;
            this.disallowedAccounts.Add(e.Account);
          }
        }
      }
      if (!showRestrictionMessage)
        return;
      // The dialog is marshalled to the UI form because the event can fire off the UI thread.
      Marshalling.InvokeForm.SafeBeginInvoke((Action) (() =>
      {
        // Only a Yes answer disables the account and flags it as disabled by the restriction.
        if (MailClient.Common.UI.MessageBox.Show(string.Format(Accounts_base.MailRestrictionText, (object) Application.ProductName, (object) e.Account.Configuration.AccountName), Accounts_base.MailRestriction, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
          return;
        Marshalling.InvokeForm.BeginInvoke(new MethodInvoker(() =>
        {
          e.Account.Configuration.Enabled = false;
          e.Account.Configuration.DisabledByRestriction = true;
        }));
      }));
    }

    /// <summary>
    /// Only removals matter here, and removed accounts are dropped from both lists.
    /// </summary>
    private void Accounts_CollectionChanged(
      object sender,
      NotifyCollectionChangedEventArgs<IAccount> e)
    {
      if (e.OldItems == null)
        return;
      foreach (IAccount oldItem in e.OldItems)
        this.allowedOnlineAccounts.Remove(oldItem);
      foreach (IAccount oldItem in e.OldItems)
        this.disallowedAccounts.Remove(oldItem);
    }
  }
}
