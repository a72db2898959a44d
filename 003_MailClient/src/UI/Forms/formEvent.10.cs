#nullable enable
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Net.Mail;
using System.Transactions;
using System.Windows.Forms;

using MailClient.Accounts;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Attachments;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.Contact;
using MailClient.HtmlOperations;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Protocols;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Resources.UI;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Snippet;
using MailClient.UI.Mail;
using MailClient.Utils;
using MailClient.Widget;

using MonthCalendar = System.Windows.Forms.MonthCalendar;

namespace MailClient.UI.Forms
{
    public partial class formEvent : BorderlessBaseFormWithToolbar
    {
        #region Private fields
        /// <summary>
        /// Shared by every instance of the form, so one event can be matched to a form that is
        /// already open; entries pair an event with its form.
        /// </summary>
        private static readonly List<KeyValuePair<EventItem, Form>> openedEventForms = new List<KeyValuePair<EventItem, Form>>();

        #endregion
        /// <summary>
        /// Passes true to move the event and remove it from its current folder; the copy handler
        /// below passes false and leaves the original in place.
        /// </summary>
        private void MoveToFolderItemClicked(Folder f) =>
            MoveOrCopyToFolder(f, true);

        private void CopyToFolderItemClicked(Folder f) =>
            MoveOrCopyToFolder(f, false);

        /// <summary>
        /// Toolbar drag events go through the form's own drag handling, so dropping onto the
        /// toolbar behaves as a drop onto the form.
        /// </summary>
        private void MainToolbar_DragEnter(object sender, DragEventArgs e) =>
            OnDragEnter(e);

        private void MainToolbar_DragDrop(object sender, DragEventArgs e) =>
            OnDragDrop(e);

        /// <remarks>
        /// Can not be a struct due to ToSting implementation requirements.
        /// </remarks>
        private class UIOnlineMeetingProvider
        {
            /// <summary>
            /// Kept alongside Text so the combo box can list these wrappers while the selected item
            /// still yields the provider itself.
            /// </summary>
            public IOnlineMeetingProvider Provider { get; }
            public string? Text { get; }

            public UIOnlineMeetingProvider(IOnlineMeetingProvider provider, string? text)
            {
                Provider = provider;
                Text = text;
            }

            /// <summary>
            /// Falls back to the generic "add online meeting" combo-box caption when no text was
            /// supplied, so a provider without a display name still shows a readable entry.
            /// </summary>
            public override string ToString() =>
                Text ?? Controls_base.AddOnlineMeetingProviderComboBoxOption;
        }

        public enum InitialFocus
        {
            General,
            Scheduling
        }

        public enum OnlineMeetingMode
        {
            /// <summary>
            /// Numbering starts at 1, so the default value 0 is not a named mode.
            /// </summary>
            StandardEvent = 1,
            Online = 2,
            ReadOnly = 3
        }

        /// <summary>The caption of the online meeting row while an online meeting is edited.</summary>
        private static string FormEventOnlineMeetingLabelText => MailClient.Resources.UI.Forms.FormEventOnlineMeetingLabelText;

        /// <summary>The caption of the online meeting row when only its link is shown.</summary>
        private static string FormEventOnlineLinkLabelText => MailClient.Resources.UI.Forms.FormEventOnlineLinkLabelText;

        /// <summary>
        /// Simple and Advanced choose how much of the form is shown; they are separate from the
        /// access level in DisplayMode.
        /// </summary>
        private enum FormMode
        {
            Simple,
            Advanced,

            /// <summary>
            /// The simple layout, under the name the sizing code gives it for a new event.
            /// </summary>
            Create = Simple
        }

        private enum DisplayMode
        {
            /// <summary>
            /// Full read/write access when organizing an event.
            /// </summary>
            Full,

            /// <summary>
            /// Read/write access to response status when attending a meeting.
            /// </summary>
            Attendee,

            /// <summary>
            /// Read-only access.
            /// </summary>
            ReadOnly,

            // The other pieces of the form name the full access of the organizer so.
            Normal = Full,
            Organizer = Full,
            Editing = Full
        }
    }
}
