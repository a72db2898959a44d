namespace MailClient.Resources;

public static class MultiResImages
{
}
