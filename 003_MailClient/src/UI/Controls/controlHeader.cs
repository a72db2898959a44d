/*
 * Shows an item's subject in a borderless text box that can be edited in place, and shows a
 * no-subject placeholder when the subject is empty. originalSubject holds the last committed
 * value. Leaving the box compares the text against it: a change raises SubjectChanged, or is
 * reverted when ReadOnly is set, and an empty box gets the placeholder back. Escape restores the
 * committed text and Enter moves focus on. The subject font comes from the theme and is reapplied
 * when the text box handle is created, the theme changes or the font changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Controls
{
    public class controlHeader : AutomationViewUserControl
    {
        private System.ComponentModel.IContainer components;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox textSubject;

        /// <summary>
        /// Last committed subject, with an empty string meaning no subject. It is used to tell the
        /// placeholder apart from real text.
        /// </summary>
        private string originalSubject = string.Empty;

        public event EventHandler<SubjectChangedEventArgs> SubjectChanged;

        /// <summary>
        /// The text box stays editable either way; when this is true, edits are only undone in
        /// textSubject_Leave.
        /// </summary>
        public bool ReadOnly
        {
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Subject
        {
            get
            {
                return textSubject.Text;
            }
            set
            {
                // Trims the value and stores it as committed. For example, null or "  " gives an
                // empty string, so the box shows the placeholder.
                string text = this.originalSubject = string.IsNullOrEmpty(value) ? string.Empty : value.Trim();

                if (text != string.Empty)
                {
                    textSubject.Text = text;
                    originalSubject = textSubject.Text; // in case text had '\r\n' replaced with ' '
                }
                else
                {
                    textSubject.Text = Resources.UI.Controls_base.NoSubject;
                }
            }
        }

        public controlHeader()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            ShowInAutomationControlView = false;

           
            textSubject.HandleCreated += new EventHandler(TextSubject_HandleCreated);

            if (!UIUtils.DesignMode)
            {
                // Subscribes only at runtime. The ThemeManager singleton would otherwise keep this
                // control referenced, so Dispose unsubscribes.
                ThemeManager.Instance.ThemeChanged += Instance_ThemeChanged;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeManager.Instance.ThemeChanged -= Instance_ThemeChanged;

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void Instance_ThemeChanged(object sender, EventArgs e)
        {
            setSubjectFont();
        }

        /// <inheritdoc />
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            if (AutoSize)
            {
                // Height follows the text box, which makes the header as tall as the scaled
                // subject font.
                Height = textSubject.Height + Padding.Vertical;
            }
        }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!UIUtils.DesignMode)
            {
                PerformLayout();
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // The disabled color is set too, so the box matches the background in every state.
            textSubject.BackColor = textSubject.DisabledBackColor = this.BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            textSubject.ForeColor = this.ForeColor;
        }

        private void OnSubjectChanged(SubjectChangedEventArgs e)
        {
            if (SubjectChanged != null)
            {
                SubjectChanged(this, e);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // If a handle is missing, TextSubject_HandleCreated applies the font later.
            if (IsHandleCreated && textSubject.IsHandleCreated)
            {
                setSubjectFont();
            }
        }

        private void TextSubject_HandleCreated(object sender, EventArgs e)
        {
            setSubjectFont();
        }

        private void setSubjectFont()
        {
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            float fontSize = theme.ItemHeaderFontSize > 0 ? theme.ItemHeaderFontSize : DefaultColorTheme.Instance.ItemHeaderFontSize;

            textSubject.Font = ScaleUtils.ScaleFont(this, this.Font.FontFamily.Name.TryCreateSemiboldFont(fontSize));
        }

        private void textSubject_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder only when there is no real subject, so a subject that happens
            // to equal the placeholder text is kept.
            if (originalSubject == string.Empty && textSubject.Text == Resources.UI.Controls_base.NoSubject)
            {
                textSubject.Text = string.Empty;
            }

            textSubject.ShowEllipsis = false;
        }

        /// <summary>
        /// Wired to both Leave and HandleDestroyed of the text box, so the same commit logic also
        /// runs when the handle is destroyed.
        /// </summary>
        private void textSubject_Leave(object sender, EventArgs e)
        {
            textSubject.ShowEllipsis = true;
            
            // The placeholder is still showing and no subject was ever set, so there is nothing to
            // commit.
            if (textSubject.Text == Resources.UI.Controls_base.NoSubject && string.IsNullOrEmpty(originalSubject))
            {
                return;
            }

			if (textSubject.Text != originalSubject && originalSubject != null)
			{
				// For read-only headers the edit is undone by reassigning the committed subject
				// through the setter.
				if (ReadOnly)
				{
					Subject = originalSubject;
				}
				else
				{
					// the value is not trimmed
					OnSubjectChanged(new SubjectChangedEventArgs(textSubject.Text));

					// If the user typed exactly the placeholder text, it is stored as no subject.
					originalSubject = textSubject.Text == Resources.UI.Controls_base.NoSubject ? string.Empty : textSubject.Text;
				}
			}
			else if (originalSubject == string.Empty)
			{
				// Reached when the text equals an empty committed subject, such as after the user
				// clears the box, so the placeholder is restored.
				textSubject.Text = Resources.UI.Controls_base.NoSubject;
			}
        }

        private void textSubject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Reverts to the committed text; an empty value leaves the box empty until Leave
                // restores the placeholder.
                textSubject.Text = originalSubject;
                return;
            }

            // Enter moves focus forward to the next tab stop in the container, wrapping around at
            // the end.
            if (e.KeyCode == Keys.Enter)
            {
                ((Control)Parent.EnsureNotNull().GetContainerControl().EnsureNotNull()).SelectNextControl(this, true, true, true, true);
            }
        }

        /// <summary>
        /// Initializes components of the control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlHeader));
            textSubject = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
            SuspendLayout();
            // 
            // textSubject
            // 
            resources.ApplyResources(textSubject, "textSubject");
            textSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textSubject.Name = "textSubject";
            textSubject.ShowEllipsis = true;
            textSubject.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
            textSubject.Enter += new System.EventHandler(textSubject_Enter);
            textSubject.KeyDown += new System.Windows.Forms.KeyEventHandler(textSubject_KeyDown);
            textSubject.Leave += new System.EventHandler(textSubject_Leave);
            textSubject.HandleDestroyed += new System.EventHandler(textSubject_Leave);
            // 
            // controlHeader
            // 
            resources.ApplyResources(this, "$this");
            AutoSize = true;
            Controls.Add(textSubject);
            DoubleBuffered = true;
            Name = "controlHeader";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Carries the edited subject text exactly as typed, without trimming.
    /// </summary>
    public class SubjectChangedEventArgs : EventArgs
    {
        public string Subject { get; private set; }

        public SubjectChangedEventArgs(string subject)
        {
            this.Subject = subject;
        }
    }
}
