/*
 * Marker attribute with no members, allowed on any target and repeatedly.
 */
namespace MailClient.UI.Forms;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class AppContextFormAttribute : Attribute
{
}
