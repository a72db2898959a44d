/*
 * Declares a settings page that loads, checks, saves and reloads its settings, and reports its
 * dirty, reloading and apply state.
 */
namespace MailClient.UI.Controls.SettingsControls
{
    public interface ISettingsControl
    {
        void LoadSettings();

        void SaveSettings();

        void Reload();

        bool CheckSettings();

        bool IsDirty { get; }

        bool IsReloading { get; set; }

        bool ApplySettings { get; }
    }
}
