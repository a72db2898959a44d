/*
 * Shows a description label above a ControlAccountTester, both stacked in a table layout docked to
 * the top. Source and Active pass straight through to the tester. RefreshTester switches the
 * tester on the first time it is called and later reloads the tester only when the caller reports
 * a change. After each refresh the control hides itself when the tester found nothing testable.
 */
using MailClient.Accounts;
using MailClient.Common.UI.Controls;
using MailClient.Resources.UI;
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    public class ControlAccountDiagnostics : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ControlAccountTester controlAccountTester;
        private LabelEx labelDescription;
        private TableLayoutPanelEx tableLayoutMain;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ControlAccountDiagnostics()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="Source"></param>
        public ControlAccountDiagnostics(IAccountConfigurationSource Source) : this()
        {
            // At this point the tester is still inactive, so this only marks a pending load; the
            // message set next is therefore already in place when the tester items are built on
            // activation.
            this.Source = Source;
            this.controlAccountTester.ConfigurationFixedSuccessMessage = Controls_base.SettingsFixedFromAccount;
        }

        /// <summary>
        /// Gets or sets the configuration source.
        /// </summary>
        public IAccountConfigurationSource Source
        {
            get
            {
                return this.controlAccountTester.Source;
            }
            set
            {
                this.controlAccountTester.Source = value;
            }
        }

        /// <summary>
        /// Gets the flag whether tests are active.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.controlAccountTester.Active;
            }
        }

        /// <summary>
        /// Notifies the tester that anything changed.
        /// </summary>
        /// <param name="anythingChanged"></param>
        public void RefreshTester(bool anythingChanged)
        {
            // On the first call, activation alone performs the deferred reload, so anythingChanged
            // is not consulted then.
            if (!this.controlAccountTester.Active)
            {
                this.controlAccountTester.Active = true;
            }
            else
            {
                // A null source or configuration skips the reload but still reaches the visibility
                // update below.
                var Configuration = Source?.AccountConfiguration;
                if (Configuration != null && anythingChanged)
                {
                    this.controlAccountTester.ReloadAccount(Configuration);
                }
            }

            // The control stays visible only while at least one tester item exists.
            Visible = !this.controlAccountTester.IsEmpty;
        }

        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
        {
            // The table is docked to the top, so its preferred size plus this control's padding
            // gives the space the whole control needs.
            return this.tableLayoutMain.GetPreferredSize(proposedSize) + Padding.Size;
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlAccountDiagnostics));
            this.labelDescription = new MailClient.Common.UI.Controls.LabelEx();
            this.tableLayoutMain = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.controlAccountTester = new MailClient.UI.Controls.ControlAccountTester();
            this.tableLayoutMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Name = "labelDescription";
            // 
            // tableLayoutMain
            // 
            resources.ApplyResources(this.tableLayoutMain, "tableLayoutMain");
            this.tableLayoutMain.Controls.Add(this.controlAccountTester, 0, 1);
            this.tableLayoutMain.Controls.Add(this.labelDescription, 0, 0);
            this.tableLayoutMain.Name = "tableLayoutMain";
            this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // controlAccountTester
            // 
            resources.ApplyResources(this.controlAccountTester, "controlAccountTester");
            this.controlAccountTester.Autostart = false;
            this.controlAccountTester.BackColor = System.Drawing.Color.Transparent;
            this.controlAccountTester.Name = "controlAccountTester";
            this.controlAccountTester.Source = null;
            this.controlAccountTester.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // ControlAccountDiagnostics
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutMain);
            this.Name = "ControlAccountDiagnostics";
            this.tableLayoutMain.ResumeLayout(false);
            this.tableLayoutMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
