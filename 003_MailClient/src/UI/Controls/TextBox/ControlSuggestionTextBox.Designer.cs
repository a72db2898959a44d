namespace MailClient.UI.Controls.TextBox;

partial class ControlSuggestionTextBox<T> where T : Suggestion
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected MailClient.Common.UI.PopupWindowHelper popupHelper;

    protected System.Windows.Forms.Timer timer1;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.popupHelper = new Common.UI.PopupWindowHelper(this.components);
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // popupHelper
        // 
        this.popupHelper.DropShadowEnabled = false;
        this.popupHelper.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        this.popupHelper.Name = "popupHelper";
        // 
        // timer1
        // 
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // ControlSuggestionTextBox
        // 
        this.Name = "ControlSuggestionTextBox";
        this.ResumeLayout(false);
    }
    #endregion
}
