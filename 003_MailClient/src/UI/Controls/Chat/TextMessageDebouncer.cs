/*
 * Delays resizing the message editor until a 50 ms WinForms timer ticks. When PendingHeight
 * changes it starts the timer, and the tick applies the latest pending height once, so a run of
 * quick changes during one interval causes at most one Height assignment. Dispose releases the
 * timer.
 */
using System;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Chat
{
    internal class TextMessageDebouncer : IDisposable
    {
        private readonly controlMessageEditor textMessage;
        private System.Windows.Forms.Timer debounceTimer = new System.Windows.Forms.Timer();
        private int pendingHeight;

        public TextMessageDebouncer(controlMessageEditor textMessage)
        {
            debounceTimer.Interval = 50; // 50 milliseconds
            debounceTimer.Tick += DebounceTimer_Tick;
            this.textMessage = textMessage;
        }

        public int PendingHeight
        {
            get => pendingHeight;
            set
            {
                // Setting the same height again does not start the timer.
                if (pendingHeight != value)
                {
                    pendingHeight = value;
                    debounceTimer.Start();
                }
            }
        }

        public void Dispose()
        {
            debounceTimer.Dispose();
        }

        private void DebounceTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so each change is applied once, and a later PendingHeight
            // change is needed to start it again.
            debounceTimer.Stop();
            // The editor's height is written only when it differs, avoiding a needless resize when
            // it already matches.
            if (textMessage.Height != PendingHeight)
            {
                textMessage.Height = PendingHeight;
            }
        }
    }
}
