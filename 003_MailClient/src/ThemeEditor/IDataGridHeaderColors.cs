namespace MailClient.ThemeEditor;

public interface IDataGridHeaderColors
{
}
