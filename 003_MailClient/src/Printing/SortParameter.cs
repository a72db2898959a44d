namespace MailClient.Printing;

public class SortParameter
{
}
