/*
 * Asks the user whether to trust a server certificate that failed validation, using a warning
 * dialog shown on the UI thread with Connect, Do not connect and Show certificate buttons.
 * Choosing Show certificate opens the certificate viewer and then asks again with a fresh dialog,
 * so the loop ends only when another button is chosen.
 */
using System.Threading;
using System.Windows.Forms;

using MailClient.Common.UI;
using MailClient.Common.UI.TaskDialog;
using MailClient.UI.Forms;
using MailClient.UI.Security;
using MailClient.Security;

using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;

namespace MailClient.UI;

internal partial class DesktopCertificatePolicyManager : CertificatePolicyManager
{
    protected override (bool allow, bool permanently) AcceptCertificate(X509Certificate certificate, X509Certificate2? certificate2, X509Chain? chain, string host, string certificateError, CancellationToken cancellationToken)
    {
        int result;
        bool allow;
        bool permanently;
        do
        {
            TaskDialog taskDialog = new TaskDialog();
            TaskDialogButton[] buttons = new TaskDialogButton[3]
            {
                new TaskDialogButton(1, MailClient.Resources.CertificatePolicyManager.Connect),
                new TaskDialogButton(2, MailClient.Resources.CertificatePolicyManager.DoNotConnect),
                new TaskDialogButton(100, MailClient.Resources.CertificatePolicyManager.ShowCertificate)
            };
            taskDialog.Buttons = buttons;
            taskDialog.MainIcon = MessageBoxIcon.Warning;
            taskDialog.WindowTitle = MailClient.Resources.CertificatePolicyManager.VerifyCertificate;
            taskDialog.MainInstruction = string.Format(MailClient.Resources.CertificatePolicyManager.CantVerifyIdentity, Application.ProductName, host);
            taskDialog.Content = string.Format(MailClient.Resources.CertificatePolicyManager.VerifyCertificateContent, certificateError, host, certificate?.Subject ?? "", certificate?.Issuer ?? "", certificate?.GetExpirationDateString() ?? "");
            taskDialog.VerificationFlagChecked = false;
            taskDialog.VerificationText = MailClient.Resources.UI.Controls_base.DontAskMeAgain;
            TaskDialog dialog = taskDialog;
            X509Certificate2? certificate3 = certificate2;
            // Preset to 2 (do not connect), so if the dialog call never assigns a result, the
            // connection is refused.
            result = 2;

            Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
            {
                wizardInitial wizardInitial = Application.OpenForms.OfType<wizardInitial>().FirstOrDefault();
                // The dialog is owned by an open wizardInitial form if there is one, and otherwise
                // by the top-level form.
                result = dialog.Show(wizardInitial ?? UIUtils.FindTopLevelForm());
            }, cancellationToken);

            allow = result == 1;
            // "Don't ask me again" counts only together with Connect. Ticking it and then
            // declining does not make the refusal permanent.
            permanently = allow && dialog.VerificationFlagChecked;
            // When certificate2 is null, Show certificate displays nothing, but the loop still
            // repeats the question.
            if (result == 100 && certificate3 != null)
            {
                Marshalling.SafeInvoke(Marshalling.InvokeForm, delegate {
                    CertificateUI.DisplayCertificate(certificate3, UIUtils.FindTopLevelForm()?.Handle ?? IntPtr.Zero);
                }, cancellationToken);
            }
        }
        while (result == 100);
        return (allow: allow, permanently: permanently);
    }
}
