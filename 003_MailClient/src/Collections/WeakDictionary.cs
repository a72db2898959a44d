namespace MailClient.Collections;

public class WeakDictionary<T1, T2>
{
}
