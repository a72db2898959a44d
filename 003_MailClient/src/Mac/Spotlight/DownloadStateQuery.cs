/*
 * Filters stored items on the "downloadState" field, matching one MailDownloadState cast to ulong.
 */
using MailClient.Storage.Query;

namespace MailClient.Mac.Spotlight;

class DownloadStateQuery(MailClient.Storage.Mail.MailDownloadState state) : FieldQuery<ulong>("downloadState", (ulong)state);
