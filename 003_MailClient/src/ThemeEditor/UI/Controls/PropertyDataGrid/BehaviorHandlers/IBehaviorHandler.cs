namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;

public interface IBehaviorHandler
{
}
