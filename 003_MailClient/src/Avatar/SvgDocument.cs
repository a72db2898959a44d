namespace MailClient.Avatar;

public static class SvgDocument
{
}
