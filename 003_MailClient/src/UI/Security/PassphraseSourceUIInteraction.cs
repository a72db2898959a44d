/*
 * Asks the user for a private key's passphrase through a modal password dialog. The dialog is
 * built and shown inside Marshalling.SafeInvoke with Marshalling.InvokeForm, and its result is
 * written to a local that the returned task wraps. An optional owner window parents the dialog. A
 * flag can route the dialog through the long-operation service's HideFormsForAction.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using MailClient.Common.UI;
using MailClient.Resources.UI;
using MailClient.Resources;
using MailClient.UI.Forms;
using MailClient.Security;

namespace MailClient.UI.Security
{
    public class PassphraseSourceUIInteraction : IPassphraseSourceUIInteraction
    {
        private readonly IWin32Window owner;
        private readonly bool hideLongOperationForms;

        public PassphraseSourceUIInteraction(IWin32Window owner = null, bool hideLongOperationForms = false)
        {
            this.owner = owner;
            this.hideLongOperationForms = hideLongOperationForms;
        }

        public Task<string> AskForPasswordAsync(bool interactive, string userId, long keyId, string caption = null)
        {
            string password = null;

            // When not interactive no dialog is shown and the result is null.
            if (interactive)
            {
                Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
                {
                    void Operation()
                    {
                        var message = String.Format("{0}\n\n{1}: {2}\n{3}: {4}", 
                            MailClient.Resources.UI.Security.EnterPasswordForPrivateKey, 
                            Security_base.UserID, 
                            userId, 
                            Security_base.KeyID, 
                            keyId.ToString("X"));

                        using (var dlg = new FormPasswordInputDialog(message, caption ?? MailClient.Resources.UI.Security.EnterPassword))
                        {
                            dlg.StartPosition = FormStartPosition.CenterParent;

                            // Cancelling leaves password null, so callers must treat null as no
                            // passphrase given.
                            if (dlg.ShowDialog(owner) == DialogResult.OK)
                                password = dlg.Password;
                        }
                    }

                    if (hideLongOperationForms)
                    {
                        Program.LongOperationService.HideFormsForAction(Operation);
                    }
                    else
                    {
                        Operation();
                    }
                });
            }

            // The task is already completed; nothing is awaited.
            return Task.FromResult(password);
        }
    }
}
