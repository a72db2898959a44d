namespace MailClient.Storage.Application;

public class OperationException : Exception
{
}
