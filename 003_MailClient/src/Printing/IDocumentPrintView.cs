namespace MailClient.Printing;

public interface IDocumentPrintView
{
}
