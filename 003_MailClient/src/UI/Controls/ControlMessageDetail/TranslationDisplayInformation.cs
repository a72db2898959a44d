using MailClient.Mail;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// A translated body shown in place of the original.
/// </summary>
public class TranslationDisplayInformation : IHtmlOrPlaintextDisplayInformation
{
	public TranslationDisplayInformation(ITranslation translation)
	{
		Translation = translation;
	}

	public ITranslation Translation { get; }

	public bool IsPlain => Translation.IsPlain;

	public string ContentType => (IsPlain ? "text/plain" : "text/html") + "; charset=utf-8";

	/// <summary>The translated content as UTF-8; fails when the translation has no content.</summary>
	public virtual Stream ContentStream
	{
		get
		{
			string content = Translation.TranslatedContent ?? throw new InvalidOperationException("The translation has no content.");
			return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content), false);
		}
	}
}
