/*
 * Shows a grid of folders with an editable visibility for each, and writes the chosen values back
 * to the folders when OK is clicked. The constructor wraps each Folder in a UIFolder holding its
 * effective visibility, with Auto resolved by GetRealVisibility, then binds the list to a name
 * column and a drop-down visibility column. When a visibility cell opens,
 * NeedMasterDetailDataSource builds the option rows for the focused folder, and CellNeedText
 * supplies the cell's display text. Only buttonOk_Click assigns to Folder objects, and it skips
 * any row whose value still equals its resolved value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MailClient.Collections;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Resources;
using MailClient.Storage;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms
{
    public class FormFolderVisibility : BorderlessBaseForm
    {
        /// <summary>
        /// Read by GetRealVisibility both while building rows and again in buttonOk_Click, so both
        /// resolve Auto the same way; it is assigned before the rows are built.
        /// </summary>
        private readonly bool shouldHideNonSpecialFoldersByDefault;
        private IContainer components;
        private ControlButton buttonOk;
        private ControlButton buttonCancel;
        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGridFolders;
        private OkSaveCancelFlowLayoutPanel flowLayoutPanel1;
        private Panel panel1;
        /// <summary>
        /// The initializer gives the designer-only constructor an empty list; the public
        /// constructor replaces it with the populated one.
        /// </summary>
        private readonly BindableList<UIFolder> uiFolders = new BindableList<UIFolder>();

        /// <summary>
        /// Chained by the public constructor so the grid control exists before columns are added to
        /// it.
        /// </summary>
        private FormFolderVisibility()
        {
            InitializeComponent();
        }

        public FormFolderVisibility(IEnumerable<Folder> folders, bool shouldHideNonSpecialFoldersByDefault)
            : this()
        {
            this.shouldHideNonSpecialFoldersByDefault = shouldHideNonSpecialFoldersByDefault;
            // Each row starts with a resolved value, e.g. a user folder stored as Auto with the
            // hide flag set starts as Hide, so no row holds Auto.
            uiFolders = new BindableList<UIFolder>(folders.Select(f => new UIFolder(f, GetRealVisibility(f))).ToList());

            // Columns and the data source are set between BeginUpdate and EndUpdate so the grid
            // rebuilds once.
            dataGridFolders.BeginUpdate();

            DataGridColumn folderNameColumn = new DataGridColumn(UI_base.Folder, 200);
            // The binding path goes through UIFolder.Folder, so the name comes from the wrapped
            // Folder and is read-only.
            folderNameColumn.Binding = "Folder.DisplayName";
            folderNameColumn.EditMode = EditModeType.ReadOnly;
            dataGridFolders.Columns.Add(folderNameColumn);

            DataGridColumn visibilityColumn = new DataGridColumn("visibility", UI_base.FolderVisibility, 100);

            List<DataGridColumn> visibilityOptionsColumns = new List<DataGridColumn>();
            DataGridColumn visibilityCaptionCol = new DataGridColumn("visibility", 200);
            visibilityCaptionCol.Binding = "Caption";
            visibilityOptionsColumns.Add(visibilityCaptionCol);
            visibilityColumn.EditMode = EditModeType.MasterDetail;
            visibilityColumn.Binding = "Visibility";
            // The drop-down shows each UIVisibility's Caption, and both names given here are
            // Visibility, the property that UIFolder and UIVisibility share.
            visibilityColumn.SetMasterDetailMode(visibilityOptionsColumns, "Visibility", "Visibility");
            visibilityColumn.EditStyle = EditStyleType.ListBoxEdit;
            visibilityColumn.UseCustomBinding = true;
            dataGridFolders.Columns.Add(visibilityColumn);

            dataGridFolders.SetDataSource(uiFolders);
            dataGridFolders.EndUpdate();
        }
        
        /// <summary>
        /// Resolves Auto into a concrete choice and returns any other value unchanged. For example,
        /// Auto on a user folder gives Hide when the flag is set and Show when it is not, Auto on
        /// any special folder gives Show, and ShowIfUnread stays ShowIfUnread.
        /// </summary>
        private FolderVisibility GetRealVisibility(Folder f)
        {
            if (f.Visibility == FolderVisibility.Auto)
            {
                if (shouldHideNonSpecialFoldersByDefault &&
                    f.SpecialType == SpecialFolderType.User)
                {
                    return FolderVisibility.Hide;
                }
                else
                {
                    return FolderVisibility.Show;
                }
            }
            else
            {
                return f.Visibility;
            }
        }
        
        /// <summary>
        /// Builds the options for the focused row only: Hide and Show always, and ShowIfUnread only
        /// when the folder's Type has the Mail bit. With no focused UIFolder the drop-down is
        /// cancelled.
        /// </summary>
        private void dataGridFolders_NeedMasterDetailDataSource(object sender, DataGridNeedMasterDetailDataSourceEventArgs e)
        {
            if (dataGridFolders.FocusedItem is UIFolder item)
            {
                BindableList<UIVisibility> list = new BindableList<UIVisibility>();

                // Hide
                list.Add(new UIVisibility() { Visibility = FolderVisibility.Hide });

                // Show
                list.Add(new UIVisibility() { Visibility = FolderVisibility.Show });

                // ShowIfUnread
                if ((item.Folder.Type & FolderType.Mail) != 0)
                {
                    list.Add(new UIVisibility() { Visibility = FolderVisibility.ShowIfUnread });
                }

                e.MasterDetailDataGrid.SetDataSource(list);
            }
            else
            {
                e.CancelDropDown = true;
            }
        }
        
        /// <summary>
        /// Compares against the resolved value, not the stored one. An Auto folder shown as Show
        /// and left at Show stays Auto, while changing it to Hide stores Hide explicitly.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            foreach (UIFolder uiFolder in uiFolders)
            {
                if (GetRealVisibility(uiFolder.Folder) != uiFolder.Visibility)
                {
                    uiFolder.Folder.Visibility = uiFolder.Visibility;
                }
            }
        }

        /// <summary>
        /// Supplies display text only for the Visibility column; an Auto value leaves e.Value as
        /// the grid passed it.
        /// </summary>
        private void dataGridFolders_CellNeedText(object sender, DataGridCellNeedValueEventArgs e)
        {
            if (e.Column.Binding == "Visibility")
            {
                switch ((e.BoundObject as UIFolder).Visibility)
                {
                    case FolderVisibility.Auto:
                        break;

                    case FolderVisibility.Show:
                        e.Value = UI_base.FolderShow;
                        break;

                    case FolderVisibility.ShowIfUnread:
                        e.Value = UI_base.FolderShowIfUnread;
                        break;

                    case FolderVisibility.Hide:
                        e.Value = UI_base.FolderHide;
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the OK click and the two grid events the class relies on; the Cancel button has no
        /// click handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormFolderVisibility));
            buttonOk = new ControlButton();
            buttonCancel = new ControlButton();
            dataGridFolders = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            flowLayoutPanel1 = new OkSaveCancelFlowLayoutPanel();
            panel1 = new Panel();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Name = "buttonOk";
            buttonOk.Click += new EventHandler(buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            // 
            // dataGridFolders
            // 
            dataGridFolders.AutomaticallyResizeColumnsToFit = true;
            dataGridFolders.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(dataGridFolders, "dataGridFolders");
            dataGridFolders.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.Default;
            dataGridFolders.FullRowSelect = true;
            dataGridFolders.Name = "dataGridFolders";
            dataGridFolders.CellNeedText += new EventHandler<DataGridCellNeedValueEventArgs>(dataGridFolders_CellNeedText);
            dataGridFolders.NeedMasterDetailDataSource += new EventHandler<DataGridNeedMasterDetailDataSourceEventArgs>(dataGridFolders_NeedMasterDetailDataSource);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(buttonCancel);
            flowLayoutPanel1.Controls.Add(buttonOk);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            panel1.Controls.Add(dataGridFolders);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // FormFolderVisibility
            // 
            AcceptButton = buttonOk;
            resources.ApplyResources(this, "$this");
            CancelButton = buttonCancel;
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormFolderVisibility";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// A grid row that keeps the Folder reference plus a separate editable visibility, so edits
        /// stay here until OK copies them.
        /// </summary>
        private class UIFolder
        {
            public Folder Folder { get; }

            public FolderVisibility Visibility { get; set; }

            public UIFolder(Folder folder, FolderVisibility visibility)
            {
                Folder = folder;
                Visibility = visibility;
            }
        }

        /// <summary>
        /// One option row in the drop-down; Caption uses the same resource strings as CellNeedText,
        /// and any other value yields an empty string.
        /// </summary>
        private class UIVisibility
        {
            public FolderVisibility Visibility { get; set; }

            public string Caption
            {
                get
                {
                    switch (Visibility)
                    {
                        case FolderVisibility.Show:
                            return UI_base.FolderShow;
                        case FolderVisibility.Hide:
                            return UI_base.FolderHide;
                        case FolderVisibility.ShowIfUnread:
                            return UI_base.FolderShowIfUnread;
                    }
                    return "";
                }
            }
        }
    }
}
