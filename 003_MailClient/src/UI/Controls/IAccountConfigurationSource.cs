/*
 * Exposes an account configuration with a change event, and takes an edited configuration back to
 * apply it.
 */
using System;
using MailClient.Accounts;

namespace MailClient.UI.Controls
{
    public interface IAccountConfigurationSource
    {
        IAccountConfiguration AccountConfiguration { get; }

        event EventHandler AccountChanged;

        void ApplyChanges(IAccountConfiguration accountConfigurations);
    }
}
