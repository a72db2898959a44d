namespace MailClient.Mac.Spotlight;

public interface IScratchPad
{
}
