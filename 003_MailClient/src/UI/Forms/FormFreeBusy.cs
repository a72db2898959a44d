/*
 * Hosts a free/busy panel in a dialog and keeps its view options in Program.Settings. Outside the
 * designer, the constructor replaces the designer's default working hours, working days and
 * show-only flags with values from the settings. Enter and Escape are routed to the OK and Cancel
 * handlers. On closing, the panel's SaveChanges runs first, and after the form has closed the two
 * show-only flags are written back to the settings. OnLayout pads the panel so the grid lines up
 * with the Cancel button.
 */
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.UI.Controls.Freebusy;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using MailClient.Common.UI;

namespace MailClient.UI.Forms
{
    public class FormFreeBusy : BorderlessBaseForm
    {
        private IContainer components;
        private ControlFreebusyPanel controlFreebusyPanel;
        private OkSaveCancelFlowLayoutPanel flowLayoutPanel1;
        private ControlButton stripButton_Cancel;
        private ControlButton stripButton_Ok;

        /// <summary>
        /// Gives callers direct access to the panel, so they can fill it before showing the form
        /// and read it afterwards.
        /// </summary>
        public ControlFreebusyPanel FreeBusyControl => controlFreebusyPanel;

        public FormFreeBusy()
        {
            InitializeComponent();

            // Skipped in the designer, where the defaults set in InitializeComponent stay in
            // place.
            if (!UIUtils.DesignMode)
            {
                controlFreebusyPanel.ShowOnlyWorkingDays = Program.Settings.FreebusyShowWorkingDays;
                controlFreebusyPanel.ShowOnlyWorkingHours = Program.Settings.FreebusyShowWorkingHours;

                // The settings strings must match H:mm, e.g. "9:00" becomes 09:00:00; "9.00" makes
                // ParseExact throw a FormatException.
                TimeSpan workingHoursStart = DateTime.ParseExact(Program.Settings.WorkDayStart, "H:mm", CultureInfo.InvariantCulture).TimeOfDay;
                TimeSpan workingHoursEnd = DateTime.ParseExact(Program.Settings.WorkDayEnd, "H:mm", CultureInfo.InvariantCulture).TimeOfDay;
                // WorkDay1 through WorkDay7 map to Monday through Sunday; if all of them are
                // false, the mask stays None.
                DaysOfWeek workingDays = DaysOfWeek.None;
                if (Program.Settings.CalendarWorkDay1)
                    workingDays |= DaysOfWeek.Monday;
                if (Program.Settings.CalendarWorkDay2)
                    workingDays |= DaysOfWeek.Tuesday;
                if (Program.Settings.CalendarWorkDay3)
                    workingDays |= DaysOfWeek.Wednesday;
                if (Program.Settings.CalendarWorkDay4)
                    workingDays |= DaysOfWeek.Thursday;
                if (Program.Settings.CalendarWorkDay5)
                    workingDays |= DaysOfWeek.Friday;
                if (Program.Settings.CalendarWorkDay6)
                    workingDays |= DaysOfWeek.Saturday;
                if (Program.Settings.CalendarWorkDay7)
                    workingDays |= DaysOfWeek.Sunday;

                controlFreebusyPanel.WorkingDays = workingDays;
                controlFreebusyPanel.WorkingHoursStart = workingHoursStart;
                controlFreebusyPanel.WorkingHoursEnd = workingHoursEnd;
            }
        }

        protected override void setTheme(IColorTheme theme)
        {
            base.setTheme(theme);

            // Set after the base theme so this grid colour wins over whatever the theme applied.
            controlFreebusyPanel.DataGrid.GridColor = Color.LightGray;
        }

        /// <summary>
        /// KeyCode drops the modifier bits, so Shift+Enter also accepts; returning true consumes
        /// the key before the default dialog handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            KeyEventArgs k = new KeyEventArgs(keyData);

            if (k.KeyCode == Keys.Escape)
            {
                buttonCancel_Click(this, EventArgs.Empty);
                return true;
            }
            else if (k.KeyCode == Keys.Enter)
            {
                buttonOk_Click(this, EventArgs.Empty);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Runs on every close, whichever button or key closed the form, and before the base
            // raises FormClosing.
            controlFreebusyPanel.SaveChanges();
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Stored only after the form has closed, so the next instance's constructor starts
            // from the user's last toggle state.
            Program.Settings.FreebusyShowWorkingDays = controlFreebusyPanel.ShowOnlyWorkingDays;
            Program.Settings.FreebusyShowWorkingHours = controlFreebusyPanel.ShowOnlyWorkingHours;
        }


        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }


        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // We want the Freebusy data grid to have the same right border margin as the Cancel button has.
            // We also want the right scroll bar to be big enough to allow for the dragging of scroll bar.

            int rightMargin = stripButton_Cancel.Margin.Right + flowLayoutPanel1.Padding.Right;

            controlFreebusyPanel.Padding = new Padding(
                Math.Max(0, rightMargin - Padding.Left - 1), 
                controlFreebusyPanel.Padding.Top, 
                rightMargin - SystemInformation.VerticalScrollBarWidth / 2, 
                controlFreebusyPanel.Padding.Bottom);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormFreeBusy));
            controlFreebusyPanel = new ControlFreebusyPanel();
            flowLayoutPanel1 = new OkSaveCancelFlowLayoutPanel();
            stripButton_Cancel = new ControlButton();
            stripButton_Ok = new ControlButton();
            flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // controlFreebusyPanel
            // 
            resources.ApplyResources(controlFreebusyPanel, "controlFreebusyPanel");
            controlFreebusyPanel.IsAllDayEvent = false;
            controlFreebusyPanel.Name = "controlFreebusyPanel";
            controlFreebusyPanel.ShowOnlyWorkingDays = false;
            controlFreebusyPanel.ShowOnlyWorkingHours = true;
            controlFreebusyPanel.WorkingDays = DaysOfWeek.Monday | DaysOfWeek.Tuesday | DaysOfWeek.Wednesday | DaysOfWeek.Thursday | DaysOfWeek.Friday;
            controlFreebusyPanel.WorkingHoursEnd = TimeSpan.Parse("18:00:00");
            controlFreebusyPanel.WorkingHoursStart = TimeSpan.Parse("08:00:00");
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(stripButton_Cancel);
            flowLayoutPanel1.Controls.Add(stripButton_Ok);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // stripButton_Cancel
            // 
            stripButton_Cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(stripButton_Cancel, "stripButton_Cancel");
            stripButton_Cancel.Name = "stripButton_Cancel";
            stripButton_Cancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // stripButton_Ok
            // 
            resources.ApplyResources(stripButton_Ok, "stripButton_Ok");
            stripButton_Ok.Name = "stripButton_Ok";
            stripButton_Ok.Click += new EventHandler(buttonOk_Click);
            // 
            // FormFreeBusy
            // 
            AcceptButton = stripButton_Ok;
            resources.ApplyResources(this, "$this");
            CancelButton = stripButton_Cancel;
            Controls.Add(controlFreebusyPanel);
            Controls.Add(flowLayoutPanel1);
            Name = "FormFreeBusy";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
