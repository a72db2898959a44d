namespace MailClient.Import;

public interface IImportFolder
{
}
