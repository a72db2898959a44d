namespace MailClient.Avatar;

public interface IPlatformSvgRenderer
{
}
