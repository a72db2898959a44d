/*
 * Keeps the main form's toolbar buttons and menu items in step with whichever main view control is
 * active. It declares the display enums and a family of nested ViewEventHandler subclasses, one
 * per view kind (mail, calendar, task, contact, note, attachment). Each handler switches on the
 * event type string, and for view changes on the view name carried in e.Value, then checks, shows
 * or enables the matching controls on the formMain instance it holds. Unrecognised event types and
 * view names fall through the switches and change nothing.
 */
#pragma warning disable CS0067
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Contact;
using MailClient.ErrorReporter;
using MailClient.Filters;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Protocols.Imap;
using MailClient.QuickActions;
using MailClient.Schedule;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query;
using MailClient.Storage.Query.TextConversion;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.LeftSpine;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.RightSpine;
using MailClient.UI.Controls.SettingsControls;
using MailClient.UI.Controls.TextBox;
using MailClient.Widget;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Text;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ControlMainViewMail =
MailClient.UI.Controls.MainViewControls.ControlMainViewMail;
using Event =
MailClient.Schedule.Event;
using EventItem =
MailClient.Storage.Application.Event.EventItem;
using Folder =
MailClient.Storage.Application.Folder;
using MailAddress =
MailClient.Mail.MailAddress;
using MailItem =
MailClient.Storage.Application.Mail.MailItem;
using Process =
System.Diagnostics.Process;
using Task =
MailClient.Schedule.Task;
using TaskItem =
MailClient.Storage.Application.Task.TaskItem;
using TaskDialog = MailClient.Common.UI.TaskDialog;
namespace MailClient.UI.Forms
{
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{
		/// <summary>
		/// Kinds of item the main form can display; every member except Initial has a same-named
		/// counterpart in DisplayItemView.
		/// </summary>
		public enum DisplayItemType
		{
			Initial,
			Mail,
			Event,
			Task,
			Contact,
			IndexedAttachment,
			Note,
			Widget,
			Chat
		}

		/// <summary>
		/// Like DisplayItemType, but with an extra NoItems state so a view can be described even
		/// when it has nothing to show.
		/// </summary>
		public enum DisplayItemView
		{
			Initial,
			NoItems,
			Mail,
			Event,
			Task,
			Contact,
			IndexedAttachment,
			Note,
			Widget,
			Chat
		}

		/// <summary>
		///     Reason for closing main form
		/// </summary>
		public enum MainCloseReason
		{
			/// <summary>
			///     None - no special reason
			/// </summary>
			None,

			/// <summary>
			///     Close is caused by windows shutting down
			/// </summary>
			WindowsShutDown,

			/// <summary>
			///     Close is caused by closing mdi form
			/// </summary>
			MdiFormClosing,

			/// <summary>
			///     Close caused by user
			/// </summary>
			UserClosing,

			/// <summary>
			///     Close caused by closing application from Windows Service Task Manager
			/// </summary>
			TaskManagerClosing,

			/// <summary>
			///     Close is caused by closing form owner
			/// </summary>
			FormOwnerClosing,

			/// <summary>
			///     Close is caused by calling application.exit function
			/// </summary>
			ApplicationExitCall,

			FileExit
		}

		private partial class MailViewEventHandler : ViewEventHandler
		{
			/// <summary>
			/// Handles two kinds of mail view event. A contact change forwards the mail address to
			/// the side bar. A selection change recomputes junk, inbox, archive and snooze
			/// availability from the currently selected folder and the selected messages.
			/// </summary>
			public override void HandleEvent(object sender, MainViewControlEventArgs e)
			{
				switch (e.EventType)
				{
					case "ContactChange":
						formMain.SetSidebarContact((MailAddress)e.Value);
						break;

					case "SelectedItemsChanged":
					case "SelectedItemsRefreshed":
						// A view control that is not an IItemsViewControl counts as having nothing
						// selected, which disables the move commands below.
						IItemsViewControl itemsViewControl = formMain.activeViewControl as IItemsViewControl;
						var isAnyItemSelected = itemsViewControl != null && itemsViewControl.IsAnyItemSelected();
						var folder = formMain.leftSpine1.ControlMailFolders.SelectedFolder;
						var isFolderInReadOnlyMode = folder?.IsReadOnly == true;

						formMain.menuItem_Mark_MoveToInbox.Enabled = formMain.menuItem_Actions_MoveToInbox.Enabled = isAnyItemSelected;
						formMain.menuItem_Mark_MoveToJunk.Enabled = formMain.menuItem_Actions_MoveToJunk.Enabled = isAnyItemSelected;

						// With no selected folder the handler stops after the enabled states
						// above, leaving visibility, archive and snooze controls as they were; it
						// also returns before SuspendLayout, so no ResumeLayout is owed.
						if (folder == null)
							return;

						formMain.SuspendLayout();

						// True when the folder is not a spam folder, in which case Move to Junk is
						// offered; inside a spam folder Move to Inbox is offered instead.
						// Read-only folders show neither menu pair.
						bool isSpamFolder = !folder.IsFolderSpamFolder();
						formMain.menuItem_Actions_MoveToJunk.Visible = formMain.menuItem_Mark_MoveToJunk.Visible =
							isSpamFolder && !isFolderInReadOnlyMode;

						formMain.menuItem_Actions_MoveToInbox.Visible = formMain.menuItem_Mark_MoveToInbox.Visible =
							!isSpamFolder && !isFolderInReadOnlyMode;

						// The toolbar pair uses the same test as the Junk menu items, with the
						// Inbox button as its exact inverse.
						formMain.stripButton_MoveToJunk.Visibility = isSpamFolder && !isFolderInReadOnlyMode ? ToolStripItemVisibility.AllSizes : ToolStripItemVisibility.Invisible;
						formMain.stripButton_MoveToInbox.Visibility = isSpamFolder && !isFolderInReadOnlyMode ? ToolStripItemVisibility.Invisible : ToolStripItemVisibility.AllSizes;

						bool enableArchive;
						bool isArchiveVisible;

						// Real folders and category folders, when no filter is active, decide
						// archiving from the folder itself; virtual folders and filtered lists
						// fall to the per-message check in the else branch.
						if (folder.IsPhysicalOrCategory && !formMain.IsFiltered)
						{
							isArchiveVisible = folder.IsArchivableFolder() && !isFolderInReadOnlyMode;

							// Gmail All Mail and label folders get the Archive button even when
							// they are not archivable. It is enabled only when some selected item
							// still carries the \Inbox tag, since archiving there means removing
							// that tag.
							bool isGmailAllOrLabelFolder = !isArchiveVisible && folder.IsGmailAllOrLabelFolder();
							isArchiveVisible |= isGmailAllOrLabelFolder;

							enableArchive = isGmailAllOrLabelFolder
								? (formMain.activeViewControl as IMainViewControlMail)?.HasAnySelectedItemTag("\\Inbox") == true
								: isAnyItemSelected;
						}
						else
						{
							// Archive is always shown here but starts disabled; it becomes enabled
							// only if at least one selected message's account supports it.
							isArchiveVisible = true;
							enableArchive = false;

							if (isAnyItemSelected)
							{
								var activeViewControlMail = formMain.activeViewControl as ControlMainViewMail;

								if (activeViewControlMail != null)
								{
									// Caches one code per AccountId so each account's capabilities
									// are looked up once: 0 means no archive, 1 means archive
									// allowed, 2 means allowed only for messages tagged \Inbox.
									Dictionary<string, int> accountProtocolUiCapsMap = new Dictionary<string, int>();
									int uniqueAccountCount = 0;

									foreach (var mailItem in activeViewControlMail.SelectedMessagesLimited)
									{
										// Messages without an account id are skipped and not
										// counted toward the limit below.
										if (!string.IsNullOrEmpty(mailItem.AccountId))
										{
											if (!accountProtocolUiCapsMap.TryGetValue(mailItem.AccountId, out var enableArchiveVal))
											{
												var imapAccount = mailItem.Folder.Account;

												// IMAP accounts whose server type is Ovh get code 2;
												// any other account gets 1 if it can have an Inbox
												// special folder, else 0.
												if (imapAccount is ImapAccount ia && ia.IMAPConfiguration.ServerType == ImapServerType.Ovh)
												{
													enableArchiveVal = 2;
												}
												else
												{
													enableArchiveVal = imapAccount.CanHaveSpecialFolder(SpecialFolderType.Inbox)
														? 1
														: 0;
												}
											}

											// One qualifying message is enough to enable
											// archiving, so the loop stops there. For example, a
											// code-2 account's message without \Inbox does not
											// qualify, but the next message from a code-1 account
											// does.
											if (enableArchiveVal == 1 || (enableArchiveVal == 2 && mailItem.CategoryNames.Contains(@"\Inbox")))
											{
												enableArchive = true;
												break;
											}

											accountProtocolUiCapsMap[mailItem.AccountId] = enableArchiveVal;

											// Caps the scan: once 1000 messages with an account id
											// have been checked without a match, archiving is
											// enabled anyway rather than walking the rest.
											if (++uniqueAccountCount >= 1000)
											{
												enableArchive = true;
												break;
											}
										}
									}
								}
							}
						}

						// The separator before the archive command is also hidden in read-only
						// folders, even when the archive command itself stays visible.
						formMain.toolStripSeparator12.Visible = !isFolderInReadOnlyMode && isArchiveVisible;
						formMain.menuItem_Actions_MoveToArchive.Available = isArchiveVisible;
						formMain.stripButton_Archive.Visibility = isArchiveVisible ? ToolStripItemVisibility.AllSizes : ToolStripItemVisibility.Invisible;
						// One flag drives the toolbar button and both menu entries so they can
						// never disagree.
						formMain.stripButton_Archive.Enabled = formMain.menuItem_Actions_MoveToArchive.Enabled = formMain.menuItem_Mark_MoveToArchive.Enabled = enableArchive;

						// Snooze is withheld for spam, trash, sent (\Sent category) and drafts
						// folders and offered everywhere else.
						if (folder.IsSpamOrTrashFolder() ||
							folder.AssociatedCategoryName == "\\Sent" ||
							folder.SpecialType == SpecialFolderType.Drafts)
						{
							// hide snooze options
							formMain.stripButton_Snooze.Visibility = ToolStripItemVisibility.Invisible;
							formMain.menuItem_Actions_Snooze.Visible = false;
						}
						else
						{
							// restore snooze options
							formMain.stripButton_Snooze.Visibility = ToolStripItemVisibility.AllSizes;
							formMain.menuItem_Actions_Snooze.Visible = true;
						}

						// update buttons text
						formMain.updateButtonsMenuPairs(DisplayItemType.Mail);
						// Pairs with the SuspendLayout above so the many visibility changes cause
						// a single relayout.
						formMain.ResumeLayout();
						break;
				}
			}
		}

		private class EventViewEventHandler : ViewEventHandler
		{
			/// <summary>
			/// Passes the owning form to the base class, which makes it available to HandleEvent as
			/// formMain.
			/// </summary>
			public EventViewEventHandler(formMain formMain) : base(formMain) { }


			public override void HandleEvent(object sender, MainViewControlEventArgs e)
			{
				switch (e.EventType)
				{
					case "Created":
						// On creation the left spine's date selector is bound to the new view's
						// calendar. The cast requires the active view control to be a
						// ControlMainViewEvent.
						formMain.leftSpine1.DateSelector.AssignCalendar(((ControlMainViewEvent)formMain.activeViewControl).ControlCalendar);
						break;

					case "ViewChanged":
						ControlToolStripButton button = null;
						// Maps the view name to its toolbar button; an unknown name leaves button
						// null, so the loop below unchecks all six buttons.
						switch (e.Value as string)
						{
							case "Day View":
								button = formMain.stripButton_Day;
								break;
							case "Week View":
								button = formMain.stripButton_Week;
								break;
							case "Work Week View":
								button = formMain.stripButton_WorkWeek;
								break;
							case "Upcoming Days View":
								button = formMain.stripButton_UpcomingDays;
								break;
							case "Month View":
								button = formMain.stripButton_Month;
								break;
							case "Detail View":
								button = formMain.stripButton_Agenda;
								break;
						}

						formMain.toolStrip_Center.SuspendLayout();

						formMain.updateButtonsEnabledState();

						// Forces radio-like behaviour: exactly the matching button is checked, or
						// none.
						foreach (var b in new[] { formMain.stripButton_Day, formMain.stripButton_Week, formMain.stripButton_WorkWeek, formMain.stripButton_UpcomingDays, formMain.stripButton_Month, formMain.stripButton_Agenda })
						{
							b.Checked = b == button;
						}

						// The Hide Past button and the Columns menu belong only to the detail
						// (agenda) view.
						var isDetailView = (e.Value as string) == "Detail View";
						formMain.stripButton_HidePast.Visibility = isDetailView ? ToolStripItemVisibility.AllSizes : ToolStripItemVisibility.Invisible;
						formMain.menuItem_View_Columns.Visible = isDetailView;
						formMain.toolStrip_Center.ResumeLayout();
						break;
				}
			}
		}

		private class TaskViewEventHandler : ViewEventHandler
		{
			public TaskViewEventHandler(formMain formMain) : base(formMain) { }

			public override void HandleEvent(object sender, MainViewControlEventArgs e)
			{
				switch (e.EventType)
				{
					case "ViewChanged":
						formMain.updateButtonsEnabledState();
						// Only the two known view names change the check marks; any other value
						// leaves both buttons as they were.
						switch (e.Value as string)
						{
							case "Detail List":
								formMain.stripButton_TaskDetail.Checked = true;
								formMain.stripButton_TaskList.Checked = false;
								break;
							case "List":
								formMain.stripButton_TaskDetail.Checked = false;
								formMain.stripButton_TaskList.Checked = true;
								break;
						}
						break;
				}
			}
		}

		private class ContactViewEventHandler : ViewEventHandler
		{
			public ContactViewEventHandler(formMain formMain) : base(formMain) { }


			public override void HandleEvent(object sender, MainViewControlEventArgs e)
			{
				switch (e.EventType)
				{
					case "ContactChange":
						// The side bar is bound to the raw event value, whatever object the
						// contact view supplies.
						formMain.SideBar.BoundObject = e.Value;
						formMain.updateButtonsEnabledState();
						break;

					case "ViewChanged":
						formMain.updateButtonsEnabledState();

						ControlToolStripButton button = null;
						ToolStripMenuItem menuItem = null;
						// Business Cards and People have no entry in the List drop-down, so for
						// them menuItem stays null and the List button ends unchecked.
						switch (e.Value as string)
						{
							case "BusinessCards":
								button = formMain.stripButton_BusinessCards;
								break;
							case "Phone List":
								button = formMain.stripButton_PhoneList;
								menuItem = formMain.menuItem_List_Phone;
								break;
							case "By Company":
								button = formMain.stripButton_ByCompany;
								menuItem = formMain.menuItem_List_ByCompany;
								break;
							case "By Location":
								button = formMain.stripButton_ByLocation;
								menuItem = formMain.menuItem_List_ByLocation;
								break;
							case "Custom":
								button = formMain.stripButton_CustomView;
								menuItem = formMain.menuItem_List_Custom;
								break;
							case "People":
								button = formMain.stripButton_People;
								break;
						}

						foreach (var b in new[] { formMain.stripButton_ByCompany, formMain.stripButton_ByLocation, formMain.stripButton_CustomView, formMain.stripButton_PhoneList, formMain.stripButton_BusinessCards, formMain.stripButton_People })
						{
							b.Checked = b == button;
						}

						bool listChecked = false;
						// When menuItem is null the drop-down items keep their previous check
						// marks; only the List button itself is cleared.
						if (menuItem != null)
						{
							foreach (ToolStripMenuItem item in formMain.stripButton_List.DropDownItems)
							{
								item.Checked = item == menuItem;
								// The List button is checked only if the matched entry is also
								// Available, so a hidden entry cannot leave List looking active.
								if (item.Checked && item.Available)
								{
									listChecked = true;
								}
							}
						}
						formMain.stripButton_List.Checked = listChecked;

						// Column choice is offered in every contact view except Business Cards.
						formMain.menuItem_View_Columns.Visible = (e.Value as string) != "BusinessCards";
						break;
				}
			}
		}

		private class NoteViewEventHandler : ViewEventHandler
		{
			public NoteViewEventHandler(formMain formMain) : base(formMain) { }

			public override void HandleEvent(object sender, MainViewControlEventArgs e)
			{
				switch (e.EventType)
				{
					case "SelectedItemsChanged":
						// Save is enabled only while an item is selected in an items view; other
						// view controls disable it.
						formMain.stripButton_Save.Enabled = formMain.activeViewControl is IItemsViewControl iViewControl ? iViewControl.IsAnyItemSelected() : false;
						break;

					case "Created":
						var controlFolders = formMain.activeControlFolders as controlFolders;
						// Offers to turn on local folders only the first time the notes view opens
						// with no folders at all, while local folders are hidden and the user has
						// not opted out of the question.
						if (controlFolders != null && !controlFolders.Folders.Any() && CommonSettings.ShowLocalFolders == false && Program.Settings.AskEnableLocalFoldersForNotes)
						{
							var td = new TaskDialog.TaskDialog
							{
								Content = Resources.UI_base.AskEnableLocalFoldersNotes,
								MainIcon = MessageBoxIcon.Question,
								WindowTitle = Resources.UI.Forms.Notes,
								CommonButtons = TaskDialog.TaskDialogCommonButtons.Yes | TaskDialog.TaskDialogCommonButtons.No,
								DefaultButton = (int)DialogResult.Yes,
								VerificationFlagChecked = false,
								VerificationText = Resources.UI.Controls_base.DontAskMeAgain
							};

							// Only a Yes answer changes the setting; No leaves local folders
							// hidden.
							if (td.Show(formMain) == (int)DialogResult.Yes)
							{
								CommonSettings.ShowLocalFolders = true;
							}

							// Stored after either answer: ticking the verification box stops
							// future prompts, leaving it clear keeps asking.
							Program.Settings.AskEnableLocalFoldersForNotes = !td.VerificationFlagChecked;
						}
						break;
				}
			}
		}

		private class AttachmentViewEventHandler : ViewEventHandler
		{
			public AttachmentViewEventHandler(formMain formMain) : base(formMain) { }

			public override void HandleEvent(object sender, MainViewControlEventArgs e)
			{
				switch (e.EventType)
				{
					case "ViewChanged":
						formMain.updateButtonsEnabledState();
						// Unlike the other handlers this uses a hard cast, so e.Value must be a
						// string or null here.
						switch ((string)e.Value)
						{
							case "Cards":
								formMain.stripButton_AttachmentsCards.Checked = true;
								formMain.stripButton_AttachmentsList.Checked = false;
								break;
							case "List":
								formMain.stripButton_AttachmentsCards.Checked = false;
								formMain.stripButton_AttachmentsList.Checked = true;
								break;
						}
						// Column choice only makes sense in the List layout, so it is hidden for
						// Cards.
						formMain.menuItem_View_Columns.Visible = (e.Value as string) == "List";
						break;

					case "AttachmentChange":
						formMain.updateButtonsEnabledState();
						// Open Parent Item, Forward and Save As all act on the selection, so they
						// share one enabled flag; views that are not IItemsViewControl disable
						// them.
						var isAnyItemSelected = formMain.activeViewControl is IItemsViewControl rItemsViewControl ? rItemsViewControl.IsAnyItemSelected() : false;
						formMain.stripButton_OpenParentItem.Enabled = isAnyItemSelected;
						formMain.stripButton_AttachmentsForward.Enabled = isAnyItemSelected;
						formMain.stripButton_SaveAs.Enabled = isAnyItemSelected;
						break;
				}
			}
		}
	}
}
