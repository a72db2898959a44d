namespace MailClient.ThemeEditor.Model.Mapping;

public interface IMapping
{
}
