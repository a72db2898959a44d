namespace MailClient.Storage.Application.Note;

public class NoteItem
{
}
