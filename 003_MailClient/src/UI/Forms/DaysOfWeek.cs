namespace MailClient.UI.Forms;

/// <summary>A set of week days; FormFreeBusy builds the working days from them with |=.</summary>
[Flags]
public enum DaysOfWeek
{
	None = 0,
	Monday = 1,
	Tuesday = 2,
	Wednesday = 4,
	Thursday = 8,
	Friday = 16,
	Saturday = 32,
	Sunday = 64,
}
