namespace MailClient.Storage.Attachments;

public class HtmlCloudAttachmentsRewriterHandler
{
}
