using System.Text.Json.Serialization;

namespace MailClient.Accounts
{
    /// <summary>
    /// Manages the client's accounts.
    /// </summary>
    public sealed partial class DesktopAccountManager : AccountManager
    {
        // JSON source generation context for account configurations
#if false
        [JsonSerializable(typeof(IAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Accounts.Mail.MailAccountConfiguration))]
        [JsonSerializable(typeof(DataFileAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.AirSync.AirSyncAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.CalDav.CalDavAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Exchange.ExchangeAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Gdata.GdataCalendarAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Gdata.GdataContactsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Gdata.GdataSettingsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.ZaltaVex.Settings.ZaltaVexSettingsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.ZaltaVex.Chat.ZaltaVexChatAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.ImageWay.ImageWaySettingsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Imap.ZaltaVexArchiveImapAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Imap.ZaltaVexDelegatedImapAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Imap.ZaltaVexPublicFolderImapAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Imap.DelegatedImapAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Imap.PublicFolderImapAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Imap.ImapAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Jabber.JabberAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.MDaemon.MDaemonSettingsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.OfflineAddressBook.OabAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Pop3.Pop3AccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.RocketChat.RocketChatAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Slack.SlackAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.SmarterMail.SmarterMailSettingsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Smtp.SmtpAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.Teams.TeamsAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.TurkCell.TurkCellAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.WebCal.WebCalAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Protocols.OnlineMeeting.SmarterMail.SmarterMailAccountConfiguration))]
        [JsonSerializable(typeof(MailClient.Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
        [JsonSerializable(typeof(MailClient.Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
        [JsonSerializable(typeof(MailClient.Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
        private partial class AccountJsonSourceGenerationContext : JsonSerializerContext, IAccountJsonSerializerContext
        {
        }
#endif
    }
}
