/*
 * Sorts displayed messages into mail, instant messages and communication-history mail.
 */
namespace MailClient.UI.Controls.ControlMessageDetail
{
    public enum MessageDisplayInfoType
    {
        Mail,
        IMMessage,
        CommunicationHistoryMail
    }
}
