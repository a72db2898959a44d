/*
 * Declares five values, each pairing an event action with keyboard or mouse.
 */
namespace MailClient.UI.Controls.Calendar;

public enum Studies_CustomData
{
	EventCreatedByKeyboard,
	EventCreatedByMouse,
	EventEditedByMouse,
	EventMovedByMouse,
	EventResizedByMouse,
}
