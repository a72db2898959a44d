namespace MailClient.UI.DataObjects;

public static class AttachmentDataObject
{
}
