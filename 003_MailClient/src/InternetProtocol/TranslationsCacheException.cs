namespace InternetProtocol;

/// <summary>
/// Raised while building a message view when the translations cache could not be read; the
/// message protocol retries the view once.
/// </summary>
public class TranslationsCacheException : Exception
{
}
