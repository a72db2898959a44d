namespace MailClient.UI.Forms
{
    partial class FormCategory
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBoxColor;
        private Common.UI.Controls.ControlButtons.ControlCheckBox checkBoxContacts;
        private Common.UI.Controls.ControlButtons.ControlCheckBox checkBoxMails;
        private Common.UI.Controls.ControlButtons.ControlCheckBox checkBoxEvents;
        private Common.UI.Controls.ControlButtons.ControlCheckBox checkBoxTasks;
        private Common.UI.Controls.LabelEx labelName;
        private Common.UI.Controls.GroupBoxEx groupBoxUseFor;
        private Common.UI.Controls.ControlButton buttonOk;
        private Common.UI.Controls.ControlButton buttonCancel;
        private Common.UI.Controls.ControlTextBox.ControlTextBox textBoxName;
        private Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelUseFor;
        private Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelProperties;
        private Common.UI.Controls.LabelEx labelColor;
        private Common.UI.Controls.ControlButton buttonChangeColor;
        private Common.UI.Controls.OkSaveCancelFlowLayoutPanel flowLayoutPanel1;
        private Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel1;
        private Common.UI.Controls.ControlButtons.ControlCheckBox checkBoxNotes;
        private Common.UI.Controls.LabelEx labelShortcut;
        private Common.UI.Controls.ControlTextBox.ControlTextBox text_Shortcuts_Input;
        private MailClient.UI.Controls.ControlWithRemoveButton text_Shortcut_Removable;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCategory));
            this.pictureBoxColor = new System.Windows.Forms.PictureBox();
            this.checkBoxContacts = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.checkBoxMails = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.checkBoxEvents = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.checkBoxTasks = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.labelName = new MailClient.Common.UI.Controls.LabelEx();
            this.groupBoxUseFor = new MailClient.Common.UI.Controls.GroupBoxEx();
            this.tableLayoutPanelUseFor = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.checkBoxNotes = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.buttonOk = new MailClient.Common.UI.Controls.ControlButton();
            this.buttonCancel = new MailClient.Common.UI.Controls.ControlButton();
            this.textBoxName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.tableLayoutPanelProperties = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.labelColor = new MailClient.Common.UI.Controls.LabelEx();
            this.buttonChangeColor = new MailClient.Common.UI.Controls.ControlButton();
            this.flowLayoutPanel1 = new MailClient.Common.UI.Controls.OkSaveCancelFlowLayoutPanel();
            this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.labelShortcut = new MailClient.Common.UI.Controls.LabelEx();
            this.text_Shortcuts_Input = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.text_Shortcut_Removable = new MailClient.UI.Controls.ControlWithRemoveButton(this.text_Shortcuts_Input);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColor)).BeginInit();
            this.groupBoxUseFor.SuspendLayout();
            this.tableLayoutPanelUseFor.SuspendLayout();
            this.tableLayoutPanelProperties.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxColor
            // 
            resources.ApplyResources(this.pictureBoxColor, "pictureBoxColor");
            this.pictureBoxColor.Name = "pictureBoxColor";
            this.pictureBoxColor.TabStop = false;
            this.pictureBoxColor.Click += new System.EventHandler(this.pictureBoxColor_Click);
            this.pictureBoxColor.DoubleClick += new System.EventHandler(this.pictureBoxColor_DoubleClick);
            // 
            // checkBoxContacts
            // 
            this.checkBoxContacts.Checked = true;
            this.checkBoxContacts.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxContacts, "checkBoxContacts");
            this.checkBoxContacts.Name = "checkBoxContacts";
            // 
            // checkBoxMails
            // 
            this.checkBoxMails.Checked = true;
            this.checkBoxMails.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxMails, "checkBoxMails");
            this.checkBoxMails.Name = "checkBoxMails";
            // 
            // checkBoxEvents
            // 
            this.checkBoxEvents.Checked = true;
            this.checkBoxEvents.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxEvents, "checkBoxEvents");
            this.checkBoxEvents.Name = "checkBoxEvents";
            // 
            // checkBoxTasks
            // 
            this.checkBoxTasks.Checked = true;
            this.checkBoxTasks.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxTasks, "checkBoxTasks");
            this.checkBoxTasks.Name = "checkBoxTasks";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // groupBoxUseFor
            // 
            resources.ApplyResources(this.groupBoxUseFor, "groupBoxUseFor");
            this.groupBoxUseFor.Controls.Add(this.tableLayoutPanelUseFor);
            this.groupBoxUseFor.Name = "groupBoxUseFor";
            this.groupBoxUseFor.TabStop = false;
            // 
            // tableLayoutPanelUseFor
            // 
            resources.ApplyResources(this.tableLayoutPanelUseFor, "tableLayoutPanelUseFor");
            this.tableLayoutPanelUseFor.Controls.Add(this.checkBoxMails, 0, 0);
            this.tableLayoutPanelUseFor.Controls.Add(this.checkBoxEvents, 0, 1);
            this.tableLayoutPanelUseFor.Controls.Add(this.checkBoxContacts, 0, 2);
            this.tableLayoutPanelUseFor.Controls.Add(this.checkBoxTasks, 0, 3);
            this.tableLayoutPanelUseFor.Controls.Add(this.checkBoxNotes, 0, 4);
            this.tableLayoutPanelUseFor.Name = "tableLayoutPanelUseFor";
            // 
            // checkBoxNotes
            // 
            this.checkBoxNotes.Checked = true;
            this.checkBoxNotes.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxNotes, "checkBoxNotes");
            this.checkBoxNotes.Name = "checkBoxNotes";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.tableLayoutPanelProperties.SetColumnSpan(this.textBoxName, 4);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBoxName_TextChanged);
            // 
            // tableLayoutPanelProperties
            // 
            resources.ApplyResources(this.tableLayoutPanelProperties, "tableLayoutPanelProperties");
            this.tableLayoutPanelProperties.Controls.Add(this.labelName, 0, 0);
            this.tableLayoutPanelProperties.Controls.Add(this.textBoxName, 1, 0);
            this.tableLayoutPanelProperties.Controls.Add(this.labelColor, 0, 1);
            this.tableLayoutPanelProperties.Controls.Add(this.pictureBoxColor, 1, 1);
            this.tableLayoutPanelProperties.Controls.Add(this.buttonChangeColor, 2, 1);
            this.tableLayoutPanelProperties.Controls.Add(this.labelShortcut, 3, 1);
            this.tableLayoutPanelProperties.Controls.Add(this.text_Shortcut_Removable, 4, 1);
            this.tableLayoutPanelProperties.Name = "tableLayoutPanelProperties";
            // 
            // labelColor
            // 
            resources.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // buttonChangeColor
            // 
            resources.ApplyResources(this.buttonChangeColor, "buttonChangeColor");
            this.buttonChangeColor.Name = "buttonChangeColor";
            this.buttonChangeColor.Click += new System.EventHandler(this.buttonChangeColor_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonOk);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelProperties, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxUseFor, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelShortcut
            // 
            resources.ApplyResources(this.labelShortcut, "labelShortcut");
            this.labelShortcut.Name = "labelShortcut";
            // 
            // text_Shortcuts_Input
            // 
            resources.ApplyResources(this.text_Shortcuts_Input, "text_Shortcuts_Input");
            this.text_Shortcuts_Input.Name = "text_Shortcuts_Input";
            this.text_Shortcuts_Input.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.text_Shortcuts_Input.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.text_Shortcut_Input_TextChanged);
            this.text_Shortcuts_Input.KeyDown += new System.Windows.Forms.KeyEventHandler(this.text_Shortcuts_Input_KeyDown);
            // 
            // text_Shortcut_Removable
            // 
            resources.ApplyResources(this.text_Shortcut_Removable, "text_Shortcut_Removable");
            this.text_Shortcut_Removable.Name = "text_Shortcut_Removable";
            this.text_Shortcut_Removable.ButtonClicked += new System.EventHandler(this.text_Shortcut_Removable_ButtonClicked);
            // 
            // FormCategory
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCategory";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCategory_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColor)).EndInit();
            this.groupBoxUseFor.ResumeLayout(false);
            this.groupBoxUseFor.PerformLayout();
            this.tableLayoutPanelUseFor.ResumeLayout(false);
            this.tableLayoutPanelUseFor.PerformLayout();
            this.tableLayoutPanelProperties.ResumeLayout(false);
            this.tableLayoutPanelProperties.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
