namespace MailClient.Common.UI.Themes.DataGridColors;

public interface IDataGridHeaderColors
{
}
