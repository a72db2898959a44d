namespace MailClient.DbBackup;

public class DPIScalableForm
{
}
