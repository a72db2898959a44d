/*
 * Dialog for choosing a backup zip file. Files from a BackupFilesCollection fill a drop-down list,
 * and the last one is preselected. Browse swaps in a collection for another folder and reloads the
 * list. SelectedFile exposes the choice to the caller after OK. The client height is recomputed
 * from the child controls on load and on each later layout pass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Forms;
using MailClient.DbBackup.Resources;
using MailClient.Storage.Backup;

namespace MailClient.DbBackup
{
    public class FormBackupVersionSelector : DPIScalableForm
    {
        private BackupFilesCollection backupCollection;
        private IContainer components = null;
        private LabelEx label1;
        private ComboBox cmbFile;
        private Button btnOK;
        private Button btnCancel;
        private Button btnBrowse;
        private FolderBrowserDialog fbd;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Null when nothing is selected or the selected item is not a BackupZipFile.
        /// </summary>
        public BackupZipFile SelectedFile => cmbFile.SelectedItem as BackupZipFile;

        private FormBackupVersionSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The collection must be assigned before ReloadFiles, which reads it immediately.
        /// </summary>
        public FormBackupVersionSelector(BackupFilesCollection defaultBackupCollection, FormStartPosition formStartPosition, Icon icon) 
            : this()
        {
            backupCollection = defaultBackupCollection;
            StartPosition = formStartPosition;

            if (icon != null)
            {
                Icon = icon;
            }

            ReloadFiles();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // Layout passes can run before the window handle exists, for example during
            // InitializeComponent; OnLoad performs the first sizing.
            if (IsHandleCreated)
            {
                setHeight();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            setHeight();
        }

        private void setHeight()
        {
            // Height is the label row, plus the taller of the combo and Browse button, plus the
            // button row, with margins, both paddings and 10 extra pixels.
            ClientSize = new Size(ClientSize.Width,
                label1.Height + label1.Margin.Vertical +
                Math.Max(cmbFile.Height + cmbFile.Margin.Vertical, btnBrowse.Height + btnBrowse.Margin.Vertical) +
                btnCancel.Height + btnCancel.Margin.Vertical +
                tableLayoutPanel1.Padding.Vertical + Padding.Vertical + 10);
        }

        private void ReloadFiles()
        {
            var files = backupCollection.GetBackupFiles();

            // With no files, only a warning is shown and the combo keeps its previous list. After
            // browsing to an empty folder, backupCollection already points to the new folder while
            // the old entries stay visible.
            if (files.Count == 0)
            {
                MessageBox.Show(Resources.Application.BackupFilesNotFound, string.Empty, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            cmbFile.DataSource = files;

            if (files.Count > 0)
            {
                // Preselects the last file in the order GetBackupFiles returns them.
                cmbFile.SelectedIndex = files.Count - 1;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The folder browser opens at the current backup path only when that directory still
            // exists.
            if (!string.IsNullOrEmpty(backupCollection?.BackupPath) && Directory.Exists(backupCollection.BackupPath))
            {
                fbd.SelectedPath = backupCollection.BackupPath;
            }

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                backupCollection = new BackupFilesCollection(fbd.SelectedPath);
                ReloadFiles();
            }
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three-column table: the label spans row 0, the combo spans two columns beside Browse in
        /// row 1, and OK and Cancel share row 2. Their DialogResult values close the form, and
        /// AcceptButton and CancelButton bind Enter and Esc.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackupVersionSelector));
            this.label1 = new MailClient.Common.UI.Controls.LabelEx();
            this.cmbFile = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 3);
            this.label1.Name = "label1";
            resources.ApplyResources(this.cmbFile, "cmbFile");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbFile, 2);
            this.cmbFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFile.FormattingEnabled = true;
            this.cmbFile.Name = "cmbFile";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.tableLayoutPanel1.SetColumnSpan(this.btnCancel, 2);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbFile, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowse, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBackupVersionSelector";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
