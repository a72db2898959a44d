/*
 * Declares six task filter values; Agenda, as the zero value, is the default.
 */
namespace MailClient.UI.Controls.Tasks;

public enum FilterType
{
	Agenda,
	All,
	AllForSync,
	Completed,
	Today,
	Upcoming,
}
