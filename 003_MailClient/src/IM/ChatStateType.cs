/*
 * Eight chat state values, numbered from zero in the order they are declared.
 */
namespace MailClient.IM;

public enum ChatStateType
{
	Active,
	Composing,
	Gone,
	Inactive,
	NoContent,
	None,
	Nothing,
	Paused,
}
