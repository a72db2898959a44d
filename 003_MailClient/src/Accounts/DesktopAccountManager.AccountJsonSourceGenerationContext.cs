#pragma warning disable CS8667
#nullable restore
namespace MailClient.Accounts
{
    public sealed partial class DesktopAccountManager
    {
        // System.Text.Json source generation context for account data types.
        [System.Text.Json.Serialization.JsonSerializable(typeof(IAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Accounts.Mail.MailAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(DataFileAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.AirSync.AirSyncAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.CalDav.CalDavAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Exchange.ExchangeAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Gdata.GdataCalendarAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Gdata.GdataContactsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Gdata.GdataSettingsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.ZaltaVex.Settings.ZaltaVexSettingsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.ZaltaVex.Chat.ZaltaVexChatAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.ElroRix.ElroRixSettingsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Imap.ZaltaVexArchiveImapAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Imap.ZaltaVexDelegatedImapAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Imap.ZaltaVexPublicFolderImapAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Imap.DelegatedImapAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Imap.PublicFolderImapAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Imap.ImapAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Jabber.JabberAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.MDaemon.MDaemonSettingsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.OfflineAddressBook.OabAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Pop3.Pop3AccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.RocketChat.RocketChatAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Slack.SlackAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.SmarterMail.SmarterMailSettingsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Smtp.SmtpAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.Teams.TeamsAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.RalroVan.RalroVanAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.WebCal.WebCalAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Protocols.OnlineMeeting.SmarterMail.SmarterMailAccountConfiguration))]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
        [System.Text.Json.Serialization.JsonSerializable(typeof(Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
        private partial class AccountJsonSourceGenerationContext : global::System.Text.Json.Serialization.JsonSerializerContext, IAccountJsonSerializerContext
        {
        }
    }
}
#pragma warning disable CS8667
