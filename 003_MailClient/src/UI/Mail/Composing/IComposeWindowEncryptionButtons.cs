/*
 * Exposes the checked state of the compose window's encrypt and sign buttons.
 */
namespace MailClient.UI.Mail.Composing
{
    internal interface IComposeWindowEncryptionButtons
    {
        bool EncryptButtonChecked { get; set; }
        bool SignButtonChecked { get; set; }
    }
}
