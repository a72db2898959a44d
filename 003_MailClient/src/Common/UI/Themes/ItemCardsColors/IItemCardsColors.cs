namespace MailClient.Common.UI.Themes.ItemCardsColors;

public interface IItemCardsColors
{
}
