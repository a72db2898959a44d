namespace MailClient.Storage.Application.Mail;

public class JsEncodingWriter
{
}
