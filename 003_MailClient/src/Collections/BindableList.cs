namespace MailClient.Collections;

public class BindableList<T>
{
}
