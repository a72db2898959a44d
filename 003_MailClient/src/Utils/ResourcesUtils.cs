using System.Globalization;
using System.Resources;

namespace MailClient.Utils;

public static class ResourcesUtils
{
	/// <summary>
	/// This method is a hack to simplify resources localization - see  https://osdn.net/projects/translate/ticket/21013#ticket_comment_28022
	/// </summary>
	/// <param name="manager">Resource Language manager.</param>
	/// <param name="name">Resource's name.</param>
	public static bool IsResourceLocalized(ResourceManager manager, string name)
	{
		// English is treated as always localized, since the invariant text is English.
		if (CultureChanger.Instance.CurrentCulture.TwoLetterISOLanguageName == "en") return true;
		// A string counts as translated only when the current-culture text differs from the
		// invariant one, so an identical translation reads as untranslated.
		return manager.GetString(name) != manager.GetString(name, CultureInfo.InvariantCulture);
	}
}
