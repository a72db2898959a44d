using MailClient.Categories;

namespace MailClient;

/// <summary>Suggests search terms as the user types a query: categories and e-mail addresses.</summary>
public class QuerySuggestionProvider
{
	private readonly CategoryManager categoryManager;
	private readonly EmailSuggestionProvider emailSuggestionProvider;
	private readonly MailClient.Settings.Settings settings;

	public QuerySuggestionProvider(CategoryManager categoryManager, EmailSuggestionProvider emailSuggestionProvider, MailClient.Settings.Settings settings)
	{
		this.categoryManager = categoryManager;
		this.emailSuggestionProvider = emailSuggestionProvider;
		this.settings = settings;
	}
}
