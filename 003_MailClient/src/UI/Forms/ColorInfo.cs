/*
 * Empty class: it declares no members and holds no colour data.
 */
namespace MailClient.UI.Forms;

public class ColorInfo
{
}
