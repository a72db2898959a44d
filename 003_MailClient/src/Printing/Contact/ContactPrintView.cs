namespace MailClient.Printing.Contact;

public class ContactPrintView
{
}
