/*
 * Chooses the serialization metadata for a restriction from the type-name string it is given, so
 * each named restriction class is read through its own source-generated JsonTypeInfo. Names that
 * are not recognized resolve to UnknownRestriction rather than failing. The private nested context
 * holds generated metadata for the seven named restriction types plus UnknownRestriction.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace MailClient.Licensing.Restrictions
{
    internal partial class JsonRestrictionConverter : MailClient.Json.JsonObjectWithTypeConverter<Restriction>
    {
        protected override Type UnknownType => typeof(UnknownRestriction);

        protected override JsonTypeInfo GetTypeInfo(string typeName, JsonSerializerOptions options)
        {
            const string ns = "MailClient.Licensing.Restrictions.";
            // Only names carrying this exact namespace prefix are looked up; all others get the
            // UnknownRestriction metadata.
            if (typeName.StartsWith(ns))
            {
                // The name is read as an assembly-qualified name; without a comma it falls through
                // to the unknown result.
                int pos = typeName.IndexOf(",", StringComparison.Ordinal);
                if (pos > 0)
                {
                    // The prefix holds no comma, so the length is never negative. For
                    // "MailClient.Licensing.Restrictions.ChatRestriction, MailClient" the prefix
                    // is 34 characters and the comma is at 49, giving "ChatRestriction".
                    string name = typeName.Substring(ns.Length, pos - ns.Length).TrimEnd();
                    return name switch
                    {
                        "AccountCountRestriction" => JsonRestrictionSourceGenerationContext.Default.AccountCountRestriction,
                        "CalendarTasksContactsRestriction" => JsonRestrictionSourceGenerationContext.Default.CalendarTasksContactsRestriction,
                        "ChatRestriction" => JsonRestrictionSourceGenerationContext.Default.ChatRestriction,
                        "ClassificationRestriction" => JsonRestrictionSourceGenerationContext.Default.ClassificationRestriction,
                        "FeatureRestriction" => JsonRestrictionSourceGenerationContext.Default.FeatureRestriction,
                        "MailRestriction" => JsonRestrictionSourceGenerationContext.Default.MailRestriction,
                        "TranslationServiceRestriction" => JsonRestrictionSourceGenerationContext.Default.TranslationServiceRestriction,
                        _ => JsonRestrictionSourceGenerationContext.Default.UnknownRestriction
                    };
                }
            }
            // Reached for a missing prefix or a missing comma.
            return JsonRestrictionSourceGenerationContext.Default.UnknownRestriction;
        }

        [JsonSerializable(typeof(AccountCountRestriction))]
        [JsonSerializable(typeof(CalendarTasksContactsRestriction))]
        [JsonSerializable(typeof(ChatRestriction))]
        [JsonSerializable(typeof(ClassificationRestriction))]
        [JsonSerializable(typeof(FeatureRestriction))]
        [JsonSerializable(typeof(MailRestriction))]
        [JsonSerializable(typeof(TranslationServiceRestriction))]
        [JsonSerializable(typeof(UnknownRestriction))]
        private partial class JsonRestrictionSourceGenerationContext : JsonSerializerContext
        {
        }
    }
}
