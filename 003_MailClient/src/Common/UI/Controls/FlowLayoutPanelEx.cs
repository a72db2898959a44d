/*
 * Plain FlowLayoutPanel subclass that adds no members of its own.
 */
namespace MailClient.Common.UI.Controls;

public class FlowLayoutPanelEx : System.Windows.Forms.FlowLayoutPanel
{
}
