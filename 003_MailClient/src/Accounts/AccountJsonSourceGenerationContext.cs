namespace MailClient.Accounts;

public sealed partial class DesktopAccountManager : AccountManager
{
    /// <summary>
    /// Each type listed below gets serialization metadata in this context, so an account type that
    /// is missing here cannot be saved or loaded through it. The three UnsupportedFields types
    /// share a simple name, and each is given a distinct TypeInfoPropertyName so their metadata
    /// properties do not clash.
    /// </summary>
#if false
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "9.0.14.36724")]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Accounts.DataFileAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.AirSync.AirSyncAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.CalDav.CalDavAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Exchange.ExchangeAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Gdata.GdataCalendarAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Gdata.GdataContactsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Gdata.GdataSettingsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.ZaltaVex.Settings.ZaltaVexSettingsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.ZaltaVex.Chat.ZaltaVexChatAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.ImageWay.ImageWaySettingsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Imap.ZaltaVexArchiveImapAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Imap.ZaltaVexDelegatedImapAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Imap.ZaltaVexPublicFolderImapAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Imap.DelegatedImapAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Imap.PublicFolderImapAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Imap.ImapAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Jabber.JabberAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.MDaemon.MDaemonSettingsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.OfflineAddressBook.OabAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Pop3.Pop3AccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.RocketChat.RocketChatAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Slack.SlackAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.SmarterMail.SmarterMailSettingsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Smtp.SmtpAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.Teams.TeamsAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.TurkCell.TurkCellAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.WebCal.WebCalAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Protocols.OnlineMeeting.SmarterMail.SmarterMailAccountConfiguration))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::MailClient.IAccountConfiguration))]
    private partial class AccountJsonSourceGenerationContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::MailClient.IAccountJsonSerializerContext
    {
        // Builds the property table for MailAccountConfiguration: 13 entries declared on the class
        // itself, then 12 from BindingAccountConfiguration, then 14 from AccountConfiguration.
        // Without an explicit order attribute, JSON output follows this array order, so a saved
        // mail account lists its own settings first and the shared base settings last. Eight
        // entries are marked to be always ignored, so 31 of the 39 properties are actually
        // written.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] MailAccountConfigurationPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The length must equal the number of entries filled in below. A smaller array throws
            // IndexOutOfRangeException while the table is built. A larger one leaves null slots
            // behind.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[39];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // This line and the next three fields describe the member as a public, non-virtual
                // instance property. AttributeProviderFactory looks up the same property by name
                // and type through reflection, so renaming or retyping the property without
                // updating these strings makes that lookup return null.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).IncludeInGlobalOperations,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).IncludeInGlobalOperations = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IncludeInGlobalOperations",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("IncludeInGlobalOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            // CreatePropertyInfo binds the descriptor to these options. The resulting entry only
            // takes effect once the whole array is returned and attached to the type's metadata.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).UseSeparateFolderTree,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).UseSeparateFolderTree = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "UseSeparateFolderTree",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("UseSeparateFolderTree", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).ProviderName!,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).ProviderName = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ProviderName",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("ProviderName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            // The two flags below mark ProviderName as non-nullable in both directions. When the
            // options respect nullable annotations, writing a null ProviderName or reading a JSON
            // null into it throws JsonException. When they do not, null passes through silently.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;

            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).AdvancedParameters!,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).AdvancedParameters = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AdvancedParameters",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("AdvancedParameters", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info3);
            properties[3].IsGetNullable = false;
            properties[3].IsSetNullable = false;

            // AdvancedParametersArgs is never written or read. Its getter and setter are null, and
            // JsonIgnoreCondition.Always keeps the serializer from touching it. After a load, its
            // value depends only on what the class itself computes or initializes.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyList<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AdvancedParametersArgs",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("AdvancedParametersArgs", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.IReadOnlyList<string>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IReadOnlyList<string>>(options, info4);
            // Only the getter's nullability is recorded here, because the property is ignored in
            // both directions. This flag has no effect on saving.
            properties[4].IsGetNullable = false;

            // ArchivingScope is an enum with no converter of its own. Unless the options add a
            // JsonStringEnumConverter, it is saved as its underlying number, so reordering or
            // renumbering enum members changes what old files mean on load.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.ArchivingScope>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).ArchivingScope,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).ArchivingScope = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ArchivingScope",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("ArchivingScope", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.ArchivingScope), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.ArchivingScope>(options, info5);

            // AccountType is virtual and always ignored, so each subclass reports its own value at
            // run time instead of reading it from JSON. A type field present in the file has no
            // effect through this property.
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.AccountType>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AccountType",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("AccountType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.AccountType), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.AccountType>(options, info6);

            // The preset dictionaries are written as JSON objects keyed by the string key. Reading
            // two identical keys in one object lets the later value replace the earlier one under
            // default options.
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::MailClient.Security.SigningEncryptionPreset>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).SigningEncryptionPresets!,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).SigningEncryptionPresets = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SigningEncryptionPresets",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("SigningEncryptionPresets", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.IDictionary<string, global::MailClient.Security.SigningEncryptionPreset>), global::System.Array.Empty<global::System.Type>(), null),
            };
            // With nullable annotations respected, a JSON null for SigningEncryptionPresets throws
            // on read, and a null dictionary throws on write. An empty object {} is the way to
            // store "no presets".
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IDictionary<string, global::MailClient.Security.SigningEncryptionPreset>>(options, info7);
            properties[7].IsGetNullable = false;
            properties[7].IsSetNullable = false;

            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::MailClient.Accounts.Mail.SignaturePreset>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).SignaturePresets!,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).SignaturePresets = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SignaturePresets",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("SignaturePresets", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.IDictionary<string, global::MailClient.Accounts.Mail.SignaturePreset>), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Same rules as the signing presets: non-null both ways when annotations are
            // respected, and the whole dictionary is replaced on load.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IDictionary<string, global::MailClient.Accounts.Mail.SignaturePreset>>(options, info8);
            properties[8].IsGetNullable = false;
            properties[8].IsSetNullable = false;

            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IDictionary<string, global::MailClient.Accounts.Mail.TemplatePreset>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).TemplatePresets!,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).TemplatePresets = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TemplatePresets",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("TemplatePresets", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.IDictionary<string, global::MailClient.Accounts.Mail.TemplatePreset>), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Same rules again for template presets.
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IDictionary<string, global::MailClient.Accounts.Mail.TemplatePreset>>(options, info9);
            properties[9].IsGetNullable = false;
            properties[9].IsSetNullable = false;

            // CatchAllEnabled uses the options' default ignore condition. A missing key leaves the
            // constructor's value in place rather than forcing false.
            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).CatchAllEnabled,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).CatchAllEnabled = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CatchAllEnabled",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("CatchAllEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info10);

            // SaveToSent follows the same rule. A file that lacks the key keeps the class default,
            // which may not be false.
            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).SaveToSent,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).SaveToSent = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SaveToSent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("SaveToSent", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info11);

            // GrantedScopes is a string array with no nullability flags set. Null is written and
            // read as JSON null whatever the options say, and an empty array stays an empty array.
            var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).GrantedScopes!,
                Setter = static (obj, value) => ((global::MailClient.Accounts.Mail.MailAccountConfiguration)obj).GrantedScopes = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GrantedScopes",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.Accounts.Mail.MailAccountConfiguration).GetProperty("GrantedScopes", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string[]>(options, info12);

            // ProtocolName is declared on BindingAccountConfiguration and is virtual. Being always
            // ignored, it comes from the runtime type, never from the file, so two accounts cannot
            // disagree with their class about the protocol.
            var info13 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ProtocolName",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("ProtocolName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info13);
            // Only get-nullability is set because the property is never read back.
            properties[13].IsGetNullable = false;

            // EmailAddress is a MailClient.Mail.MailAddress. Its JSON shape is whatever the
            // metadata for MailAddress produces in these options, since no converter is named
            // here.
            var info14 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.Mail.MailAddress>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).EmailAddress,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).EmailAddress = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EmailAddress",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("EmailAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.Mail.MailAddress), global::System.Array.Empty<global::System.Type>(), null),
            };
            // With annotations respected, saving an account whose EmailAddress is null throws, and
            // so does loading a file where it is JSON null. This means an unaddressed account can
            // fail the whole save.
            properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.Mail.MailAddress>(options, info14);
            properties[14].IsGetNullable = false;
            properties[14].IsSetNullable = false;

            var info15 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.Mail.MailAddress[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).Aliases!,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).Aliases = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Aliases",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("Aliases", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.Mail.MailAddress[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Aliases and AutoBcc are arrays that must not be null under respected annotations.
            // Use an empty array for "none".
            properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.Mail.MailAddress[]>(options, info15);
            properties[15].IsGetNullable = false;
            properties[15].IsSetNullable = false;

            // UseAliasesFromSubaccounts is always ignored. Only DontUseAliasesFromSubaccounts, the
            // next entry, reaches the file, so any relation between the two exists only in the
            // class.
            var info16 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "UseAliasesFromSubaccounts",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("UseAliasesFromSubaccounts", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info16);

            // This is the persisted flag of the alias pair. Because a missing key keeps the
            // constructor value, an older file without it does not flip alias behaviour by itself.
            var info17 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).DontUseAliasesFromSubaccounts,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).DontUseAliasesFromSubaccounts = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DontUseAliasesFromSubaccounts",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("DontUseAliasesFromSubaccounts", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info17);

            var info18 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.Mail.MailAddress[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).AutoBcc!,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).AutoBcc = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AutoBcc",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("AutoBcc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.Mail.MailAddress[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Same non-null rule as Aliases applies to AutoBcc.
            properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.Mail.MailAddress[]>(options, info18);
            properties[18].IsGetNullable = false;
            properties[18].IsSetNullable = false;

            // The three default folder paths carry no nullability flags. Each may be saved and
            // loaded as JSON null, which the rest of the client must accept as "no default
            // folder".
            var info19 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).DefaultSchedulingFolderPath,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).DefaultSchedulingFolderPath = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DefaultSchedulingFolderPath",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("DefaultSchedulingFolderPath", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info19);

            var info20 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).DefaultTaskFolderPath,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).DefaultTaskFolderPath = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DefaultTaskFolderPath",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("DefaultTaskFolderPath", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info20);

            var info21 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).DefaultContactFolderPath,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).DefaultContactFolderPath = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DefaultContactFolderPath",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("DefaultContactFolderPath", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info21);

            // AccountConfigurations is never saved. Sub-accounts therefore are not nested inside
            // this object's JSON and must be stored and linked through other means, or they are
            // lost on reload.
            var info22 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.Collections.IBindableList<global::MailClient.IAccountConfiguration>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AccountConfigurations",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("AccountConfigurations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.Collections.IBindableList<global::MailClient.IAccountConfiguration>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.Collections.IBindableList<global::MailClient.IAccountConfiguration>>(options, info22);
            // The get-nullability flag has no effect because the property is ignored.
            properties[22].IsGetNullable = false;

            // Authentication is marked Never, which overrides the options' DefaultIgnoreCondition.
            // It is always written, even when it holds null or its default, so the key is present
            // in every saved mail account.
            var info23 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.AuthenticationSource>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).Authentication!,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).Authentication = value!,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Never,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Authentication",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("Authentication", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.AuthenticationSource), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.AuthenticationSource>(options, info23);

            // NewMailNotification has no flags, so null round-trips as JSON null.
            var info24 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.NewMailNotification>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.BindingAccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.BindingAccountConfiguration)obj).NewMailNotification,
                Setter = static (obj, value) => ((global::MailClient.BindingAccountConfiguration)obj).NewMailNotification = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "NewMailNotification",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.BindingAccountConfiguration).GetProperty("NewMailNotification", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.NewMailNotification), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.NewMailNotification>(options, info24);

            // AccountName is declared virtual on AccountConfiguration. The getter and setter
            // dispatch to any override, so a subclass that rewrites the name changes what is
            // stored.
            var info25 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).AccountName,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).AccountName = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AccountName",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("AccountName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            // AccountName must be non-null under respected annotations. An empty string is
            // accepted where null is not.
            properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info25);
            properties[25].IsGetNullable = false;
            properties[25].IsSetNullable = false;

            // Credentials are written in the same JSON as the other settings, through whatever
            // metadata CredentialsConfiguration has in these options. Any secret it exposes as a
            // serializable property ends up in the saved file.
            var info26 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MailClient.Accounts.CredentialsConfiguration>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).Credentials!,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).Credentials = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Credentials",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("Credentials", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::MailClient.Accounts.CredentialsConfiguration), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Non-null both ways when annotations are respected. Loading a file with
            // "Credentials": null throws.
            properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MailClient.Accounts.CredentialsConfiguration>(options, info26);
            properties[26].IsGetNullable = false;
            properties[26].IsSetNullable = false;

            var info27 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).Enabled,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).Enabled = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Enabled",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("Enabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info27);

            // DisabledByRestriction is persisted even though it is virtual. An override that
            // computes the value can still receive the stored value through the setter on load.
            var info28 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).DisabledByRestriction,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).DisabledByRestriction = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DisabledByRestriction",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("DisabledByRestriction", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info28);

            // Priority is an int read under the options' number handling. With null
            // NumberHandling, a quoted number such as "5" is rejected unless the options allow
            // reading from strings.
            var info29 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).Priority,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).Priority = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Priority",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("Priority", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info29);

            var info30 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).EnableLog,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).EnableLog = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EnableLog",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("EnableLog", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info30);

            // ConfigurationUID is never saved or loaded. The identifier an account has after
            // loading comes from the class or from the surrounding store, not from this object's
            // JSON.
            var info31 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ConfigurationUID",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("ConfigurationUID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info31);
            properties[31].IsGetNullable = false;
            properties[31].IsSetNullable = false;

            // CreationTime uses the default DateTime format, an ISO 8601 string. The Kind is kept
            // through the offset or Z suffix, and an Unspecified value is written without an
            // offset and read back as Unspecified.
            var info32 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.DateTime>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).CreationTime,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).CreationTime = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CreationTime",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("CreationTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.DateTime), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.DateTime>(options, info32);

            // VersionString is the persisted version. Version, two entries on, is always ignored,
            // so any System.Version seen after loading has to be derived from this string by the
            // class.
            var info33 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).VersionString,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).VersionString = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VersionString",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("VersionString", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info33);

            // Version is never written or read.
            var info34 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Version>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Version",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Version), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Version>(options, info34);
            properties[34].IsGetNullable = false;

            // AvatarType is a nullable int. Null is written as JSON null, and a missing key leaves
            // the property unchanged.
            var info35 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).AvatarType,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).AvatarType = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AvatarType",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("AvatarType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int?>(options, info35);

            // Avatar is a byte array, so it is written as one Base64 string. A 3000-byte image
            // becomes a 4000-character value inside the settings file.
            var info36 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<byte[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).Avatar!,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).Avatar = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Avatar",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("Avatar", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(byte[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<byte[]>(options, info36);

            // AccountGroup has no nullability flags, so null round-trips as JSON null.
            var info37 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = static obj => ((global::MailClient.AccountConfiguration)obj).AccountGroup,
                Setter = static (obj, value) => ((global::MailClient.AccountConfiguration)obj).AccountGroup = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AccountGroup",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("AccountGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info37);

            // TransientData is an object-valued dictionary that is always ignored. Anything put in
            // it lives only in memory and is gone after the account is reloaded.
            var info38 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.Dictionary<string, object>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MailClient.AccountConfiguration),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TransientData",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MailClient.AccountConfiguration).GetProperty("TransientData", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.Dictionary<string, object>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.Dictionary<string, object>>(options, info38);
            properties[38].IsGetNullable = false;

            // The returned array must hold no null slots and no two entries with the same JSON
            // name. Either one makes the type's metadata invalid when the options first use it.
            return properties;
        }
    }
#endif
}
