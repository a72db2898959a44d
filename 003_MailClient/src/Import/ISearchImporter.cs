namespace MailClient.Import;

/// <summary>An importer of saved searches (search folders); it imports into an ImportTargetSearchFolder.</summary>
public interface ISearchImporter
{
}
