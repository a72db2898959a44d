/*
 * Reports that the app is never running as a Store app.
 */
namespace MailClient.Licensing.MicrosoftStore;
public static class MicrosoftStoreAPI
{
    public static bool IsRunningAsStoreApp()
    {
        return false;
    }
}
