namespace MailClient.UI.Forms
{
    partial class wizardAddProfile
    {
        private System.ComponentModel.IContainer components = null;
        private MailClient.UI.Wizard.Wizard wizard;
        private MailClient.UI.Wizard.WizardPage wizardCreateProfile;
        private MailClient.UI.Wizard.WizardPage wizardIntro;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx1;
        private MailClient.UI.Wizard.Header wizardIntro_Header;
        private MailClient.Common.UI.Controls.LabelEx label_Intro1;
        private MailClient.Common.UI.Controls.LabelEx label_Intro2;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx2;
        private MailClient.Common.UI.Controls.LabelEx label_Intro3;
        private MailClient.UI.Wizard.Header wizardCreateProfile_Header;
        private MailClient.Common.UI.Controls.LabelEx label_ProfileName;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox textbox_ProfileName;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox textbox_Path;
        private MailClient.Common.UI.Controls.LabelEx label_Path;
        private MailClient.Common.UI.Controls.ControlButton button_ChooseFolder;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wizardAddProfile));
            this.wizard = new MailClient.UI.Wizard.Wizard();
            this.wizardIntro = new MailClient.UI.Wizard.WizardPage();
            this.tableLayoutPanelEx2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_Intro1 = new MailClient.Common.UI.Controls.LabelEx();
            this.label_Intro2 = new MailClient.Common.UI.Controls.LabelEx();
            this.label_Intro3 = new MailClient.Common.UI.Controls.LabelEx();
            this.wizardIntro_Header = new MailClient.UI.Wizard.Header();
            this.wizardCreateProfile = new MailClient.UI.Wizard.WizardPage();
            this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_ProfileName = new MailClient.Common.UI.Controls.LabelEx();
            this.textbox_ProfileName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.textbox_Path = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.label_Path = new MailClient.Common.UI.Controls.LabelEx();
            this.button_ChooseFolder = new MailClient.Common.UI.Controls.ControlButton();
            this.wizardCreateProfile_Header = new MailClient.UI.Wizard.Header();
            this.wizard.SuspendLayout();
            this.wizardIntro.SuspendLayout();
            this.tableLayoutPanelEx2.SuspendLayout();
            this.wizardCreateProfile.SuspendLayout();
            this.tableLayoutPanelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardIntro);
            this.wizard.Controls.Add(this.wizardCreateProfile);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Name = "wizard";
            this.wizard.Page = this.wizardIntro;
            this.wizard.Pages.AddRange(new MailClient.UI.Wizard.WizardPage[] {
            this.wizardIntro,
            this.wizardCreateProfile});
            this.wizard.CloseFromFinish += new System.ComponentModel.CancelEventHandler(this.wizard_CloseFromFinish);
            this.wizard.Load += new System.EventHandler(this.wizard_Load);
            // 
            // wizardIntro
            // 
            this.wizardIntro.Controls.Add(this.tableLayoutPanelEx2);
            this.wizardIntro.Controls.Add(this.wizardIntro_Header);
            resources.ApplyResources(this.wizardIntro, "wizardIntro");
            this.wizardIntro.Name = "wizardIntro";
            // 
            // tableLayoutPanelEx2
            // 
            resources.ApplyResources(this.tableLayoutPanelEx2, "tableLayoutPanelEx2");
            this.tableLayoutPanelEx2.Controls.Add(this.label_Intro1, 0, 0);
            this.tableLayoutPanelEx2.Controls.Add(this.label_Intro2, 0, 1);
            this.tableLayoutPanelEx2.Controls.Add(this.label_Intro3, 0, 2);
            this.tableLayoutPanelEx2.Name = "tableLayoutPanelEx2";
            // 
            // label_Intro1
            // 
            resources.ApplyResources(this.label_Intro1, "label_Intro1");
            this.label_Intro1.Name = "label_Intro1";
            // 
            // label_Intro2
            // 
            resources.ApplyResources(this.label_Intro2, "label_Intro2");
            this.label_Intro2.Name = "label_Intro2";
            // 
            // label_Intro3
            // 
            resources.ApplyResources(this.label_Intro3, "label_Intro3");
            this.label_Intro3.Name = "label_Intro3";
            // 
            // wizardIntro_Header
            // 
            resources.ApplyResources(this.wizardIntro_Header, "wizardIntro_Header");
            this.wizardIntro_Header.CausesValidation = false;
            this.wizardIntro_Header.Name = "wizardIntro_Header";
            // 
            // wizardCreateProfile
            // 
            this.wizardCreateProfile.Controls.Add(this.tableLayoutPanelEx1);
            this.wizardCreateProfile.Controls.Add(this.wizardCreateProfile_Header);
            resources.ApplyResources(this.wizardCreateProfile, "wizardCreateProfile");
            this.wizardCreateProfile.IsFinishPage = true;
            this.wizardCreateProfile.Name = "wizardCreateProfile";
            this.wizardCreateProfile.ShowFromNext += new System.EventHandler(this.CreateProfile_ShowFromNext);
            // 
            // tableLayoutPanelEx1
            // 
            resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
            this.tableLayoutPanelEx1.Controls.Add(this.label_ProfileName, 0, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.textbox_ProfileName, 1, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.textbox_Path, 1, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.label_Path, 0, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.button_ChooseFolder, 2, 1);
            this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            // 
            // label_ProfileName
            // 
            resources.ApplyResources(this.label_ProfileName, "label_ProfileName");
            this.label_ProfileName.Name = "label_ProfileName";
            // 
            // textbox_ProfileName
            // 
            this.tableLayoutPanelEx1.SetColumnSpan(this.textbox_ProfileName, 2);
            resources.ApplyResources(this.textbox_ProfileName, "textbox_ProfileName");
            this.textbox_ProfileName.Name = "textbox_ProfileName";
            this.textbox_ProfileName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textbox_ProfileName_KeyUp);
            // 
            // textbox_Path
            // 
            resources.ApplyResources(this.textbox_Path, "textbox_Path");
            this.textbox_Path.Name = "textbox_Path";
            this.textbox_Path.ReadOnly = true;
            // 
            // label_Path
            // 
            resources.ApplyResources(this.label_Path, "label_Path");
            this.label_Path.Name = "label_Path";
            // 
            // button_ChooseFolder
            // 
            resources.ApplyResources(this.button_ChooseFolder, "button_ChooseFolder");
            this.button_ChooseFolder.Name = "button_ChooseFolder";
            this.button_ChooseFolder.Click += new System.EventHandler(this.button_ChooseFolder_Click);
            // 
            // wizardCreateProfile_Header
            // 
            resources.ApplyResources(this.wizardCreateProfile_Header, "wizardCreateProfile_Header");
            this.wizardCreateProfile_Header.CausesValidation = false;
            this.wizardCreateProfile_Header.Name = "wizardCreateProfile_Header";
            // 
            // wizardAddProfile
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.wizard);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wizardAddProfile";
            this.ShowInTaskbar = false;
            this.wizard.ResumeLayout(false);
            this.wizard.PerformLayout();
            this.wizardIntro.ResumeLayout(false);
            this.wizardIntro.PerformLayout();
            this.tableLayoutPanelEx2.ResumeLayout(false);
            this.tableLayoutPanelEx2.PerformLayout();
            this.wizardCreateProfile.ResumeLayout(false);
            this.wizardCreateProfile.PerformLayout();
            this.tableLayoutPanelEx1.ResumeLayout(false);
            this.tableLayoutPanelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
