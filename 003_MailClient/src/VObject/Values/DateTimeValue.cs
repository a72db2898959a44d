namespace MailClient.VObject.Values;

public class DateTimeValue : Value
{
	public DateTimeValue(DateTime value, bool isDate)
	{
		Value = value;
		IsDate = isDate;
	}

	public DateTime Value { get; }

	/// <summary>Whether the value is a date without a time.</summary>
	public bool IsDate { get; }

	public override string ToString() => IsDate ? Value.ToString("yyyyMMdd") : Value.ToString("yyyyMMddTHHmmss");
}
