namespace MailClient.Collections;

public interface IBindableList<T>
{
}
