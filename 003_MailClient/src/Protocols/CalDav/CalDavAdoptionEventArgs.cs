namespace MailClient.Protocols.CalDav;

public class CalDavAdoptionEventArgs : EventArgs
{
}
