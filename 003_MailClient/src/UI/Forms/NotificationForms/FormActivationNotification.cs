/*
 * Shows a notification that stays open and sets its own title and content text, and turns clicks
 * on its Yes and No buttons into the YesClicked and NoClicked events. Either event is raised only
 * while a notification is displayed and at least one handler is attached.
 */
using System;
using System.Windows.Forms;

namespace MailClient.UI.Forms.NotificationForms
{
    public partial class FormActivationNotification : FormGenericNotification
    {
        protected override string NotificationDisplayName => Resources.UI.Notifications.Activation;

        public event EventHandler<EventArgs> YesClicked;

        public event EventHandler<EventArgs> NoClicked;

        private readonly bool loaded;

        public FormActivationNotification()
        {
            InitializeComponent();
            button_Yes.Click += (sender, e) => Yes();
            button_No.Click += (sender, e) => No();
            autoHide = false;
            // Set last so that any OnLayout raised by the base constructor or by
            // InitializeComponent leaves contentRect alone until construction is complete.
            loaded = true;
        }

        protected override void OnDisplayedNotificationChanged(EventArgs e)
        {
            if (CurrentNotification == null)
            {
                return;
            }

            Title = Resources.UI.Notifications.ActivationKeyDetected;
            Content = string.Format(Resources.UI.Notifications.ActivationKeyReceived, BrandingUtils.ShortBrandName);

            base.OnDisplayedNotificationChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (loaded)
            {
                // Stretches the content area down to the top of the button row, e.g.
                // contentRect.Top 40 and panel Top 120 give Height 80.
                contentRect.Height = tableLayoutPanel1.Top - contentRect.Top;
            }
        }

        protected void Yes()
        {
            if (CurrentNotification != null && YesClicked != null)
            {
                EventArgs e = new EventArgs();
                YesClicked(this, e);
            }
        }

        protected void No()
        {
            if (CurrentNotification != null && NoClicked != null)
            {
                EventArgs e = new EventArgs();
                NoClicked(this, e);
            }
        }
    }
}
