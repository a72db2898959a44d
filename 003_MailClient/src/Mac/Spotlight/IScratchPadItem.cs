namespace MailClient.Mac.Spotlight;

public interface IScratchPadItem
{
}
