/*
 * Immutable record pairing a release Version with a URL.
 */
using System;

namespace MailClient.Updates;

public record HeadReleaseVersionDto(Version Version, string Url);
