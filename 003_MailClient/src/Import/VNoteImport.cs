namespace MailClient.Import;

public class VNoteImport
{
}
