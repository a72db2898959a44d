namespace MailClient;

public class TraceBasedLogger<T>
{
}
