using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using MailClient;
using MailClient.Contact;
using MailClient.Schedule.Event;
using MailClient.Schedule.Task;

namespace MailClient.Accounts;

/// <summary>
/// Account manager implementation for a desktop version of client.
/// </summary>
public sealed partial class DesktopAccountManager : AccountManager
{
    /// <summary>
    /// Each type named here gets serialization metadata built at compile time, so reading or
    /// writing a settings type that is not listed has no metadata in this context and cannot go
    /// through it. Adding a new account configuration therefore needs its own attribute line here.
    /// Three different types share the simple name UnsupportedFields, and the generated context
    /// exposes one property per type, named after the type by default. TypeInfoPropertyName gives
    /// the contact, event and task versions distinct property names so the generated members do not
    /// collide. The nested class is partial because the source generator supplies its body. It also
    /// implements IAccountJsonSerializerContext, which lets code that knows only that interface use
    /// this generated context.
    /// </summary>
#if false
    [JsonSerializable(typeof(IAccountConfiguration))]
    [JsonSerializable(typeof(Accounts.Mail.MailAccountConfiguration))]
    [JsonSerializable(typeof(DataFileAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.AirSync.AirSyncAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.CalDav.CalDavAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Exchange.ExchangeAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Gdata.GdataCalendarAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Gdata.GdataContactsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Gdata.GdataSettingsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.ZaltaVex.Settings.ZaltaVexSettingsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.ZaltaVex.Chat.ZaltaVexChatAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.ImageWay.ImageWaySettingsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Imap.ZaltaVexArchiveImapAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Imap.ZaltaVexDelegatedImapAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Imap.ZaltaVexPublicFolderImapAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Imap.DelegatedImapAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Imap.PublicFolderImapAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Imap.ImapAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Jabber.JabberAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.MDaemon.MDaemonSettingsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.OfflineAddressBook.OabAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Pop3.Pop3AccountConfiguration))]
    [JsonSerializable(typeof(Protocols.RocketChat.RocketChatAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Slack.SlackAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.SmarterMail.SmarterMailSettingsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Smtp.SmtpAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.Teams.TeamsAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.TurkCell.TurkCellAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.WebCal.WebCalAccountConfiguration))]
    [JsonSerializable(typeof(Protocols.OnlineMeeting.SmarterMail.SmarterMailAccountConfiguration))]
    [JsonSerializable(typeof(MailClient.Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
    [JsonSerializable(typeof(MailClient.Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
    [JsonSerializable(typeof(MailClient.Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
    private partial class AccountJsonSourceGenerationContext : JsonSerializerContext, IAccountJsonSerializerContext;
#endif
}
