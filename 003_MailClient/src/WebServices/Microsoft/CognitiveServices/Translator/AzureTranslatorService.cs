namespace MailClient.WebServices.Microsoft.CognitiveServices.Translator;

/// <summary>Translations by Microsoft's Azure translator (Cognitive Services).</summary>
public class AzureTranslatorService : ITranslatorService
{
}
