namespace MailClient.Common.UI.Themes.DataGridColors;

public class SerializableDataGridColors : IDataGridColors
{
}
