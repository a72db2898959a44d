namespace MailClient.Common.UI.Themes.DataGridColors;

public class SerializableDataGridHeaderColors : IDataGridHeaderColors
{
}
