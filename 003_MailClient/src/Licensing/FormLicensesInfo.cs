namespace MailClient.Licensing;

public static class FormLicensesInfo
{
}
