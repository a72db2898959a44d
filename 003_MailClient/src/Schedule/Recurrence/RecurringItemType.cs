namespace MailClient.Schedule.Recurrence;

/// <summary>Where an item stands in a recurrence: single, the master of a series, an occurrence or an exception.</summary>
public enum RecurringItemType
{
	Single,
	Master,
	IrregularlyOccurring,
	Occurrence,
	Exception,
	Daily,
	Weekly,
	None = Single,
	NonRecurring = Single,
	Event = Single,
	Recurring = Master,
	RecurrenceRule = Master,
	RecurringMaster = Master,
	RecurrenceMaster = Master,
	RecurrenceParent = Master,
	RecurrenceRoot = Master,
	GroupRoot = Master,
	RegularlyOccurring = Occurrence,
	Occurence = Occurrence,
	Instance = Occurrence,
	RecurrenceChild = Occurrence,
	RecurrenceException = Exception
}
