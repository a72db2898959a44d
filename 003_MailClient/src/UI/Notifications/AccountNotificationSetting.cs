/*
 * Works out the effective popup, sound, tray-icon and sound-file choices for one account by
 * putting the account's own notification values over a shared base setting. The constructor looks
 * up the account's entry by the base setting's SettingsName. Each getter returns the base value
 * when no entry was found. Otherwise Custom turns the feature on, None turns it off, and Default
 * falls back to the base value.
 */
using MailClient.Accounts;
using System;

namespace MailClient.UI.Notifications
{
    public class AccountNotificationSetting
    {
        UINotificationSetting baseSetting;
        /// <summary>
        /// Stays null when the account is null or its configuration has no notification settings,
        /// so every getter then returns the base value.
        /// </summary>
        NotificationSetting settings;

        public AccountNotificationSetting(UINotificationSetting baseSetting, IAccount account)
        {
            this.baseSetting = baseSetting;

            if (account != null)
            {
                if (account.Configuration is IAccountConfigurationWithNotificationSettings settingsConfiguration)
                    settings = settingsConfiguration.NotificationSettings[baseSetting.SettingsName];
                else settings = default;
            }
        }

        public bool ShowPopup
        {
            get
            {
                if (settings == null) return baseSetting.ShowPopup;

                // Any enum value other than these three throws, so a new NotificationSettingValue
                // member needs an arm here and in the two getters below.
                return settings.Popup switch
                {
                    NotificationSettingValue.Custom => true,
                    NotificationSettingValue.None => false,
                    NotificationSettingValue.Default => baseSetting.ShowPopup,
                    _ => throw new NotImplementedException("Unknown Notification Settings Value")
                };
            }
        }
        public bool PlaySound
        {
            get
            {
                if (settings == null) return baseSetting.PlaySound;

                return settings.Sound switch
                {
                    NotificationSettingValue.Custom => true,
                    NotificationSettingValue.None => false,
                    NotificationSettingValue.Default => baseSetting.PlaySound,
                    _ => throw new NotImplementedException("Unknown Notification Settings Value")
                };
            }
        }
        public bool ShowTrayIcon
        {
            get
            {
                if (settings == null) return baseSetting.ShowTrayIcon;

                return settings.Icon switch
                {
                    NotificationSettingValue.Custom => true,
                    NotificationSettingValue.None => false,
                    NotificationSettingValue.Default => baseSetting.ShowTrayIcon,
                    _ => throw new NotImplementedException("Unknown Notification Settings Value")
                };
            }
        }

        public string SoundPath
        {
            get
            {
                if (settings == null) return baseSetting.SoundPath;

                // The custom file is used only if the path is non-empty and exists at read time; a
                // deleted or moved file falls back to the base sound. The Sound value is not
                // checked here.
                if (!string.IsNullOrEmpty(settings.SoundFile) && System.IO.Path.Exists(settings.SoundFile))
                    return settings.SoundFile;

                return baseSetting.SoundPath;
            }
        }
    }
}
