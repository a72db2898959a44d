/*
 * Flag options for a font dialog; zero means none, and ShowSystemFontButton is bit 0 (value 1).
 */
using System;

namespace MailClient.UI.Controls.SettingsControls
{
    [Flags]
    public enum FontDialogOptions
    {
        ShowSystemFontButton = 1
    }
}
