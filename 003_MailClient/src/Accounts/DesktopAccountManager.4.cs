using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;

namespace MailClient.Accounts
{
	public sealed partial class DesktopAccountManager : AccountManager
	{
		/// <summary>
		/// Every account setting type that is saved or loaded as JSON must be listed here, because
		/// the generator only emits metadata for listed types and a missing type fails at run time
		/// instead of at build time.
		/// </summary>
#if false
		[JsonSerializable(typeof(IAccountConfiguration))]
		[JsonSerializable(typeof(Mail.MailAccountConfiguration))]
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
		[JsonSerializable(typeof(Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
		[JsonSerializable(typeof(Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
		[JsonSerializable(typeof(Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
		[JsonSerializable(typeof(Protocols.OnlineMeeting.SmarterMail.SmarterMailAccountConfiguration))]
		private partial class AccountJsonSourceGenerationContext : JsonSerializerContext, IAccountJsonSerializerContext
		{
			// Writes ZaltaVex settings without reflection, so the property order here is the order
			// in the output JSON. A new property on the type is not written until a line is added
			// here.
			private void ZaltaVexSettingsAccountConfigurationSerializeHandler(System.Text.Json.Utf8JsonWriter writer, Protocols.ZaltaVex.Settings.ZaltaVexSettingsAccountConfiguration value)
			{
				// The cast to object makes this a reference check that ignores any overloaded ==
				// on the type. A null value is written as JSON null rather than as an empty
				// object.
				if ((object)value == null)
				{
					writer.WriteNullValue();
					return;
				}
				writer.WriteStartObject();
				writer.WriteString(PropName_BindingConfigurationUID, value.BindingConfigurationUID);
				writer.WriteString(PropName_Server, value.Server);
				writer.WriteString(PropName_LicenseKey, value.LicenseKey);
				writer.WriteString(PropName_AccountName, value.AccountName);
				// Credentials is nested, so its name is written first and its own handler writes
				// the value object.
				writer.WritePropertyName(PropName_Credentials);
				CredentialsConfigurationSerializeHandler(writer, value.Credentials);
				writer.WriteBoolean(PropName_Enabled, value.Enabled);
				writer.WriteBoolean(PropName_DisabledByRestriction, value.DisabledByRestriction);
				writer.WriteNumber(PropName_Priority, value.Priority);
				writer.WriteBoolean(PropName_EnableLog, value.EnableLog);
				writer.WriteString(PropName_CreationTime, value.CreationTime);
				writer.WriteString(PropName_VersionString, value.VersionString);
				writer.WritePropertyName(PropName_AvatarType);
				// AvatarType is a nullable int, so it goes through the serializer with
				// NullableInt32 metadata, which writes null when it has no value.
				System.Text.Json.JsonSerializer.Serialize(writer, value.AvatarType, NullableInt32);
				// Avatar bytes are written as a Base64 string, as JSON has no binary type.
				writer.WriteBase64String(PropName_Avatar, value.Avatar);
				writer.WriteString(PropName_AccountGroup, value.AccountGroup);
				writer.WriteEndObject();
			}

			public JsonTypeInfo<Protocols.ImageWay.ImageWaySettingsAccountConfiguration> ImageWaySettingsAccountConfiguration
			{
				get
				{
					// The type info is resolved once through Options and cached in the field. A
					// race between threads at most resolves it twice.
					return _ImageWaySettingsAccountConfiguration ?? (_ImageWaySettingsAccountConfiguration = (JsonTypeInfo<Protocols.ImageWay.ImageWaySettingsAccountConfiguration>)Options.GetTypeInfo(typeof(Protocols.ImageWay.ImageWaySettingsAccountConfiguration)));
				}
			}

			private JsonTypeInfo<Protocols.ImageWay.ImageWaySettingsAccountConfiguration> Create_ImageWaySettingsAccountConfiguration(JsonSerializerOptions options)
			{
				JsonTypeInfo<Protocols.ImageWay.ImageWaySettingsAccountConfiguration> jsonTypeInfo;
				// A custom converter registered on the options at run time takes precedence over
				// the generated metadata.
				if (!TryGetTypeInfoForRuntimeCustomConverter<Protocols.ImageWay.ImageWaySettingsAccountConfiguration>(options, out jsonTypeInfo))
				{
					JsonObjectInfoValues<Protocols.ImageWay.ImageWaySettingsAccountConfiguration> objectInfo = new JsonObjectInfoValues<Protocols.ImageWay.ImageWaySettingsAccountConfiguration>
					{
						ObjectCreator = null,
						ObjectWithParameterizedConstructorCreator = (object[] args) => new Protocols.ImageWay.ImageWaySettingsAccountConfiguration((string)args[0], (CredentialsConfiguration)args[1]),
						PropertyMetadataInitializer = (_) => ImageWaySettingsAccountConfigurationPropInit(options),
						ConstructorParameterMetadataInitializer = ImageWaySettingsAccountConfigurationCtorParamInit,
						ConstructorAttributeProviderFactory = () => typeof(Protocols.ImageWay.ImageWaySettingsAccountConfiguration).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(string), typeof(CredentialsConfiguration) }, null),
						SerializeHandler = ImageWaySettingsAccountConfigurationSerializeHandler
					};
					jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<Protocols.ImageWay.ImageWaySettingsAccountConfiguration>(options, objectInfo);
					// A null NumberHandling means the setting in options applies.
					jsonTypeInfo.NumberHandling = null;
				}
				// This marks the type info as coming from this context, so the options can match
				// it back to this resolver.
				jsonTypeInfo.OriginatingResolver = this;
				return jsonTypeInfo;
			}
		}
#endif
	}
}
