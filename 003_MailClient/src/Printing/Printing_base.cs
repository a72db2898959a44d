namespace MailClient.Printing;

public enum Printing_base
{
	CannotPrintNoPrinter,
	Category,
	End,
	Events,
	Location,
	MultipleCalendars,
	NoPritner,
	PreparingToPrint,
	Start,
	Start2,
	UnSpecified,
}
