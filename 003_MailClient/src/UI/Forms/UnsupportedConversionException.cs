/*
 * An exception type that adds nothing to Exception; its only constructor is the implicit
 * parameterless one.
 */
namespace MailClient.UI.Forms;

public class UnsupportedConversionException : Exception
{
}
