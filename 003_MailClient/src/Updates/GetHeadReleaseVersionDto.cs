/*
 * Immutable record of two identifiers, a version string and an operating-system name.
 */
using System;

namespace MailClient.Updates;

public record GetHeadReleaseVersionDto(string Guid, string HwGuid, string Version, string OperatingSystem);
