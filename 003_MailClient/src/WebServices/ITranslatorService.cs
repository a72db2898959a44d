namespace MailClient.WebServices;

/// <summary>A web service that translates the text of messages.</summary>
public interface ITranslatorService
{
}
