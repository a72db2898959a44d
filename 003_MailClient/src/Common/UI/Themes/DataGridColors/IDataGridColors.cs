namespace MailClient.Common.UI.Themes.DataGridColors;

public interface IDataGridColors
{
}
