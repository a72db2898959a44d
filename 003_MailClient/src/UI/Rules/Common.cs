/*
 * Decides where a new mail rule is created for an account. It returns true with a null out value
 * for a local rule, true with a server-rules sub-account for a server rule, and false only when
 * the user cancels the choice dialog. Local is chosen without asking when the account is not a
 * MailAccount, has no server-rules sub-account, or that sub-account is offline.
 */
using System.Linq;

using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Accounts.Rules;
using MailClient.Filters.UserRules;
using MailClient.UI.Forms;

namespace MailClient.UI.Rules
{
    public static class Common
    {
        public static bool TryGetServerRulesAccount(System.Windows.Forms.IWin32Window owner, IAccount account, out IServerRulesAccount serverRulesAccount)
        {
            if (account is MailAccount mailAccount)
            {
                serverRulesAccount = mailAccount.Accounts.OfType<IServerRulesAccount>().FirstOrDefault();
                if (serverRulesAccount == null)
                    return true; // Create Local Rule

                if (!serverRulesAccount.IsOnline)
                {
                    serverRulesAccount = default;
                    return true;
                }

                // A stored DefaultRuleType of -1 means there is no remembered choice. A value of 0
                // always picks local and any other value always picks server, so the dialog is
                // skipped.
                if (Program.Settings.DefaultRuleType != -1)
                {
                    serverRulesAccount = Program.Settings.DefaultRuleType == 0 ? default : serverRulesAccount;
                    return true;
                }

                using (var formOptionSelect = FormOptionSelect.Create(Resources.UI.Forms.FormRuleTypeTitle, Resources.UI.Forms.FormRuleTypeCaption,
                    Resources.UI.Forms.FormRuleTypeOptionTitle1, string.Format(Resources.UI.Controls_base.CreateLocalRuleDescription, BrandingUtils.ShortBrandName), MultiResImageResources.Local,
                    Resources.UI.Forms.FormRuleTypeOptionTitle2, string.Format(Resources.UI.Controls_base.CreateServerRuleDescription, BrandingUtils.ShortBrandName), MultiResImageResources.Server,
                    allowAlwaysUseCheckBox: true))
                {
                    if (formOptionSelect.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                    {
                        // With the always-use box ticked, the selected index is saved, so later
                        // calls take the branch above. Option 0 is the local rule and option 1 the
                        // server rule.
                        if (formOptionSelect.AlwaysUse)
                            Program.Settings.DefaultRuleType = formOptionSelect.SelectedOption;

                        serverRulesAccount = formOptionSelect.SelectedOption == 0 ? default : serverRulesAccount;
                    }
                    else
                    {
                        serverRulesAccount = default;
                        return false;
                    }
                }
            }
            else
            {
                serverRulesAccount = default;
            }

            return true; // Create Local Rule
        }
    }
}
