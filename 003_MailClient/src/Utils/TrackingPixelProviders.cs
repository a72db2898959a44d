namespace MailClient.Utils;

public static class TrackingPixelProviders
{
}
