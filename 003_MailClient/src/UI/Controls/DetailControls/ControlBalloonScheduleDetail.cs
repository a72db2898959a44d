using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.ImageList;
using MailClient.HtmlConversion;
using MailClient.Resources.UI;
using MailClient.Resources.UI.Schedule;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.UI.Categories;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MailClient.UI.Controls.DetailControls
{
	using Forms = MailClient.Resources.UI.Forms;

	/// <summary>
	/// Control displaying a schedule item for balloon fields
	/// </summary>
	public class ControlBalloonScheduleDetail : ControlBalloonTextDetail
	{
		#region Private fields
		/// <summary>
		/// Value of schedule object
		/// </summary>
		private IScheduleObject? scheduleValue;

		/// <summary>
		/// List of attendees
		/// </summary>
		private List<Attendee> attendeesList = new List<Attendee>();

		/// <summary>
		/// Count of maximum attendees (if there is more, a balloon will be cut to this count)
		/// </summary>
		private const int MAX_ATTENDEES = 25;

		/// <summary>
		/// Link for joining the online meeting
		/// </summary>
		private LinkLabelEx linkLabel_JoinOnlineMeeting;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlBalloonScheduleDetail"/> class.
		/// </summary>
		public ControlBalloonScheduleDetail()
		{
			InitializeComponent();
		}

		#region Public methods
		/// <summary>
		/// Checks if a value is supported
		/// </summary>
		/// <param name="value">Value</param>
		/// <returns>True if given value is supported by this control, false otherwise</returns>
		public override bool IsValueSupported(object value)
		{
			return value is IScheduleObject;
		}

		/// <summary>
		/// Sets a value
		/// </summary>
		/// <param name="value">Value</param>
		public override void SetValue(object value)
		{
			base.SetValue(value);
			scheduleValue = value as IScheduleObject;

			if (scheduleValue != null)
			{
				List<TextRecord> textRecords = [];

				Caption = scheduleValue.Summary ?? string.Empty;

				linkLabel_JoinOnlineMeeting.Visible = this.ShowJoinOnlineMeeting();

				if (!string.IsNullOrEmpty(scheduleValue.Location))
				{
					// Only an absolute URI becomes a clickable link; any other location is shown
					// as plain text.
					if (Uri.TryCreate(scheduleValue.Location, UriKind.Absolute, out Uri location))
					{
						textRecords.Add(new LinkRecord(Forms.Location, scheduleValue.Location, location));
					}
					else
					{
						textRecords.Add(new TextRecord(Forms.Location, scheduleValue.Location));
					}
				}

				bool allDay = ScheduleUtils.IsAllDay(scheduleValue);
				if (!allDay && scheduleValue is not ITask)
				{
					if (scheduleValue.StartLocal != DateTime.MinValue)
					{
						TextRecord textRecord = new TextRecord(Forms.Start,
												$"{DateTimeUtils.ToShortDateString(scheduleValue.StartLocal)} {DateTimeUtils.ToShortTimeString(scheduleValue.StartLocal)}");

						textRecords.Add(textRecord);
					}

					if (scheduleValue.EndLocal != DateTime.MinValue)
					{
						TextRecord textRecord = new TextRecord(Forms.End,
							$"{DateTimeUtils.ToShortDateString(scheduleValue.EndLocal)} {DateTimeUtils.ToShortTimeString(scheduleValue.EndLocal)}");

						textRecords.Add(textRecord);
					}
				}
				else
				{
					string startCaption = scheduleValue is ITask ? Imip_base.Start : Forms.Start;
					string endCaption = scheduleValue is ITask ? Imip_base.Due : Forms.End;

					if (scheduleValue.StartLocal != DateTime.MinValue)
					{
						textRecords.Add(new TextRecord(startCaption, DateTimeUtils.ToShortDateString(scheduleValue.StartLocal)));
					}

					if (scheduleValue.EndLocal != DateTime.MinValue)
					{
						textRecords.Add(new TextRecord(endCaption,
							DateTimeUtils.ToShortDateString(scheduleValue.EndLocal.AddSeconds(allDay ? -1 : 0))));
					}
				}

				if (scheduleValue.HasReminder)
				{
					if (scheduleValue is ITask)
					{
						textRecords.Add(new TextRecord(Forms.Reminder3,
							scheduleValue.NextReminderLocal.ToUIString()));
					}
					else if (scheduleValue.ReminderAdvance != new TimeSpan(-1))
					{
						textRecords.Add(new TextRecord(Forms.Reminder3,
							scheduleValue.ReminderAdvance.TimeSpanToString()));
					}
				}

				if (!string.IsNullOrEmpty(scheduleValue.Description))
				{
					textRecords.Add(new TextRecord(Forms.Description, HtmlConversion.HtmlConversion.MakePlainTextFromHtml(scheduleValue.Description, false)));
				}

				if (scheduleValue.Attendees != null && scheduleValue.Attendees.Count > 0)
				{
					attendeesList.Clear();
					List<string> attendees = [];
					Attendee? currentUserAtt = null;

					if (scheduleValue is EventItem eventItem)
					{
						eventItem.GetScheduleUserRole(out var account, out currentUserAtt);

						// A bare "mailto:" address carries no organizer, so no organizer line is
						// added for it.
						if (scheduleValue.OrganizerAddress != null && scheduleValue.OrganizerAddress.OriginalString != "mailto:")
						{
							// try to find attendee in attendees collection that corresponds to organizer address
							var organizer = scheduleValue.Attendees.FirstOrDefault(a => UriCompare.UriEquals(a.AttendeeAddress, scheduleValue.OrganizerAddress));

							// Type, role and reply status come from the matching attendee entry
							// when there is one, so the organizer's reply icon reflects their own
							// answer; otherwise defaults are used.
							Attendee organizerAttendee = new Attendee(scheduleValue.OrganizerDisplayName ?? "", scheduleValue.OrganizerAddress, organizer?.Type ?? new AttendeeType(StandardAttendeeType.Individual), organizer?.Role ?? new AttendeeRole(StandardAttendeeRole.RequiredParticipant), organizer?.PartStatus ?? new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), false, [], [], scheduleValue.OrganizerSentBy);

							string organizerString = GetAttendeeDisplayString(organizerAttendee) + " (" + Imip_base.Organizer + ")";

							attendees.Add(organizerString);
							attendeesList.Add(organizerAttendee);
						}
					}

					int attendeeCounter = 0;
					foreach (Attendee attendee in scheduleValue.Attendees)
					{
						if (attendee != null)
						{
							string attendeeString = GetAttendeeDisplayString(attendee);

							if (attendee == currentUserAtt)
							{
								attendeeString += " (" + Forms.You + ")";
							}

							if (!string.IsNullOrEmpty(attendeeString))
							{
								attendees.Add(attendeeString);
								attendeesList.Add(attendee);
							}
						}
					}

					StringBuilder sbAtt = new StringBuilder();

					foreach (string att in attendees)
					{
						if (attendeeCounter > 0)
							sbAtt.Append(Environment.NewLine);

						// When the list is longer than MAX_ATTENDEES, the last visible slot gets
						// an ellipsis instead of a name, so at most 24 names are shown. The check
						// uses the raw attendee count, which does not include the organizer line
						// added above.
						if (attendeeCounter == MAX_ATTENDEES - 1)
						{
							/* If there is more attendees then the limit, cut the balloon and show the incompleteness */
							if (scheduleValue.Attendees.Count > MAX_ATTENDEES)
							{
								sbAtt.Append("…");// ellipsis character
								break;
							}
						}

						sbAtt.Append(att);
						attendeeCounter++;
					}

					// MAX_ATTENDEES is also passed as the line limit; DrawLine stops drawing
					// status icons at this many lines.
					textRecords.Add(new TextRecord(Forms.Attendees, sbAtt.ToString(), MAX_ATTENDEES));
				}

				if (scheduleValue.Attachments != null && scheduleValue.Attachments.Count > 0)
				{
					StringBuilder sb = new StringBuilder();
					bool first = true;

					foreach (IAttachment attachment in scheduleValue.Attachments)
					{
						if (!first)
							sb.Append(Environment.NewLine);

						sb.Append(attachment.Filename);

						first = false;
					}

					textRecords.Add(new TextRecord(Forms.Attachments, sb.ToString()));
				}

				ScheduleStatus userStatus = ScheduleStatus.NeedsAction;

				if (scheduleValue is EventItem eventItem1)
				{
					if (eventItem1.Folder != null)
					{
						textRecords.Add(new TextRecord(Forms.Folder, eventItem1.Folder.DisplayPath,
							eventItem1.Folder.Delimiter));
					}
				}
				else if (scheduleValue is TaskItem task)
				{
					if (task.Folder != null)
					{
						textRecords.Add(new TextRecord(Forms.Folder, task.Folder.DisplayPath,
							task.Folder.Delimiter));
					}

					userStatus = task.UserStatus;
				}
				else if (scheduleValue is ITask task1)
				{
					userStatus = ScheduleRole.GetUserStatus(task1);
				}

				StringBuilder tagsLine = new StringBuilder();
				// Only line breaks are written here, one per tag up to three, to reserve the
				// vertical space. DrawLine then paints the icons and names into that space. An
				// item without tags shows "None".
				for (int i = 0; i < Math.Min(scheduleValue.CategoryNames.Count, 3); i++)
				{
					tagsLine.Append("\n ");
				}

				textRecords.Add(new TextRecord(Resources.UI.Form.BalloonForms_base.Tags, tagsLine.Length == 0 ? Resources.UI.Form.BalloonForms_base.None : tagsLine.ToString()));

				string? statusStr = null;
				switch (userStatus)
				{
					case ScheduleStatus.Cancelled:
						statusStr = Resources.UI.Schedule_base.StatusCancelled;
						break;
					case ScheduleStatus.Completed:
						statusStr = Resources.UI.Schedule_base.StatusCompleted;
						break;
					case ScheduleStatus.Confirmed:
						statusStr = Resources.UI.Schedule_base.StatusConfirmed;
						break;
					case ScheduleStatus.InProcess:
						statusStr = Resources.UI.Schedule_base.StatusInProcess;
						break;
					case ScheduleStatus.WaitingOnSomeoneElse:
						statusStr = Resources.Storage.Query.TextConversion_base.UserStatusWaitingOnSomeoneElse;
						break;
					case ScheduleStatus.Tentative:
						statusStr = Resources.UI.Schedule_base.StatusTentative;
						break;
				}

				if (!string.IsNullOrEmpty(statusStr))
				{
					textRecords.Add(new TextRecord(Resources.UI.Form.BalloonForms_base.Status, statusStr));
				}

				SetText(textRecords);
			}
			else
			{
				linkLabel_JoinOnlineMeeting.Visible = false;

				// A non-schedule or null value clears both the text and the caption.
				this.Text = Caption = string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// Creates a string representation of given attendee for displaying.
		/// </summary>
		/// <param name="att">Attendee to be displayed</param>
		/// <returns>String representation of given attendee</returns>
		protected string? GetAttendeeDisplayString(Attendee att)
		{
			if (!string.IsNullOrEmpty(att.DisplayName))
			{
				return att.DisplayName;
			}
			else if (att.AttendeeAddress != null)
			{
				if (att.AttendeeAddress.IsAbsoluteUri && att.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase))
				{
					// Seven characters is the length of "mailto:", so only the address part is
					// shown; other schemes and relative URIs keep their full text.
					return att.AttendeeAddress.OriginalString.Substring(7);
				}
				else
				{
					return att.AttendeeAddress.OriginalString;
				}
			}

			return null;
		}

		protected override void DrawLine(PaintEventArgs e, TextRecordCache records, Rectangle textDrawRect1, Rectangle textDrawRect2)
		{
			if (records.Key == Resources.UI.Form.BalloonForms_base.Tags && scheduleValue != null)
			{
				//ControlBalloonTextDetail don't know the true font height, so it could wrongly wrap the text,
				//so the custom records elements are provided here to check these overflows and prevent them.
				base.DrawLine(e, records, textDrawRect1, textDrawRect2);

				var categoryItem = scheduleValue as ICategorizableItem;
				if (categoryItem != null && categoryItem.CategoryNames.Count > 0)
				{
					Rectangle textCategoryRect = textDrawRect2;
					textCategoryRect.Height = realFontHeight;
					int linesCount = 0;

					Size tagIconSize = ScaleUtils.Scale(this, new Size(12, 12));

					foreach (var category in CommonOperations.GetDisplayCategories(categoryItem, null, true))
					{
						Image image = MultiResImageResources.TagSmall.GetSuitableImageForSizeRecolored(null, tagIconSize, Color.Black, category.GetDrawingColor()).EnsureNotNull();
						Rectangle imageRect = new Rectangle(textCategoryRect.X - (tagIconSize.Width + 4), textCategoryRect.Y + (textCategoryRect.Height - tagIconSize.Height) / 2, tagIconSize.Width, tagIconSize.Height);

						e.Graphics.DrawImage(image, imageRect);

						TextRendererEx.DrawText(e.Graphics, category.DisplayName, Font, textCategoryRect, ForeColor, TextFormatFlags.NoPadding | TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

						textCategoryRect.Y += textCategoryRect.Height;
						linesCount++;

						// Matches the three lines reserved in SetValue; drawing more tags would
						// overflow the reserved height.
						if (linesCount == 3)
							break;
					}
				}
			}
			else if (records.Key == Resources.UI.Forms.Attendees && scheduleValue != null)
			{
				if (attendeesList.Count > 0)
				{
					int imageSize = (int)CommonUIUtils.GetOffsets(Font).Item1;
					Size iconSize = new Size(imageSize, imageSize);

					int y = textDrawRect2.Top;

					int currentLine = 0;

					Rectangle textCategoryRect = textDrawRect2;
					textCategoryRect.Height = realFontHeight;

					//Add some offset in order the icon is displayed at the center, else it looks above in many cases (ok it doesn't compensate the upper margin which is different between text icon).
					int verticalOffset = 2;

					//Add some horizontal margin because we don't want the icon just stuck after text
					int xOffset = textCategoryRect.X - iconSize.Width - 4;

					// Each line index has to match the same index in attendeesList; both are
					// filled together, and names that come out empty are left out of both lists so
					// they stay aligned.
					string[] lines = records.CachedText.Split("\n");
					for (int i = 0; i < attendeesList.Count; i++)
					{
						Attendee attendee = attendeesList[i];
						if (currentLine >= records.MaxLines)
							break;

						// Render status image
						Image? statusImage = null;

						if (attendee.PartStatus != null)
						{
							MailClient.Common.UI.ImageList.ImageList? statusIcon = null;
							switch (attendee.PartStatus.PartStatus)
							{
								case StandardAttendeePartStatus.Accepted:
									statusIcon = MultiResImageResources.Tick;
									break;
								case StandardAttendeePartStatus.Declined:
									statusIcon = MailClient.Common.UI.ImageResources.Cross;
									break;
								case StandardAttendeePartStatus.Tentative:
									statusIcon = MultiResImageResources.Tentative;
									break;
								case StandardAttendeePartStatus.Completed:
									statusIcon = MultiResImageResources.Completed;
									break;
								case StandardAttendeePartStatus.InProcess:
									statusIcon = MultiResImageResources.Inprogress;
									break;
							}

							if (statusIcon != null)
							{
								statusImage = statusIcon.GetSuitableImageForSize(iconSize, ColorExtensions.IsDarkColor(CommonPaintUtils.GetParentBackgroundColor(this)));
							}
						}

						if (statusImage != null)
						{
							e.Graphics.DrawImage(statusImage, new Rectangle(xOffset, y + verticalOffset + (realFontHeight - iconSize.Height) / 2, iconSize.Width, iconSize.Height));
						}

						// An attendee name that wraps takes more than one line, so the icon for
						// the next attendee has to move down by the number of lines actually used.
						int linesCount = 1;
						//Prevent array index exception which can occurs with last item which may not be splitted into the list (if some bug in attached text length calculation).
						if (lines.Length > i)
						{
							//check the GetAttendeeDisplayString, the displayname must be used as text, not the email address
							linesCount = getLinesCount(records, lines[i], records.MaxLines);
						}

						y += (realFontHeight * linesCount);
						currentLine += linesCount;

						//text had been already cut, so we can skip rest of attendees
						if (currentLine >= records.MaxLines)
							break;
					}
				}

				base.DrawLine(e, records, textDrawRect1, textDrawRect2);
			}
			else
			{
				base.DrawLine(e, records, textDrawRect1, textDrawRect2);
			}
		}

		protected override TextFormatFlags GetTextFormatFlags(TextRecordCache records)
		{
			if (records.Key == Resources.UI.Forms.Attendees)
				return base.GetTextFormatFlags(records) & ~TextFormatFlags.WordBreak;
			return base.GetTextFormatFlags(records);
		}

		/// <summary>
		/// This method get the real text which will be drawned. this text can be changed by FormatText method, so this cur text version should be used for the drawing, else the text around the \n will be mismatched (because some parts can be highlighted/bolded/ellipsed and etc.) so both texts could be different.
		/// </summary>
		/// <param name="record">The records element</param>
		/// <param name="width">Maximum text width</param>
		/// <param name="font">Font used for the text</param>
		/// <returns>The drawn text</returns>
		protected override string CacheText(TextRecordCache record, int width, Font font)
		{
			if (record.Key == Resources.UI.Forms.Attendees && scheduleValue != null)
			{
				// The raw text is returned so that its "\n" separators match attendeesList
				// one-to-one. Base formatting could change the text and push the icons out of line
				// with the names.
				return record.Text;
			}

			return base.CacheText(record, width, font);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			if (this.ShowJoinOnlineMeeting())
			{
				// The link sits in the space that GetPreferredSize adds below the text, so both
				// checks must use the same condition.
				this.linkLabel_JoinOnlineMeeting.Location = new Point(textRect1.X - 2, textRect1.Bottom - linkLabel_JoinOnlineMeeting.Height);
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			var baseSize = base.GetPreferredSize(proposedSize);

			if (this.ShowJoinOnlineMeeting())
			{
				baseSize.Height += (linkLabel_JoinOnlineMeeting.Height + linkLabel_JoinOnlineMeeting.Margin.Top);
			}

			return baseSize;
		}

		/// <summary>
		/// Checks whether the link for joining the online meeting should be shown
		/// </summary>
		/// <returns>True if the value is an online meeting event</returns>
		private bool ShowJoinOnlineMeeting()
		{
			return Value is EventItem eventItem && eventItem.IsOnlineMeeting;
		}

		private void linkLabel_JoinOnlineMeeting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// ShowJoinOnlineMeeting is checked again because the value can change after the link
			// was shown.
			if (Value is EventItem eventItem && eventItem.OnlineMeetingUri != null && this.ShowJoinOnlineMeeting())
			{
				UIUtils.OpenUrl(eventItem.OnlineMeetingUri);
			}
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[MemberNotNull(nameof(linkLabel_JoinOnlineMeeting))]
		private void InitializeComponent()
		{
			this.linkLabel_JoinOnlineMeeting = new MailClient.Common.UI.Controls.LinkLabelEx();
			this.SuspendLayout();
			// 
			// linkLabel_JoinOnlineMeeting
			// 
			this.linkLabel_JoinOnlineMeeting.AutoSize = true;
			this.linkLabel_JoinOnlineMeeting.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabel_JoinOnlineMeeting.Location = new System.Drawing.Point(0, 0);
			this.linkLabel_JoinOnlineMeeting.Margin = new System.Windows.Forms.Padding(0, 12, 3, 0);
			this.linkLabel_JoinOnlineMeeting.Name = "linkLabel_JoinOnlineMeeting";
			this.linkLabel_JoinOnlineMeeting.Size = new System.Drawing.Size(113, 15);
			this.linkLabel_JoinOnlineMeeting.TabIndex = 0;
			this.linkLabel_JoinOnlineMeeting.TabStop = true;
			this.linkLabel_JoinOnlineMeeting.Text = Resources.UI.Controls_base.JoinOnlineMeeting;
			this.linkLabel_JoinOnlineMeeting.Visible = false;
			this.linkLabel_JoinOnlineMeeting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_JoinOnlineMeeting_LinkClicked);
			// 
			// $this
			// 
			this.Controls.Add(this.linkLabel_JoinOnlineMeeting);
			this.Name = "ControlBalloonScheduleDetail";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
