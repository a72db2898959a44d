namespace MailClient.Storage.Query;

/// <summary>
/// Compares one named field of an item with a value.
/// </summary>
public class FieldQuery<T> : QueryCondition
{
	public FieldQuery(string name, T value, QueryMatchType match = QueryMatchType.Equal)
	{
		Name = name;
		Value = value;
		Match = match;
	}

	public string Name { get; }

	public T Value { get; }

	public QueryMatchType Match { get; }

	public override bool Matches(object item) => Compare(GetFieldValue(item, Name), Value, Match);
}
