namespace MailClient.Printing;

/// <summary>What the printed list of events or tasks is ordered by.</summary>
public enum SortParameter
{
	Start,
	Due,
	Summary,
	Location,
	Percentage
}
