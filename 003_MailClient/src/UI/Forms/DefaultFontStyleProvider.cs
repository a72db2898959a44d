/*
 * Declares a public class with no fields, properties or methods.
 */
namespace MailClient.UI.Forms;

public class DefaultFontStyleProvider
{
}
