namespace MailClient.UI.Forms;

partial class FormXmlValidationErrors
{
    private System.ComponentModel.IContainer components = null;
    private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid datagrid;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormXmlValidationErrors));
        this.datagrid = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // datagrid
        // 
        this.datagrid.AutomaticallyResizeColumnsToFit = true;
        resources.ApplyResources(this.datagrid, "datagrid");
        this.datagrid.GridStyle = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.Horizontal;
        this.datagrid.Name = "datagrid";
        this.datagrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.datagrid_KeyDown);
        // 
        // FormXmlValidationErrors
        // 
        resources.ApplyResources(this, "$this");
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.datagrid);
        this.Name = "FormXmlValidationErrors";
        this.ShowIcon = false;
        this.Load += new System.EventHandler(this.FormXmlValidationErrors_Load);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }
}
