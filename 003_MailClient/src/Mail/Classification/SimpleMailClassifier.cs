using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace MailClient.Mail.Classification;

/// <summary>
/// Classifies by rules read from the configuration file: for each classification a list of
/// patterns, matched against the sender's address and the message's headers ("Header: pattern"
/// matches one header). A message matching no rule stays primary.
/// </summary>
public class SimpleMailClassifier : IMailClassifier
{
	private volatile IReadOnlyList<(MailClassification Classification, string? Header, Regex Pattern)> rules = Array.Empty<(MailClassification, string?, Regex)>();

	/// <summary>Reads the rules from the JSON file at <paramref name="path"/>, an object of classification names to pattern arrays.</summary>
	public void RefreshConfiguration(string path)
	{
		var loaded = new List<(MailClassification, string?, Regex)>();
		var root = JObject.Parse(File.ReadAllText(path));
		foreach (var property in root.Properties())
		{
			if (!Enum.TryParse(property.Name, true, out MailClassification classification) || property.Value is not JArray patterns)
				continue;
			foreach (var token in patterns)
			{
				string rule = token.ToString();
				string? header = null;
				int colon = rule.IndexOf(':');
				if (colon > 0 && Regex.IsMatch(rule.Substring(0, colon), @"^[A-Za-z0-9-]+$"))
				{
					header = rule.Substring(0, colon);
					rule = rule.Substring(colon + 1).Trim();
				}
				loaded.Add((classification, header, new Regex(rule, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)));
			}
		}
		rules = loaded;
	}

	public MailClassification Classify(IMailEnvelope envelope, MailHeaderDictionary headers)
	{
		string from = envelope.From?.Address ?? string.Empty;
		foreach (var (classification, header, pattern) in rules)
		{
			if (header == null)
			{
				if (pattern.IsMatch(from))
					return classification;
			}
			else if (headers.GetValues(header).Any(pattern.IsMatch))
			{
				return classification;
			}
		}
		return MailClassification.None;
	}
}
