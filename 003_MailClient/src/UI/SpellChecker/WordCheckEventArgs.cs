namespace MailClient.UI.SpellChecker;

public class WordCheckEventArgs : EventArgs
{
}
