/*
 * Kinds of emoticon picker items: emoji, GIFs, stickers and custom emoji.
 */
namespace MailClient.UI.Controls.Emoticons
{
    public enum ItemKind
    {
        Emoji,
        Gif,
        Sticker,
        CustomEmoji
    }
}
