using System;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Resources.UI;

namespace MailClient.UI.Forms;

public class FormEWSLabelColorPicker : FormLabelColorPickerBase
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer? components = null;

    private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx1;
    private MailClient.Common.UI.Controls.LabelEx labelTagColor;
    private MailClient.Common.UI.Controls.ControlEWSColorGridPicker EWSColorGridPicker;
    private MailClient.Common.UI.Controls.ControlColorSelect colorSelect_NoColor;

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEWSLabelColorPicker));
        this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.colorSelect_NoColor = new MailClient.Common.UI.Controls.ControlColorSelect();
        this.labelTagColor = new MailClient.Common.UI.Controls.LabelEx();
        this.EWSColorGridPicker = new MailClient.Common.UI.Controls.ControlEWSColorGridPicker();
        tableLayoutPanelEx1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        SuspendLayout();
        // 
        // tableLayoutPanelEx1
        // 
        resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
        tableLayoutPanelEx1.Controls.Add(this.labelTagColor, 0, 0);
        tableLayoutPanelEx1.Controls.Add(this.EWSColorGridPicker, 0, 1);
        tableLayoutPanelEx1.Controls.Add(this.colorSelect_NoColor, 0, 2);
        tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
        // 
        // colorSelect_NoColor
        // 
        resources.ApplyResources(this.colorSelect_NoColor, "colorSelect_NoColor");
        this.colorSelect_NoColor.Color = System.Drawing.Color.Empty;
        this.colorSelect_NoColor.Name = "colorSelect_NoColor";
        this.colorSelect_NoColor.Clicked += this.colorSelect_NoColor_Clicked;
        // 
        // labelTagColor
        // 
        resources.ApplyResources(this.labelTagColor, "labelTagColor");
        this.labelTagColor.Name = "labelTagColor";
        // 
        // EWSColorGridPicker
        // 
        resources.ApplyResources(this.EWSColorGridPicker, "EWSColorGridPicker");
        this.EWSColorGridPicker.Name = "EWSColorGridPicker";
        this.EWSColorGridPicker.SelectedColor = System.Drawing.Color.Empty;
        this.EWSColorGridPicker.SelectedColorChanged += this.EWSColorGridPicker_SelectedColorChanged;
        // 
        // FormEWSLabelColorPicker
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(tableLayoutPanelEx1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormEWSLabelColorPicker";
        tableLayoutPanelEx1.ResumeLayout(false);
        tableLayoutPanelEx1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        ResumeLayout(false);
    }

    public FormEWSLabelColorPicker()
    {
        InitializeComponent();
    }

    public Color SelectedColor
    {
        get
        {
            if (EWSColorGridPicker.SelectedColor == Color.Empty
                || EWSColorGridPicker.SelectedColor == Color.Transparent)
            {
                return Color.Transparent;
            }

            return EWSColorGridPicker.SelectedColor;
        }
        set
        {
            if (value == Color.Empty || value == Color.Transparent)
            {
                colorSelect_NoColor.Highlighted = true;
                EWSColorGridPicker.SelectedColor = Color.Empty;
            }
            else
            {
                colorSelect_NoColor.Highlighted = false;
                EWSColorGridPicker.SelectedColor = value;
            }
        }
    }

    private void EWSColorGridPicker_SelectedColorChanged(object sender, EventArgs e) =>
        DialogResult = DialogResult.OK;

    private void colorSelect_NoColor_Clicked(object sender, EventArgs e)
    {
        this.SelectedColor = Color.Empty;
        DialogResult = DialogResult.OK;
    }

    protected override void AdjustSizeToContent()
    {
        tableLayoutPanelEx1.PerformLayout();
        var size = tableLayoutPanelEx1.GetPreferredSize(Size.Empty);
        var padding = Padding;
        ClientSize = new(
            size.Width  + padding.Horizontal,
            size.Height + padding.Vertical);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
