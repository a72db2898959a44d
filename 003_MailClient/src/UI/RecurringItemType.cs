namespace MailClient.UI;

public enum RecurringItemType
{
	Daily,
	Event,
	Exception,
	Instance,
	IrregularlyOccurring,
	Master,
	NonRecurring,
	None,
	Occurence,
	Occurrence,
	RecurrenceChild,
	RecurrenceException,
	RecurrenceMaster,
	RecurrenceParent,
	RecurrenceRule,
	Recurring,
	RecurringMaster,
	RegularlyOccurring,
	Single,
	Weekly,
}
