/*
 * Declares how a message view builds and drives its header. Header HTML goes either to a
 * TextWriter or to a StringBuilder, while script is collected in a separate builder. Named actions
 * are handed back with the same display info and message id. A contact can also be turned into a
 * URL.
 */
using System.IO;
using System.Text;

using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    public interface IMessageBehaviorHandler
    {
        void GetHtmlForMessageHeader(
            MessageDisplayInfo displayInfo,
            ContactItem contact,
            string messageId,
            TextWriter htmlWriter,
            StringBuilder javaScriptBuilder);

        void GetHtmlForMessageHeader(
            MessageDisplayInfo displayInfo,
            ContactItem contact,
            string messageId,
            StringBuilder htmlbuilder,
            StringBuilder javaScriptBuilder);

        void HandleAction(
            MessageDisplayInfo displayInfo,
            string action,
            string messageId);

        string GetContactUrl(ContactItem contact, MessageDisplayInfo info);
    }
}
