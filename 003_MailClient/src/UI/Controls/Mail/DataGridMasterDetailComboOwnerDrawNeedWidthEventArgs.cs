namespace MailClient.UI.Controls.Mail;

public class DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs : EventArgs
{
}
