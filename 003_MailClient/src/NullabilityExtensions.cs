namespace MailClient;

public static class NullabilityExtensions
{
	/// <summary>
	/// The value, which must not be null.
	/// </summary>
	public static T EnsureNotNull<T>(this T? value) where T : class
	{
		return value ?? throw new InvalidOperationException("A value of type " + typeof(T).Name + " is missing.");
	}
}
