/*
 * Matches a named ulong field against a value using the given match type.
 */
using MailClient.Storage.Query;

namespace MailClient.Mac.Spotlight;

public class UlongQuery(string name, ulong value, QueryMatchType match) : FieldQuery<ulong>(name, value, match);
