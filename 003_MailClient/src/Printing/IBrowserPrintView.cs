namespace MailClient.Printing;

public interface IBrowserPrintView
{
}
