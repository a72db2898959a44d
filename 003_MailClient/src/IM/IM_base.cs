namespace MailClient.IM;

public interface IM_base
{
}
