namespace MailClient.Common.UI.Controls;

public class OkSaveCancelFlowLayoutPanel : System.Windows.Forms.FlowLayoutPanel
{
}
