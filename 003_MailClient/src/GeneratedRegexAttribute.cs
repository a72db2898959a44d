using System.Reflection;
using System.Text.RegularExpressions;

namespace MailClient;

/// <summary>
/// Marks a partial method that returns the Regex of the given pattern. .NET Framework has no
/// generator for it: the method's other part calls <see cref="RegexFor"/>, which builds the Regex
/// from this attribute once.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class GeneratedRegexAttribute : Attribute
{
	private static readonly Dictionary<MethodInfo, Regex> cache = new Dictionary<MethodInfo, Regex>();

	public GeneratedRegexAttribute(string pattern)
		: this(pattern, RegexOptions.None)
	{
	}

	public GeneratedRegexAttribute(string pattern, RegexOptions options)
	{
		Pattern = pattern;
		Options = options;
	}

	public string Pattern { get; }

	public RegexOptions Options { get; }

	/// <summary>
	/// The Regex of the attribute on the given static method of the given type.
	/// </summary>
	public static Regex RegexFor(Type type, string methodName)
	{
		var method = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		lock (cache)
		{
			if (!cache.TryGetValue(method, out var regex))
			{
				var attribute = method.GetCustomAttribute<GeneratedRegexAttribute>();
				regex = new Regex(attribute.Pattern, attribute.Options | RegexOptions.Compiled);
				cache[method] = regex;
			}
			return regex;
		}
	}
}
