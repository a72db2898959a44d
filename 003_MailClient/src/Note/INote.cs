namespace MailClient.Note;

public interface INote
{
}
