/*
 * Values naming the stages a pan gesture can report.
 */
namespace MailClient.Common.UI.Gestures;

public enum PanState
{
	Begin,
	End,
	Finish,
	Fling,
	InProgress,
	Start,
	Update,
}
