/*
 * Lets the user pick a label colour from a grid or choose no colour, and closes with OK as soon as
 * either is picked. SelectedColor treats Empty and Transparent as no colour in both directions,
 * highlighting the no-colour swatch in that case. AdjustSizeToContent sizes the form to the table
 * layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Forms
{
    public class FormGmailLabelColorPicker : FormLabelColorPickerBase
    {
        private IContainer components;
        private TableLayoutPanelEx tableLayoutPanelEx1;
        private ControlColorSelect colorSelect_NoColor;
        private LabelEx labelTagColor;
        private ControlGmailColorGridPicker gmailColorGridPicker;

        public FormGmailLabelColorPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter reports no colour as Transparent, even though the grid stores it as Empty.
        /// The setter makes any real colour opaque before handing it to the grid.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                if (gmailColorGridPicker.SelectedColor == Color.Empty || gmailColorGridPicker.SelectedColor == Color.Transparent)
                {
                    return Color.Transparent;
                }

                return gmailColorGridPicker.SelectedColor;
            }
            set
            {
                if (value == Color.Empty || value == Color.Transparent)
                {
                    colorSelect_NoColor.Highlighted = true;
                    gmailColorGridPicker.SelectedColor = Color.Empty;
                }
                else
                {
                    colorSelect_NoColor.Highlighted = false;
                    gmailColorGridPicker.SelectedColor = CommonPaintUtils.EnsureOpaque(value);
                }
            }
        }

        /// <summary>
        /// Any change of grid selection closes the dialog as accepted; callers then read
        /// SelectedColor.
        /// </summary>
        private void GmailColorGridPicker_SelectedColorChanged(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void colorSelect_NoColor_Clicked(object sender, System.EventArgs e)
        {
            // Clears the grid through the setter, so SelectedColor then returns Transparent.
            SelectedColor = Color.Empty;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Lays out the table first so its preferred size is current. For example, 200×150 with
        /// 8-pixel padding on each side gives a client size of 216×166.
        /// </summary>
        protected override void AdjustSizeToContent()
        {
            tableLayoutPanelEx1.PerformLayout();
            System.Drawing.Size preferredSize = tableLayoutPanelEx1.GetPreferredSize(System.Drawing.Size.Empty);
            System.Windows.Forms.Padding padding = Padding;
            ClientSize = new System.Drawing.Size(preferredSize.Width + padding.Horizontal, preferredSize.Height + padding.Vertical);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormGmailLabelColorPicker));
            tableLayoutPanelEx1 = new TableLayoutPanelEx();
            labelTagColor = new LabelEx();
            gmailColorGridPicker = new ControlGmailColorGridPicker();
            colorSelect_NoColor = new ControlColorSelect();
            tableLayoutPanelEx1.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanelEx1
            // 
            resources.ApplyResources(tableLayoutPanelEx1, "tableLayoutPanelEx1");
            tableLayoutPanelEx1.Controls.Add(labelTagColor, 0, 0);
            tableLayoutPanelEx1.Controls.Add(gmailColorGridPicker, 0, 1);
            tableLayoutPanelEx1.Controls.Add(colorSelect_NoColor, 0, 2);
            tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            // 
            // labelTagColor
            // 
            resources.ApplyResources(labelTagColor, "labelTagColor");
            labelTagColor.Name = "labelTagColor";
            // 
            // gmailColorGridPicker
            // 
            resources.ApplyResources(gmailColorGridPicker, "gmailColorGridPicker");
            gmailColorGridPicker.Name = "gmailColorGridPicker";
            gmailColorGridPicker.SelectedColor = Color.Empty;
            gmailColorGridPicker.SelectedColorChanged += new System.EventHandler(GmailColorGridPicker_SelectedColorChanged);
            // 
            // colorSelect_NoColor
            // 
            resources.ApplyResources(colorSelect_NoColor, "colorSelect_NoColor");
            colorSelect_NoColor.Color = Color.Empty;
            colorSelect_NoColor.Name = "colorSelect_NoColor";
            colorSelect_NoColor.Clicked += new System.EventHandler(colorSelect_NoColor_Clicked);
            // 
            // FormGmailLabelColorPicker
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(tableLayoutPanelEx1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormGmailLabelColorPicker";
            tableLayoutPanelEx1.ResumeLayout(false);
            tableLayoutPanelEx1.PerformLayout();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
