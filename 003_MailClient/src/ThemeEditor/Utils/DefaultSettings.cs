/*
 * Puts the mail client's shared settings into a state suited to editing themes: translation and
 * marking messages read are off, and conversations use FilteredOutBin.
 */
using MailClient.Settings;

namespace MailClient.ThemeEditor.Utils;

public static class DefaultSettings
{
    #region Methods

    /// <summary>
    /// Initializes the default settings.
    /// </summary>
    public static void InitDefaultSettings()
    {
        MailClient.Program.Settings.EnableMessageTranslating = false;
        MailClient.Program.Settings.MarkMessagesRead = false;
        MailClient.Program.Settings.ConversationsModeOptions = ConversationsModeOptions.FilteredOutBin;
    }
    #endregion
}
