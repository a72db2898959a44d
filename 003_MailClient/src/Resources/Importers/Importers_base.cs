namespace MailClient.Resources.Importers;

public enum Importers_base
{
	Applications,
	Files,
}
