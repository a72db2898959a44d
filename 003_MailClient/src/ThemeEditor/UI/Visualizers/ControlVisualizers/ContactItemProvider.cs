using MailClient.Storage.Application.Contact;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// The sample contact of the previews that show one person (the side bar, the contact text box).
/// </summary>
public static class ContactItemProvider
{
	/// <summary>
	/// The first sample contact after the user himself (see <see cref="ContactsProvider"/>).
	/// </summary>
	public static ContactItem GetContactItem()
	{
		return ContactsProvider.GetContactFolder().ContactItems.Skip(1).First();
	}
}
