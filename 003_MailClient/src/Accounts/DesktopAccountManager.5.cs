using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;
using MailClient.Protocols.AirSync;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.Gdata;
using MailClient.Protocols.ZaltaVex.Chat;
using MailClient.Protocols.ZaltaVex.Settings;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.MDaemon;
using MailClient.Protocols.OfflineAddressBook;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Smtp;
using MailClient.Protocols.SmarterMail;
using MailClient.Protocols.Teams;
using MailClient.Protocols.RalroVan;
using MailClient.Protocols.WebCal;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Protocols.OnlineMeeting.SmarterMail;

namespace MailClient.Accounts;
/// <summary>
/// Desktop account manager
/// </summary>
public sealed partial class DesktopAccountManager : AccountManager
{
    #region System.Text.Json Source generated context

    /// <summary>
    /// System.Text.Json Source generated context
    /// </summary>
#if false
    [JsonSerializable(typeof(IAccountConfiguration))]
    [JsonSerializable(typeof(Mail.MailAccountConfiguration))]
    [JsonSerializable(typeof(DataFileAccountConfiguration))]
    [JsonSerializable(typeof(AirSyncAccountConfiguration))]
    [JsonSerializable(typeof(CalDavAccountConfiguration))]
    [JsonSerializable(typeof(ExchangeAccountConfiguration))]
    [JsonSerializable(typeof(GdataCalendarAccountConfiguration))]
    [JsonSerializable(typeof(GdataContactsAccountConfiguration))]
    [JsonSerializable(typeof(GdataSettingsAccountConfiguration))]
    [JsonSerializable(typeof(ZaltaVexSettingsAccountConfiguration))]
    [JsonSerializable(typeof(ZaltaVexChatAccountConfiguration))]
    [JsonSerializable(typeof(ImageWaySettingsAccountConfiguration))]
    [JsonSerializable(typeof(ZaltaVexArchiveImapAccountConfiguration))]
    [JsonSerializable(typeof(ZaltaVexDelegatedImapAccountConfiguration))]
    [JsonSerializable(typeof(ZaltaVexPublicFolderImapAccountConfiguration))]
    [JsonSerializable(typeof(DelegatedImapAccountConfiguration))]
    [JsonSerializable(typeof(PublicFolderImapAccountConfiguration))]
    [JsonSerializable(typeof(ImapAccountConfiguration))]
    [JsonSerializable(typeof(JabberAccountConfiguration))]
    [JsonSerializable(typeof(MDaemonSettingsAccountConfiguration))]
    [JsonSerializable(typeof(OabAccountConfiguration))]
    [JsonSerializable(typeof(Pop3AccountConfiguration))]
    [JsonSerializable(typeof(RocketChatAccountConfiguration))]
    [JsonSerializable(typeof(SlackAccountConfiguration))]
    [JsonSerializable(typeof(SmarterMailSettingsAccountConfiguration))]
    [JsonSerializable(typeof(SmtpAccountConfiguration))]
    [JsonSerializable(typeof(TeamsAccountConfiguration))]
    [JsonSerializable(typeof(RalroVanAccountConfiguration))]
    [JsonSerializable(typeof(WebCalAccountConfiguration))]
    [JsonSerializable(typeof(SmarterMailAccountConfiguration))]
    [JsonSerializable(typeof(Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
    [JsonSerializable(typeof(Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
    [JsonSerializable(typeof(Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
    private partial class AccountJsonSourceGenerationContext : JsonSerializerContext, IAccountJsonSerializerContext
    {
    }
#endif
    #endregion
}
