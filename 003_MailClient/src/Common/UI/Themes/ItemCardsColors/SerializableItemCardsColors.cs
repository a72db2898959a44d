namespace MailClient.Common.UI.Themes.ItemCardsColors;

public class SerializableItemCardsColors : IItemCardsColors
{
}
