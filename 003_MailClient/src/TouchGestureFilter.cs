namespace MailClient;

public class TouchGestureFilter
{
}
