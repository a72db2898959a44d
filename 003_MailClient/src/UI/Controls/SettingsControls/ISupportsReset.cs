/*
 * Declares two optional settings-control abilities: supplying search keywords and being reset.
 */
using System.Collections.Generic;

namespace MailClient.UI.Controls.SettingsControls
{
    public interface ISettingsControlSearchProvider
    {
        IEnumerable<string> GetKeywords();
    }

    public interface ISupportsReset
    {
        void Reset();
    }
}
