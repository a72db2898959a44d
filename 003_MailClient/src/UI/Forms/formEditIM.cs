/*
 * Builds a ContactIM from an IM type picked in a combo and the identifier typed into the input
 * panel for that type. Picking a type shows one of three input panels and refills the account
 * combo, which receives local IM accounts only for the Jabber types. Pressing OK runs
 * SaveDataToContact, which validates the input and builds the contact. When an account is selected
 * and the roster checkbox is ticked, it also adds the contact through that account. Any failure
 * sets DialogResult to None so the dialog stays open, and the built contact is exposed through
 * ContactIM.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Utils;
using System;
using System.Linq;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Dialog form which allows IM contact editing
    /// </summary>
    public class formEditIM : BorderlessBaseForm
    {
        /// <summary>
        /// Stays null until SaveDataToContact succeeds, and is reset to null when adding to the
        /// roster fails, so it is only meaningful after the dialog returns OK.
        /// </summary>
        private ContactIM contactIM;
        /// <summary>
        /// Gets edited IM contact
        /// </summary>
        public ContactIM ContactIM { get { return contactIM; } }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// table_Jabber, table_General and table_Skype are stacked inside groupBox;
        /// comboIMType_SelectedIndexChanged keeps exactly one of them visible.
        /// </summary>
        private MailClient.Common.UI.Controls.ControlButton buttonOk;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel;
        private MailClient.Common.UI.Controls.LabelEx labelIMType;
        private MailClient.Common.UI.Controls.ComboBoxWithDataGrid comboIMType;
        private MailClient.Common.UI.Controls.GroupBoxEx groupBox;
        private MailClient.Common.UI.Controls.ControlButton buttonCancel;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx table_Jabber;
        private MailClient.Common.UI.Controls.LabelEx label_Jabber_JID;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Jabber_JID;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx table_General;
        private MailClient.Common.UI.Controls.LabelEx label_General_ContactID;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_General_ContactID;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx table_Skype;
        private MailClient.Common.UI.Controls.LabelEx label_Skype_Name;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Skype_Name;
        private MailClient.Common.UI.Controls.LabelEx labelAccount;
        private MailClient.Common.UI.Controls.ComboBoxWithDataGrid comboAccount;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox cbAddContactToJabberRoster;
        private MailClient.Common.UI.Controls.ControlButton button_Jabber_Select;
        private MailClient.Common.UI.Controls.OkSaveCancelTableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Initializes a new instance of the <see cref="formEditIM"/> class.
        /// </summary>
        public formEditIM()
        {
            // Must run first: it creates the controls and hooks comboIMType_SelectedIndexChanged,
            // which the next lines rely on.
            InitializeComponent();

            this.Text = Resources.UI.Forms.AddIMContact;
            // Selecting index 0 raises comboIMType_SelectedIndexChanged, which maps it to Jabber,
            // shows the Jabber panel and fills comboAccount with the local IM accounts.
            comboIMType.SelectedIndex = 0;

            // The checkbox is ticked by default only outside the designer and when at least one
            // local IM account exists. Otherwise it keeps its designer state.
            if (!UIUtils.DesignMode && Program.AccountManager.LocalIMAccounts.Any())
            {
                cbAddContactToJabberRoster.Checked = true;
                cbAddContactToJabberRoster.Enabled = true;
            }
        }

        /// <summary>
        /// Save dialog data in object MailClient.Contact.ContactIM 
        /// </summary>
        private void SaveDataToContact()
        {
            // Throws ArgumentOutOfRangeException if nothing is selected (index -1), since
            // ComboIndexToIMType maps only 0 to 3.
            var contactimtype = ComboIndexToIMType(comboIMType.SelectedIndex);

            string uin;
            string uintype;
            // Each type reads from its own text box. Only Jabber and Skype have dedicated panels;
            // every other type uses the general contact ID box. The label text goes into the
            // warning below.
            switch (contactimtype)
            {
                case IMType.JABBER:
                    {
                        uin = text_Jabber_JID.Text;
                        uintype = "Jabber ID";
                        break;
                    }
                case IMType.SKYPE:
                    {
                        uin = text_Skype_Name.Text;
                        uintype = Resources.UI.Forms.SkypeName;
                        break;
                    }
                default:
                    {
                        uin = text_General_ContactID.Text;
                        uintype = Resources.UI.Forms.ContactID;
                        break;
                    }
            }

            // buttonOk has DialogResult OK, so the form would close after this handler. Setting
            // DialogResult to None here cancels that and keeps the user's input on screen.
            if (string.IsNullOrEmpty(uin))
            {
                MessageBox.Show(string.Format(Resources.UI.Forms.PleaseEnter0ofTheContact, uintype), string.Format(Resources.UI.Forms.Enter0, uintype), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
                return;
            }

            // Validate jid
            if (contactimtype == IMType.JABBER && !Sharp.Xmpp.Jid.IsValid(uin))
            {
                MessageBox.Show(Resources.UI.Forms.PleaseEnterValidJabberID, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
                return;
            }

            // comboAccount is only filled for Jabber types, so for other types this branch is
            // normally skipped by FillSuitableAccountList clearing the list.
            if (comboAccount.SelectedItem is object)
            {
                // Add to selected roster
                string email = uin;
                if (contactimtype == IMType.JABBER && !Sharp.Xmpp.Jid.IsValid(email))
                {
                    MessageBox.Show(Resources.UI.Forms.PleaseEnterValidJabberID, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None;
                    return;
                }

                contactIM = new ContactIM(email, contactimtype, uin, (string.Empty), email, string.Empty, string.Empty, string.Empty, null, null, 0, IMContactType.Contact, ChatNotificationsType.Default, null, null, ChatVisibility.Default, ContactChatFlags.None);
                // The roster is contacted only when the checkbox is ticked. On failure the
                // half-built contact is discarded so callers never see a contact that was not
                // added.
                if (cbAddContactToJabberRoster.Checked && !AddContactToRoster(((IIMAccount)comboAccount.SelectedItem), contactIM))
                {
                    contactIM = null;
                    MessageBox.Show(Resources.UI.Forms.UnableToAddIMContactToRoster, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.None;
                }
            }
            else
            {
                // Without an account, Jabber and Skype pass the identifier as the fifth
                // constructor argument, while the remaining types pass an empty string there.
                if ((contactimtype == IMType.JABBER || contactimtype == IMType.SKYPE))
                {
                    contactIM = new ContactIM(uin, contactimtype, uin, (string.Empty), uin, string.Empty, string.Empty, string.Empty, null, null, 0, IMContactType.Contact, ChatNotificationsType.Default, null, null, ChatVisibility.Default, ContactChatFlags.None);
                }
                else
                {
                    contactIM = new ContactIM(uin, contactimtype, uin, (""), "", string.Empty, string.Empty, string.Empty, null, null, 0, IMContactType.Contact, ChatNotificationsType.Default, null, null, ChatVisibility.Default, ContactChatFlags.None);
                }
            }

        }

        /// <summary>
        /// Returns false without calling the account when it is not connected. An AbortedException
        /// from AddContact also yields false, while any other exception propagates to the OK click
        /// handler.
        /// </summary>
        private bool AddContactToRoster(IIMAccount account, ContactIM contactim)
        {
            bool success;

            if (account.IsConnected())
            {
                try
                {
                    account.AddContact(contactim);
                    success = true;
                }
                catch (AbortedException)
                {
                    success = false;
                }
            }
            else
            {
                return false;
            }

            return success;
        }

        /// <summary>
        /// The index order must match the order of the four items loaded into comboIMType from the
        /// form resources: 0 Jabber, 1 Skype, 2 online meeting, 3 Slack. For example, index 1 gives
        /// IMType.SKYPE, and -1 or 4 throws.
        /// </summary>
        private static IMType ComboIndexToIMType(int index)
        {
            IMType contactimtype;

            switch (index)
            {
                case 0:
                    {
                        contactimtype = IMType.JABBER;
                        break;
                    }
                case 1:
                    {
                        contactimtype = IMType.SKYPE;
                        break;
                    }
                case 2:
                    {
                        contactimtype = IMType.ONLINE_MEETING;
                        break;
                    }
                case 3:
                    {
                        contactimtype = IMType.SLACK;
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
            }

            return contactimtype;
        }

        /// <summary>
        /// All validation and contact creation happen here; the OK result itself comes from
        /// buttonOk.DialogResult unless SaveDataToContact resets it.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            SaveDataToContact();
        }
        private void comboIMType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The account list is refilled before the panel switch so that the Items.Count check
            // in the Jabber case sees the accounts for the new type.
            FillSuitableAccountList(ComboIndexToIMType(comboIMType.SelectedIndex));

            var contactimtype = ComboIndexToIMType(comboIMType.SelectedIndex);

            switch (contactimtype)
            {
                case IMType.SKYPE:
                    {
                        table_Skype.Visible = true;
                        table_Jabber.Visible = table_General.Visible = false;
                        cbAddContactToJabberRoster.Enabled = false;
                        comboAccount.Enabled = false;
                        break;
                    }
                case IMType.JABBER:
                case IMType.JABBER_CIWS:
                    {
                        table_Jabber.Visible = true;
                        table_Skype.Visible = table_General.Visible = false;
                        // The roster checkbox is enabled only if there is an account to add the
                        // contact to; it is never re-checked here, so a user's earlier unticking
                        // is kept.
                        if (comboAccount.Items.Count > 0)
                        {
                            cbAddContactToJabberRoster.Enabled = true;
                        }

                        comboAccount.Enabled = true;
                        break;
                    }
                default:
                    {
                        table_General.Visible = true;
                        table_Skype.Visible = table_Jabber.Visible = false;
                        cbAddContactToJabberRoster.Enabled = false;
                        comboAccount.Enabled = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Clearing the list also removes the entries loaded by InitializeComponent, so only real
        /// accounts remain. Non-Jabber types leave the list empty.
        /// </summary>
        private void FillSuitableAccountList(IMType type)
        {
            // The previous selection is captured before Clear so it can be restored; if it was not
            // an IIMAccount, the first account is selected instead.
            var selAccount = comboAccount.SelectedItem as IIMAccount;
            comboAccount.Items.Clear();

            switch (type)
            {
                case IMType.JABBER:
                case IMType.JABBER_CIWS:
                    {
                        foreach (var protocolAccount in Program.AccountManager.LocalIMAccounts)
                        {
                            comboAccount.Items.Add(protocolAccount);
                        }

                        break;
                    }
            }

            // Changing the selection raises comboAccount_SelectedIndexChanged, which enables or
            // disables the roster checkbox to match.
            if (comboAccount.Items.Count > 0)
            {
                if (selAccount is object)
                {
                    comboAccount.SelectedItem = selAccount;
                }
                else
                {
                    comboAccount.SelectedIndex = 0;
                }
            }
        }

        private void button_Jabber_Select_Click(object sender, EventArgs e)
        {
            // The picker is opened for the currently selected account, which is null when the list
            // is empty. The using block disposes the picker when it closes.
            using (var frm = new FormSelectIMContact((IIMAccount)comboAccount.SelectedItem))
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // A cancelled pick leaves the JID box untouched; an OK pick with no contact
                    // clears it.
                    text_Jabber_JID.Text = frm.SelectedContactIM?.SpecificUin ?? (string.Empty);

                    // Matches the account returned by the picker against the combo entries by
                    // Equals, so the roster add uses the account the contact came from.
                    foreach (var item in comboAccount.Items)
                    {
                        if (item.Equals(frm.SelectedAccount))
                        {
                            comboAccount.SelectedItem = item;
                        }
                    }
                }
            }
        }

        private void comboAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the checkbox usable only while an account is selected, because
            // SaveDataToContact casts SelectedItem to IIMAccount when adding to the roster.
            cbAddContactToJabberRoster.Enabled = comboAccount.SelectedItem is object;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null until InitializeComponent runs, hence the null check before
            // disposing it.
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(formEditIM));
            this.buttonOk = new MailClient.Common.UI.Controls.ControlButton();
            this.tableLayoutPanel = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.labelIMType = new MailClient.Common.UI.Controls.LabelEx();
            this.comboIMType = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
            this.labelAccount = new MailClient.Common.UI.Controls.LabelEx();
            this.comboAccount = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
            this.groupBox = new MailClient.Common.UI.Controls.GroupBoxEx();
            this.table_Jabber = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_Jabber_JID = new MailClient.Common.UI.Controls.LabelEx();
            this.text_Jabber_JID = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.button_Jabber_Select = new MailClient.Common.UI.Controls.ControlButton();
            this.table_General = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_General_ContactID = new MailClient.Common.UI.Controls.LabelEx();
            this.text_General_ContactID = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.table_Skype = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_Skype_Name = new MailClient.Common.UI.Controls.LabelEx();
            this.text_Skype_Name = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.buttonCancel = new MailClient.Common.UI.Controls.ControlButton();
            this.cbAddContactToJabberRoster = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.OkSaveCancelTableLayoutPanel();
            this.tableLayoutPanel.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.table_Jabber.SuspendLayout();
            this.table_General.SuspendLayout();
            this.table_Skype.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            //
            //buttonOk
            //
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            //
            //tableLayoutPanel
            //
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel, 2);
            this.tableLayoutPanel.Controls.Add(this.labelIMType, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.comboIMType, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelAccount, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.comboAccount, 1, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            //
            //labelIMType
            //
            resources.ApplyResources(this.labelIMType, "labelIMType");
            this.labelIMType.Name = "labelIMType";
            //
            //comboIMType
            //
            resources.ApplyResources(this.comboIMType, "comboIMType");
            this.comboIMType.Items.Add(resources.GetString("comboIMType.Items"));
            this.comboIMType.Items.Add(resources.GetString("comboIMType.Items1"));
            this.comboIMType.Items.Add(resources.GetString("comboIMType.Items2"));
            this.comboIMType.Items.Add(resources.GetString("comboIMType.Items3"));
            this.comboIMType.Name = "comboIMType";
            this.comboIMType.SelectedIndexChanged += new System.EventHandler(this.comboIMType_SelectedIndexChanged);
            //
            //labelAccount
            //
            resources.ApplyResources(this.labelAccount, "labelAccount");
            this.labelAccount.Name = "labelAccount";
            //
            //comboAccount
            //
            resources.ApplyResources(this.comboAccount, "comboAccount");
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items1"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items2"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items3"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items4"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items5"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items6"));
            this.comboAccount.Items.Add(resources.GetString("comboAccount.Items7"));
            this.comboAccount.Name = "comboAccount";
            this.comboAccount.SelectedIndexChanged += new System.EventHandler(this.comboAccount_SelectedIndexChanged);
            //
            //groupBox
            //
            resources.ApplyResources(this.groupBox, "groupBox");
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox, 2);
            this.groupBox.Controls.Add(this.table_Jabber);
            this.groupBox.Controls.Add(this.table_General);
            this.groupBox.Controls.Add(this.table_Skype);
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            //
            //table_Jabber
            //
            resources.ApplyResources(this.table_Jabber, "table_Jabber");
            this.table_Jabber.Controls.Add(this.label_Jabber_JID, 0, 0);
            this.table_Jabber.Controls.Add(this.text_Jabber_JID, 1, 0);
            this.table_Jabber.Controls.Add(this.button_Jabber_Select, 2, 0);
            this.table_Jabber.Name = "table_Jabber";
            //
            //label_Jabber_JID
            //
            resources.ApplyResources(this.label_Jabber_JID, "label_Jabber_JID");
            this.label_Jabber_JID.Name = "label_Jabber_JID";
            //
            //text_Jabber_JID
            //
            resources.ApplyResources(this.text_Jabber_JID, "text_Jabber_JID");
            this.text_Jabber_JID.Name = "text_Jabber_JID";
            //
            //button_Jabber_Select
            //
            resources.ApplyResources(this.button_Jabber_Select, "button_Jabber_Select");
            this.button_Jabber_Select.Name = "button_Jabber_Select";
            this.button_Jabber_Select.Click += new System.EventHandler(this.button_Jabber_Select_Click);
            //
            //table_General
            //
            resources.ApplyResources(this.table_General, "table_General");
            this.table_General.Controls.Add(this.label_General_ContactID, 0, 0);
            this.table_General.Controls.Add(this.text_General_ContactID, 1, 0);
            this.table_General.Name = "table_General";
            //
            //label_General_ContactID
            //
            resources.ApplyResources(this.label_General_ContactID, "label_General_ContactID");
            this.label_General_ContactID.Name = "label_General_ContactID";
            //
            //text_General_ContactID
            //
            resources.ApplyResources(this.text_General_ContactID, "text_General_ContactID");
            this.text_General_ContactID.Name = "text_General_ContactID";
            //
            //table_Skype
            //
            resources.ApplyResources(this.table_Skype, "table_Skype");
            this.table_Skype.Controls.Add(this.label_Skype_Name, 0, 0);
            this.table_Skype.Controls.Add(this.text_Skype_Name, 1, 0);
            this.table_Skype.Name = "table_Skype";
            //
            //label_Skype_Name
            //
            resources.ApplyResources(this.label_Skype_Name, "label_Skype_Name");
            this.label_Skype_Name.Name = "label_Skype_Name";
            //
            //text_Skype_Name
            //
            resources.ApplyResources(this.text_Skype_Name, "text_Skype_Name");
            this.text_Skype_Name.Name = "text_Skype_Name";
            //
            //buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            //
            //cbAddContactToJabberRoster
            //
            this.tableLayoutPanel1.SetColumnSpan(this.cbAddContactToJabberRoster, 2);
            resources.ApplyResources(this.cbAddContactToJabberRoster, "cbAddContactToJabberRoster");
            this.cbAddContactToJabberRoster.Name = "cbAddContactToJabberRoster";
            //
            //tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbAddContactToJabberRoster, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonOk, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            //formEditIM
            //
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formEditIM";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.table_Jabber.ResumeLayout(false);
            this.table_Jabber.PerformLayout();
            this.table_General.ResumeLayout(false);
            this.table_General.PerformLayout();
            this.table_Skype.ResumeLayout(false);
            this.table_Skype.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
