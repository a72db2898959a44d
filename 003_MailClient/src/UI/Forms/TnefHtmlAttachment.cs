/*
 * Declares an empty public class with no members of its own.
 */
namespace MailClient.UI.Forms;

public class TnefHtmlAttachment
{
}
