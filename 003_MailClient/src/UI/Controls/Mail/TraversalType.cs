/*
 * Declares an enum with two values, Bottom (0) and Top (1).
 */
namespace MailClient.UI.Controls.Mail;

public enum TraversalType
{
	Bottom,
	Top,
}
