/*
 * Keeps a restriction of unrecognized JSON type: its type name is excluded from serialization, and
 * unmatched JSON members are collected in AdditionalProperties.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using MailClient.Json;

namespace MailClient.Licensing.Restrictions;

public class UnknownRestriction : Restriction, IUnknownJsonDeserializedType
{
    [JsonIgnore]
    public string OriginalTypeName { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement> AdditionalProperties { get; set; }
}
