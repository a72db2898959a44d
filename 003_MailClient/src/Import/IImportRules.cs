namespace MailClient.Import;

/// <summary>An importer that can also take over the source's rules.</summary>
public interface IImportRules
{
	/// <summary>Whether the rules are imported too.</summary>
	bool ImportRules { get; set; }

	/// <summary>Whether the source has rules.</summary>
	bool HasRules();
}
