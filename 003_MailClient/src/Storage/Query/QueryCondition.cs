using System.Collections;
using System.Reflection;

namespace MailClient.Storage.Query;

/// <summary>
/// A condition on stored items; conditions combine (BooleanQuery, NotQuery) and are run against a folder or view.
/// </summary>
public abstract class QueryCondition
{
	/// <summary>Whether the item satisfies the condition.</summary>
	public abstract bool Matches(object item);

	/// <summary>Reads a named field of an item (a property, matched without case), or null.</summary>
	public static object? GetFieldValue(object? item, string name)
	{
		if (item == null)
			return null;
		var property = item.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		return property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(item) : null;
	}

	/// <summary>The conditions of type T inside this one (itself included).</summary>
	public IEnumerable<T> Find<T>() where T : QueryCondition
	{
		if (this is T self)
			yield return self;
		var children = this switch
		{
			BooleanQuery b => b.Conditions,
			NotQuery n => new[] { n.Condition },
			_ => Array.Empty<QueryCondition>(),
		};
		foreach (var child in children)
			foreach (var found in child.Find<T>())
				yield return found;
	}

	internal static bool Compare(object? actual, object? expected, QueryMatchType match)
	{
		if (actual is IEnumerable list && actual is not string)
			return list.Cast<object?>().Any(a => Compare(a, expected, match));
		switch (match)
		{
			case QueryMatchType.Contains:
				return actual?.ToString()?.Contains(expected?.ToString() ?? string.Empty) == true;
			case QueryMatchType.ContainsIgnoreCase:
				return actual?.ToString()?.IndexOf(expected?.ToString() ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0;
			case QueryMatchType.Greater:
				return CompareOrder(actual, expected) > 0;
			case QueryMatchType.Less:
				return CompareOrder(actual, expected) < 0;
			default:
				if (actual is string s && expected is string e)
					return string.Equals(s, e, StringComparison.OrdinalIgnoreCase);
				return CompareOrder(actual, expected) == 0;
		}
	}

	internal static int CompareOrder(object? a, object? b)
	{
		if (a == null || b == null)
			return a == null ? (b == null ? 0 : -1) : 1;
		if (a is Enum || b is Enum || IsNumber(a) && IsNumber(b))
		{
			try { return Convert.ToDecimal(a is Enum ? Convert.ToUInt64(a) : a).CompareTo(Convert.ToDecimal(b is Enum ? Convert.ToUInt64(b) : b)); }
			catch (Exception) { }
		}
		if (a.GetType() == b.GetType() && a is IComparable c)
			return c.CompareTo(b);
		return Equals(a, b) ? 0 : string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
	}

	static bool IsNumber(object o) => o is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;
}
