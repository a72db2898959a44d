/*
 * Previews the chat control with a built-in history provider that returns a fixed two-message
 * conversation between sample contacts. Visualize sizes the control, builds channel properties for
 * the sample IM account and the first contact, disables the input box and binds the channel to the
 * provider. The control then asks the provider for history: the older-messages request yields the
 * two sample messages, and the later-messages request yields an empty page. Both flags for more
 * history are false, so no further pages are expected.
 */
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application.Contact;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.Chat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Storage.Application;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class ChatVisualizer : GenericControlVisualizer<ControlChat>
    {
        /// <summary>
        /// Serves canned history and holds no state; Reset and Dispose have nothing to release.
        /// </summary>
        private class VisualiserHistoryProvider : IMessageHistoryProvider, IDisposable
        {
            public VisualiserHistoryProvider()
            {
            }

            /// <summary>
            /// Both false, so the chat has no reason to ask for more pages beyond the first load.
            /// </summary>
            public virtual bool HasOlderMessages { get => false; }
            public virtual DateTime OldestMessageDate { get => default(DateTime); }
            public virtual bool HasLaterMessages { get => false; }
            public virtual DateTime LatestMessageDate { get => default(DateTime); }

            public void Reset()
            {
            }

            /// <summary>
            /// Builds the page anew on each call, with times taken relative to the current UTC
            /// time. The cancellation token is ignored, and the task is already complete when
            /// returned.
            /// </summary>
            public Task<ChatPage> GetOlderMessages(CancellationToken cancellationToken)
            {
                var imAccount = ChatProvider.GetIMAccount();
                // The contact folder needs at least two contacts; otherwise First throws
                // InvalidOperationException.
                ContactItem myself = ContactsProvider.GetContactFolder().ContactItems.First();
                ContactItem Janice = ContactsProvider.GetContactFolder().ContactItems.Skip(1).First();
                ContactItem Jim = ContactsProvider.GetContactFolder().ContactItems.Skip(1).First();
                // The message bodies are HTML with mention anchors whose contact attribute carries
                // the mentioned contact's primary IM identifier. The "mention" and "mention_me"
                // classes set the two mentions apart.
                var text1 = $"Hello <a class=\"mention\" href=\"contact://{Janice.PrimaryIM.Uin}\" contact=\"{Janice.PrimaryIM.Uin}\">Jim Faulkner</a>, how are you?";
                var text2 = $"I'm fine, thanks for asking <a class=\"mention_me\" href=\"contact://{myself.PrimaryIM.Uin}\" contact=\"{myself.PrimaryIM.Uin}\">John Doe</a>.";
                // One incoming message dated 15 minutes ago, before the outgoing one dated now, so
                // the page is in time order.
                var message1 = new IMMessageComposer(Jim.DataObject.Oid, myself, Jim, IMType.ICQ, myself.PrimaryIM.Uin, IMFlags.Incoming, DateTime.UtcNow.AddMinutes(-15), string.Empty, string.Empty, text1, MessageType.Normal, null, null, null, null);
                var message2 = new IMMessageComposer(Jim.DataObject.Oid, Janice, Jim, IMType.ICQ, Janice.PrimaryIM.Uin, IMFlags.Outgoing, DateTime.UtcNow, string.Empty, string.Empty, text2, MessageType.Normal, null, null, null, null);
                ChatPage page = new ChatPage(new List<IIMMessage>()
                {
                    message1,
                    message2
                });
                return Task.FromResult(page);
            }

            public Task<ChatPage> GetLaterMessages(CancellationToken cancellationToken)
            {
                // Returns an empty page, so nothing newer than the sample conversation exists.
                return Task.FromResult(new ChatPage(new List<Storage.Application.IM.IMMessage>()));
            }

            protected virtual Task<ChatPage> GetOlderMessagesInt(CancellationToken cancellationToken)
            {
                return Task.FromResult(ChatPage.Empty);
            }

            protected virtual Task<ChatPage> GetLatterMessagesInt(CancellationToken cancellationToken)
            {
                return Task.FromResult(ChatPage.Empty);
            }

            public virtual ChatMessageActionType GetSupportedMessageActions(IIMMessage message)
            {
                return (ChatMessageActionType)26;
            }

            public virtual ChatChannelActionType GetSupportedChannelActions(ChannelInfo channelInfo, IContact selectedMember)
            {
                return (ChatChannelActionType)0;
            }

            /// <inheritdoc />
            protected virtual void Dispose(bool disposing)
            {
            }

            /// <inheritdoc />
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public override void Visualize(ControlPreviewPanel parent)
        {
            base.Visualize(parent);
            control.Size = ScaleUtils.Scale(parent, new System.Drawing.Size(450, 350));
            IIMAccount account = ChatProvider.GetIMAccount();
            var sample = ContactsProvider.GetContactFolder().ContactItems.First();
            // Message selection and reply are turned on so their theme colors and actions can
            // appear in the preview.
            var chatProperties = new ChatProperties(account, sample) { EnableMessageSelection = true, CanReplyToMessage = true };
            var provider = new VisualiserHistoryProvider();
            // Disabling the text box stops the user from composing messages in the preview.
            control.TextBox.Enabled = false;
            // Binding the channel triggers history loading through the provider above.
            control.SetChannel(chatProperties, provider);
        }
    }
}
