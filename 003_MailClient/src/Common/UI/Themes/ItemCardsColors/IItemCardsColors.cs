using System.Drawing;

namespace MailClient.Common.UI.Themes.ItemCardsColors;

/// <summary>
/// Colours of a card list (attachments, business cards, wizard options).
/// </summary>
public interface IItemCardsColors
{
	Color Background { get; }

	Color CardsBackground { get; }

	Color CardsBorder { get; }

	Color CardsForeground { get; }

	Color CardsHorizontalLine { get; }

	Color CardsSelectedBackground { get; }

	Color CardsSelectedBorder { get; }

	Color CardsSelectedInactiveBackground { get; }
}
