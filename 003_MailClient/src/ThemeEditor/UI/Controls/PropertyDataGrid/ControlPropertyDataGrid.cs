namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid;

public class ControlPropertyDataGrid
{
}
