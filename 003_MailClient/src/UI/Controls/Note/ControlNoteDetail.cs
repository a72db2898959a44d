namespace MailClient.UI.Controls.Note;

public class ControlNoteDetail
{
}
