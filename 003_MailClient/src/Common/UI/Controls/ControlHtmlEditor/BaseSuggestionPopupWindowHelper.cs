namespace MailClient.Common.UI.Controls.ControlHtmlEditor;

public class BaseSuggestionPopupWindowHelper<T> : System.Windows.Forms.ListView
{
}
