/*
 * Plain class with no members and no state, not derived from any control.
 */
namespace MailClient.UI.Forms;

public class ControlMainViewIndexedAttachment
{
}
