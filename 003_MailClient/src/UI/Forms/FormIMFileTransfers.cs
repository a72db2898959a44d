/*
 * Shows IM file transfers in a window with an incoming tab and an outgoing tab, with one panel per
 * transfer. On load it subscribes to the transfer manager's TransferAdded event and then adds a
 * panel for each transfer the manager already holds. When the user closes the window it is only
 * hidden. A context menu on each panel stops, locates or removes that transfer, and the clear
 * button removes finished panels from the visible tab. Each tab also keeps its "no transfers"
 * label as a child, so a tab with a control count of 1 holds no transfer panels.
 */
using MailClient.Accounts.IM;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.IM;
using MailClient.UI.Controls;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
    public class FormIMFileTransfers : BorderlessBaseForm
    {
        /// <summary>
        /// Holds the instance from the latest ShowFileTransfersForm call; each call replaces it
        /// with a newly built form.
        /// </summary>
        private static FormIMFileTransfers form;

        private ControlButton buttonHide;

        private ControlButton buttonClearCompleted;

        private LabelEx labelNoIncomingTransfers;

        private LabelEx labelNoOutgoingTransfers;

        private OkSaveCancelFlowLayoutPanel flowLayoutPanel1;

        private ContextMenuStripEx menuTransfer;

        private ToolStripMenuItem menuItem_Transfer_CancelTransfer;

        private ToolStripMenuItem menuItem_Transfer_OpenFolder;

        private ToolStripMenuItem menuItem_Transfer_Remove;

        private IContainer components = null;

        private ControlPanelTabSwitcher tabSwitcher;

        private SwitchPanel tabIncoming;

        private SwitchPanel tabOutgoing;

        public FormIMFileTransfers()
        {
            InitializeComponent();
        }

        public static void ShowFileTransfersForm(IWin32Window owner)
        {
            form = new FormIMFileTransfers();
            form.StartPosition = FormStartPosition.CenterParent;
            form.Show(owner);
        }

        public static void ShowFileTransfersForm(IWin32Window owner, FileTransferDirection direction)
        {
            FormIMFileTransfers.ShowFileTransfersForm(owner);
            // Runs after Show, so the Load handler has already filled both tabs before the tab is
            // chosen and its scroll position is reset to the top.
            form.SetActiveTab(direction);
            ((ScrollableControl)form.tabSwitcher.CurrentPanel).AutoScrollPosition = new Point(0, 0);
        }

        public void SetActiveTab(FileTransferDirection direction)
        {
            // Any direction other than In selects the outgoing tab.
            if (direction == FileTransferDirection.In)
            {
                tabSwitcher.ActivatePanel(tabIncoming);
            }
            else
            {
                tabSwitcher.ActivatePanel(tabOutgoing);
            }
        }

        private void buttonHide_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void loadTransfers()
        {
            foreach (IMFileTransfer item in IMManager.Instance.FileTransferManager.GetFileTransfers())
            {
                addFileTransfer(item);
            }
        }

        private void FormIMFileTransfers_Load(object sender, EventArgs e)
        {
            // The handler is attached before the existing transfers are listed, so later transfers
            // reach addFileTransfer through the event.
            IMManager.Instance.FileTransferManager.TransferAdded += FileTransferManager_TransferAdded;
            loadTransfers();
        }

        private void FileTransferManager_TransferAdded(object sender, FileTransferEventArgs e)
        {
            addFileTransfer(e.FileTransfer);
        }

        private void addFileTransfer(IMFileTransfer transfer)
        {
            ControlIMFileTransferPanel c = new ControlIMFileTransferPanel(transfer)
            {
                Dock = DockStyle.Top,
                ContextMenuStrip = menuTransfer
            };
            // The panel is built in code rather than by InitializeComponent, so it is scaled here
            // to match the rest of the form.
            CommonUIUtils.ScaleNewlyCreatedControl(c);
            // Any direction other than In is placed on the outgoing tab. Adding a first panel
            // hides that tab's empty-state label.
            if (transfer.Direction == FileTransferDirection.In)
            {
                labelNoIncomingTransfers.Visible = false;
                tabIncoming.Controls.Add(c);
            }
            else
            {
                labelNoOutgoingTransfers.Visible = false;
                tabOutgoing.Controls.Add(c);
            }
            c.PerformLayout();
        }

        private void FormIMFileTransfers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close becomes a hide. Other close reasons let the form close normally.
            if (CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        private void menuItem_Transfer_CancelTransfer_Click(object sender, EventArgs e)
        {
            // SourceControl is the control the menu was opened on; the type test skips anything
            // that is not a transfer panel.
            if (menuTransfer.SourceControl is ControlIMFileTransferPanel controlIMFileTransferPanel)
            {
                controlIMFileTransferPanel.FileTransfer.Stop();
            }
        }

        private void menuItem_Transfer_OpenFolder_Click(object sender, EventArgs e)
        {
            if (menuTransfer.SourceControl is ControlIMFileTransferPanel controlIMFileTransferPanel)
            {
                Utils.Utils.OpenFolderWithFileSelect(controlIMFileTransferPanel.FileTransfer.FileName);
            }
        }

        private void menuItem_Transfer_Remove_Click(object sender, EventArgs e)
        {
            if (!(menuTransfer.SourceControl is ControlIMFileTransferPanel controlIMFileTransferPanel))
            {
                return;
            }
            if (controlIMFileTransferPanel.FileTransfer.Direction == FileTransferDirection.In)
            {
                tabIncoming.Controls.Remove(controlIMFileTransferPanel);
                // Count 1 means only the label remains. For example, label plus two panels gives
                // 3; removing one leaves 2, so the label stays hidden; removing the last leaves 1,
                // so it shows again.
                labelNoIncomingTransfers.Visible = tabIncoming.Controls.Count == 1;
            }
            else
            {
                tabOutgoing.Controls.Remove(controlIMFileTransferPanel);
                labelNoOutgoingTransfers.Visible = tabOutgoing.Controls.Count == 1;
            }
            // Removing a control from its parent does not dispose it, so the panel is disposed
            // here.
            controlIMFileTransferPanel.Dispose();
        }

        private void menuTransfer_Opening(object sender, CancelEventArgs e)
        {
            if (menuTransfer.SourceControl is ControlIMFileTransferPanel controlIMFileTransferPanel)
            {
                // Open folder is offered only for incoming transfers, cancel only while a transfer
                // is Started, and remove only once it is Complete or Error.
                menuItem_Transfer_OpenFolder.Visible = controlIMFileTransferPanel.FileTransfer.Direction == FileTransferDirection.In;
                menuItem_Transfer_CancelTransfer.Enabled = controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.Started;
                menuItem_Transfer_Remove.Enabled = controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.Complete || controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.Error;
            }
        }

        private void buttonClearCompleted_Click(object sender, EventArgs e)
        {
            // Walks backwards because RemoveAt shifts every later index down by one.
            for (int num = tabSwitcher.CurrentPanel.Controls.Count - 1; num >= 0; num--)
            {
                // Removes panels in Error, Complete, NotStarted or Halted state; Started transfers
                // stay.
                if (tabSwitcher.CurrentPanel.Controls[num] is ControlIMFileTransferPanel controlIMFileTransferPanel && (controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.Error || controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.Complete || controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.NotStarted || controlIMFileTransferPanel.FileTransfer.State == IMFileTransfer.FileTransferState.Halted))
                {
                    tabSwitcher.CurrentPanel.Controls.RemoveAt(num);
                    controlIMFileTransferPanel.Dispose();
                }
            }
            // Both labels are recomputed because either tab may have been the current one.
            labelNoIncomingTransfers.Visible = tabIncoming.Controls.Count == 1;
            labelNoOutgoingTransfers.Visible = tabOutgoing.Controls.Count == 1;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, so disposing it also releases the menu.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies localized resources and wires the handlers. The hide button
        /// is both the accept and the cancel button, so Enter and Escape also hide the window.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(global::MailClient.UI.Forms.FormIMFileTransfers));
            this.buttonHide = new global::MailClient.Common.UI.Controls.ControlButton();
            this.labelNoIncomingTransfers = new global::MailClient.Common.UI.Controls.LabelEx();
            this.labelNoOutgoingTransfers = new global::MailClient.Common.UI.Controls.LabelEx();
            this.buttonClearCompleted = new global::MailClient.Common.UI.Controls.ControlButton();
            this.flowLayoutPanel1 = new global::MailClient.Common.UI.Controls.OkSaveCancelFlowLayoutPanel();
            this.menuTransfer = new global::MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Transfer_CancelTransfer = new global::System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Transfer_OpenFolder = new global::System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Transfer_Remove = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tabSwitcher = new global::MailClient.Common.UI.Controls.ControlPanelSwitcher.ControlPanelTabSwitcher();
            this.tabIncoming = new global::MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel();
            this.tabOutgoing = new global::MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.menuTransfer.SuspendLayout();
            this.tabSwitcher.SuspendLayout();
            this.tabIncoming.SuspendLayout();
            this.tabOutgoing.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonHide
            // 
            componentResourceManager.ApplyResources(this.buttonHide, "buttonHide");
            this.buttonHide.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.buttonHide.Name = "buttonHide";
            this.buttonHide.Click += new global::System.EventHandler(this.buttonHide_Click);
            // 
            // labelNoIncomingTransfers
            // 
            componentResourceManager.ApplyResources(this.labelNoIncomingTransfers, "labelNoIncomingTransfers");
            this.labelNoIncomingTransfers.Name = "labelNoIncomingTransfers";
            // 
            // labelNoOutgoingTransfers
            // 
            componentResourceManager.ApplyResources(this.labelNoOutgoingTransfers, "labelNoOutgoingTransfers");
            this.labelNoOutgoingTransfers.Name = "labelNoOutgoingTransfers";
            // 
            // buttonClearCompleted
            // 
            componentResourceManager.ApplyResources(this.buttonClearCompleted, "buttonClearCompleted");
            this.buttonClearCompleted.Name = "buttonClearCompleted";
            this.buttonClearCompleted.Click += new global::System.EventHandler(this.buttonClearCompleted_Click);
            // 
            // flowLayoutPanel1
            // 
            componentResourceManager.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.buttonHide);
            this.flowLayoutPanel1.Controls.Add(this.buttonClearCompleted);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // menuTransfer
            // 
            this.menuTransfer.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Transfer_CancelTransfer,
            this.menuItem_Transfer_OpenFolder,
            this.menuItem_Transfer_Remove});
            this.menuTransfer.Name = "menuTransfer";
            componentResourceManager.ApplyResources(this.menuTransfer, "menuTransfer");
            this.menuTransfer.Opening += new global::System.ComponentModel.CancelEventHandler(this.menuTransfer_Opening);
            // 
            // menuItem_Transfer_CancelTransfer
            // 
            this.menuItem_Transfer_CancelTransfer.Name = "menuItem_Transfer_CancelTransfer";
            componentResourceManager.ApplyResources(this.menuItem_Transfer_CancelTransfer, "menuItem_Transfer_CancelTransfer");
            this.menuItem_Transfer_CancelTransfer.Click += new global::System.EventHandler(this.menuItem_Transfer_CancelTransfer_Click);
            // 
            // menuItem_Transfer_OpenFolder
            // 
            this.menuItem_Transfer_OpenFolder.Name = "menuItem_Transfer_OpenFolder";
            componentResourceManager.ApplyResources(this.menuItem_Transfer_OpenFolder, "menuItem_Transfer_OpenFolder");
            this.menuItem_Transfer_OpenFolder.Click += new global::System.EventHandler(this.menuItem_Transfer_OpenFolder_Click);
            // 
            // menuItem_Transfer_Remove
            // 
            this.menuItem_Transfer_Remove.Name = "menuItem_Transfer_Remove";
            componentResourceManager.ApplyResources(this.menuItem_Transfer_Remove, "menuItem_Transfer_Remove");
            this.menuItem_Transfer_Remove.Click += new global::System.EventHandler(this.menuItem_Transfer_Remove_Click);
            // 
            // tabSwitcher
            // 
            this.tabSwitcher.Controls.Add(this.tabIncoming);
            this.tabSwitcher.Controls.Add(this.tabOutgoing);
            componentResourceManager.ApplyResources(this.tabSwitcher, "tabSwitcher");
            this.tabSwitcher.Name = "tabSwitcher";
            this.tabSwitcher.TabDisplayStyle = global::MailClient.Common.UI.Controls.ControlPanelSwitcher.TabDisplayStyle.FixedSize;
            this.tabSwitcher.TabSize = new global::System.Drawing.Size(0, 0);
            // 
            // tabIncoming
            // 
            this.tabIncoming.BackColor = global::System.Drawing.Color.White;
            this.tabIncoming.Controls.Add(this.labelNoIncomingTransfers);
            componentResourceManager.ApplyResources(this.tabIncoming, "tabIncoming");
            this.tabIncoming.ForeColor = global::System.Drawing.Color.Black;
            this.tabIncoming.Name = "tabIncoming";
            // 
            // tabOutgoing
            // 
            this.tabOutgoing.Controls.Add(this.labelNoOutgoingTransfers);
            componentResourceManager.ApplyResources(this.tabOutgoing, "tabOutgoing");
            this.tabOutgoing.Name = "tabOutgoing";
            // 
            // FormIMFileTransfers
            // 
            this.AcceptButton = this.buttonHide;
            componentResourceManager.ApplyResources(this, "$this");
            this.CancelButton = this.buttonHide;
            this.Controls.Add(this.tabSwitcher);
            this.Controls.Add(this.flowLayoutPanel1);
            this.IconLight = (global::System.Drawing.Icon)componentResourceManager.GetObject("$this.IconLight");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIMFileTransfers";
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.FormIMFileTransfers_FormClosing);
            this.Load += new global::System.EventHandler(this.FormIMFileTransfers_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.menuTransfer.ResumeLayout(false);
            this.tabSwitcher.ResumeLayout(false);
            this.tabIncoming.ResumeLayout(false);
            this.tabOutgoing.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
