/*
 * Adds a menu item whose drop-down can create a mail rule from the current message or open the
 * rule manager. The host must set Mail, Account and ParentForm before the menu is used. Five
 * sub-items each hold a preset MailRule template in their Tag. Clicking one asks
 * Common.TryGetServerRulesAccount whether the rule goes local or to a server, then opens the rule
 * wizard with that template. Each time the drop-down opens, the first two captions are filled in
 * with the message's sender address and subject.
 */
using System;
using System.Windows.Forms;

using MailClient.Filters.UserRules;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.UI.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Accounts.Rules;
using MailClient.UI.Rules;
using System.Linq;


namespace MailClient.UI.Rules
{
    public class RuleFromMessageToolStripItem : ToolStripMenuItemEx
    {
        #region Properties

        public IMail Mail
        {
            get;
            set;
        }

        public IAccount Account
        {
            get;
            set;
        }

        public IWin32Window ParentForm
        {
            get;
            set;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// These are kept as fields so OnDropDownOpening can rewrite their captions. The
        /// constructor sets the raw resource strings, and the two captions used with string.Format
        /// get their placeholders filled only when the drop-down opens.
        /// </summary>
        private readonly ToolStripMenuItemEx createRuleFromFromToolStripItem;
        private readonly ToolStripMenuItemEx createRuleFromSubjectToolStripItem;
        private readonly ToolStripMenuItemEx createRuleBasedOnFromToolStripItem;
        private readonly ToolStripMenuItemEx createRuleBasedOnSubjectToolStripItem;
        private readonly ToolStripMenuItemEx createRuleFromMessageToolStripItem;
        private readonly ToolStripMenuItemEx createRuleManageRules;

        #endregion

        #region Construtors 

        public RuleFromMessageToolStripItem()
        {
            // The drop-down handler is attached only outside the designer, and Dispose detaches it
            // under the same condition.
            if (!UIUtils.DesignMode)
            {
                DropDownOpening += OnDropDownOpening;
            }

            // The first two templates set AskForFolder. The two "based on" templates set
            // SkipConditions and SkipExceptions instead, and the message template uses both sender
            // and subject with AskForFolder.
            createRuleFromFromToolStripItem = AddSubItem(Controls_base.CreateRuleFromFrom, new MailRule(true) { UseFrom = true, AskForFolder = true });
            createRuleFromSubjectToolStripItem = AddSubItem(Controls_base.CreateRuleFromSubject, new MailRule(true) { UseSubject = true, AskForFolder = true });
            DropDown.Items.Add(new ToolStripSeparator());

            createRuleBasedOnFromToolStripItem = AddSubItem(Controls_base.CreateRuleBasedOnFrom, new MailRule(false) { UseFrom = true, SkipConditions = true, SkipExceptions = true });
            createRuleBasedOnSubjectToolStripItem = AddSubItem(Controls_base.CreateRuleBasedOnSubject, new MailRule(false) { UseSubject = true, SkipConditions = true, SkipExceptions = true });
            DropDown.Items.Add(new ToolStripSeparator());

            createRuleFromMessageToolStripItem = AddSubItem(Controls_base.CreateRuleBasedOnMessage, new MailRule(false) { UseFrom = true, UseSubject = true, AskForFolder = true });
            createRuleManageRules = AddSubItem(Controls_base.CreateRuleManageRules, OnManageRulesClicked);
        }

        #endregion

        #region Private Methods

        private ToolStripMenuItemEx AddSubItem(string text, EventHandler onClick)
        {
            var item = new ToolStripMenuItemEx(text);
            item.Click += onClick;
            DropDown.Items.Add(item);
            return item;
        }

        private ToolStripMenuItemEx AddSubItem(string text, MailRule rule)
        {
            var item = new ToolStripMenuItemEx(text);
            item.Tag = rule;
            item.Click += OnCreateRuleClicked;
            DropDown.Items.Add(item);
            return item;
        }

        private void OnCreateRuleClicked(object sender, EventArgs e)
        {
            if (Mail != null)
            {
                // The template comes from the clicked item's Tag, set by the MailRule overload of
                // AddSubItem. If Mail is not set, the click does nothing.
                if (sender is ToolStripMenuItemEx item && item.Tag is MailRule rule)
                {
                    // A false result means the user cancelled the local-or-server dialog, so no
                    // wizard opens. A true result with a null account means a local rule.
                    if (Common.TryGetServerRulesAccount(ParentForm, Account, out IServerRulesAccount serverRulesAccount))
                    {
                        wizardRule.ShowWizard(ParentForm, rule, Mail, serverRulesAccount);
                    }
                }
            }
        }

        public void OnManageRulesClicked(object sender, EventArgs e)
        {
            IServerRulesAccount serverRulesAccount = default;
            // Unlike rule creation, this takes the first server-rules sub-account without checking
            // whether it is online and without asking the user. For other account types it passes
            // null.
            if (Account is MailAccount mailAccount)
                serverRulesAccount = mailAccount.Accounts.OfType<IServerRulesAccount>().FirstOrDefault();

            formRuleManager.ShowRules(serverRulesAccount, true);
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            base.OnDropDownShow(e);

        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (!UIUtils.DesignMode && disposing)
            {
                DropDownOpening -= OnDropDownOpening;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Protected And Public Methods

        protected virtual void OnDropDownOpening(object sender, EventArgs e)
        {
            if (!UIUtils.DesignMode && Mail != null)
            {
                // Both values are cut to 50 characters before going into the captions. Ampersands
                // are escaped so the menu shows them as text instead of treating them as mnemonic
                // markers.
                string from = TrimText(Mail.Envelope.From.Address, 50);
                string subject = TrimText(Mail.Envelope.Subject, 50);

                createRuleFromFromToolStripItem.Text = string.Format(Controls_base.CreateRuleFromFrom, from.EscapeAmpersand()); ;
                createRuleFromSubjectToolStripItem.Text = string.Format(Controls_base.CreateRuleFromSubject, subject.EscapeAmpersand());
                createRuleBasedOnFromToolStripItem.Text = Controls_base.CreateRuleBasedOnFrom;
                createRuleBasedOnSubjectToolStripItem.Text = Controls_base.CreateRuleBasedOnSubject;
                createRuleFromMessageToolStripItem.Text = Controls_base.CreateRuleBasedOnMessage;
                createRuleManageRules.Text = Controls_base.CreateRuleManageRules;
            }
        }

        /// <summary>
        /// Returns text unchanged if it is at most maxCharacters long; otherwise it returns the
        /// first maxCharacters characters plus an ellipsis. For example, a 60-character subject
        /// becomes 50 characters plus "…", 51 in all.
        /// </summary>
        private string TrimText(string text, int maxCharacters)
		{
			if(text.Length <= maxCharacters)
			{
				return text;
			}

			return text[..maxCharacters] + "…";
		}

		#endregion
	}
}
