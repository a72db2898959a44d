namespace MailClient.Mail;

/// <summary>A machine translation of a message's body.</summary>
public interface ITranslation
{
	/// <summary>The language translated from.</summary>
	string From { get; }

	/// <summary>The language translated to.</summary>
	string To { get; }

	/// <summary>Whether the translated content is plain text (otherwise HTML).</summary>
	bool IsPlain { get; }

	/// <summary>Whether the translation is shown instead of the original.</summary>
	bool Show { get; set; }

	string? TranslatedContent { get; set; }
}
