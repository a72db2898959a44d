namespace MailClient.Emoji;

public interface IEmojiSuggestionProvider<T>
{
}
