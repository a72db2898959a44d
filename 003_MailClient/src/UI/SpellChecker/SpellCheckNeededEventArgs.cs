namespace MailClient.UI.SpellChecker;

public class SpellCheckNeededEventArgs : EventArgs
{
}
