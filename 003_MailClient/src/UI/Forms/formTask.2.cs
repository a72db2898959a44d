/*
 * Handles the task form's load, show and DPI lifecycle, the initial focus, keyboard shortcuts and
 * sizing for the default and advanced layouts, and moves task data between the form's controls and
 * a task. The description HTML waits in descriptionToLoad until the embedded browser reports
 * creation; it is then loaded and cleared. LoadDataFromTask fills the controls and switches to the
 * advanced layout when any advanced field has content, and setFormSize reads formMode to choose
 * the height rules. Saving fetches the editor's HTML through two nested asynchronous callbacks
 * before SaveDataToTaskWithDescription runs, writing either into the form's task or into a
 * temporary one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.DateTimePicker;
using MailClient.Common.UI.Forms;
using MailClient.Dictionaries;
using MailClient.HtmlOperations;
using MailClient.Protocols.ZaltaVex;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Recurrence.WeekDay;
using MailClient.Schedule.TimeZone;
using MailClient.Schedule.Task;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Schedule.Data;
using MailClient.UI.Controls;
using static MailClient.UI.Controls.ControlHtmlEditor;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.DataObjects;
using MailClient.Storage.Data;
using Xilium.CefGlue.WindowsForms;


namespace MailClient.UI.Forms
{
	public partial class formTask : BorderlessBaseFormWithToolbar
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The formatting toolbar appears only when HTML is supported, and the browse-files
			// button appears only when it is not.
			var supportsHtml = SupportsHtml;
			text_General_Description.ToolbarVisible = supportsHtml;
			toolStripButton_BrowseFiles.Visible = !supportsHtml;

			CultureChanger.Instance.CultureChanged += Instance_CultureChanged;
			SystemEvents.LocaleChanged += SystemEvents_LocaleChanged;
			refreshLayout();

			menuItem_Menu_Task_Tag.ParentItemType = ItemType.Task;
			combo_General_Category.Height = text_General_Subject.Height;

			// With no requested item, an empty subject gets the caret and otherwise the notes
			// editor does. The browser may not exist yet, so shouldFocusWebBrowserWhenCreated
			// hands the real focus over to text_General_BrowserCreated.
			if (focusedItem == FocusedUIItem.Default)
			{
				if (text_General_Subject.Text == string.Empty)
				{
					ActiveControl = text_General_Subject;
				}
				else
				{
					ActiveControl = text_General_Description.WebBrowser;
					shouldFocusWebBrowserWhenCreated = true;
				}
			}
			else
			{
				// Requested items with no matching control map to null, which leaves ActiveControl
				// unchanged.
				Control c = focusedItem switch
				{
					FocusedUIItem.Subject => text_General_Subject,
					FocusedUIItem.Notes => text_General_Description.WebBrowser,
					FocusedUIItem.Assign => controlAttendeeTextBox,
					FocusedUIItem.Location => text_General_Location,
					FocusedUIItem.Recurrence => comboRecurrence,
					FocusedUIItem.Reminder => date_General_ReminderDate,
					_ => null,
				};

				if (c is not null)
				{
					ActiveControl = c;

					if (c == text_General_Description.WebBrowser)
					{
						shouldFocusWebBrowserWhenCreated = true;
					}
				}
			}

			// One handler instance is shared by the subject box and the description editor.
			var spellChecker = new SpellCheckerHandler(SpellCheckerSettings.GeneralSettings, this);
			text_General_Subject.SpellCheckerHandler = text_General_Description.SpellCheckerHandler = spellChecker;
			text_General_Description.SpellCheckerActive = spellChecker.SpellCheckerSettings.UseSpellChecker;

			setFormSize();
			setAttachmentsLabel();

			// Clears any Changed flag raised while the controls above were being set up.
			Changed = false;

			separator_Menu_Tools_Translate.Visible = menuItem_Menu_Tools_Translate.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport);
			// Captures the start time zone as it stood when the form loaded.
			oldStartTimeZone = StartTimezone;

			text_General_Description.WebBrowser.ChangeColorsWhenDark = true;
			text_General_Description.WebBrowser.BrowserCreated += text_General_BrowserCreated;
			text_General_Description.PasteNeeded += Text_General_Description_PasteNeeded;

			if (!UIUtils.DesignMode)
			{
				label_Attachments.AlignLabelRight();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// A task whose folder is already a ghost is marked deleted here, once the form is
			// visible.
			if (task is not null && task.Folder.IsGhost)
			{
				itemDeleted = true;
				CheckItemValidity();
			}

			CheckUnsupportedFields();
			setFormSize();
		}

		protected override void OnDpiChanged(DpiChangedEventArgs e)
		{
			base.OnDpiChanged(e);
			// Resetting to -1 makes SetMinHeight capture the minimum width again after the DPI
			// change.
			origMinWidth = -1;
			setFormSize();
		}

		#region Custom Methods

		private void setFormMode(FormMode mode)
		{
			formMode = mode;
			// Layout is suspended so that the docking, visibility and row-style changes cost one
			// layout pass.
			tableLayoutPanel_Main.SuspendLayout();

			bool advanced = mode == FormMode.Advanced;
			tableLayoutPanel_Main.Dock = advanced ? DockStyle.Fill : DockStyle.Top;

			foreach (Control c in tableLayoutPanel_Main.Controls)
			{
				if (c.Tag as string == "advanced")
				{
					c.Visible = advanced;
				}
			}

			// In advanced mode the description row takes all remaining space; in default mode it
			// shrinks to its content. The advanced link is hidden on entering advanced mode, and
			// nothing here shows it again.
			var row = tableLayoutPanel_Main.GetRow(text_General_Description);
			tableLayoutPanel_Main.RowStyles[row] = advanced ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize);

			if (advanced)
			{
				linkLabel_AdvancedOptions.Visible = false;
			}

			tableLayoutPanel_Main.ResumeLayout();
		}

		private void text_General_BrowserCreated(object sender, System.EventArgs e)
		{
			if (shouldFocusWebBrowserWhenCreated)
			{
				// Focus is applied after the page finishes loading, and only if the description
				// control is still the active control by then.
				text_General_Description.WebBrowser.LoadEnd += (sender2, e2) =>
				{
					if (ActiveControl == text_General_Description)
					{
						text_General_Description.WebBrowser.Focus();
					}
				};
			}

			// A null description loads as an empty document, and emoticon replacement is scaled to
			// the form's DPI.
			if (descriptionToLoad is not null)
			{
				if (Program.Settings.ReplaceEmoticonsOnRead)
				{
					descriptionToLoad = Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(descriptionToLoad, this.GetScaleFactor());
				}
			}
			else
			{
				descriptionToLoad = string.Empty;
			}

			// HTML containing a "<style>" tag in any letter case gets dark-mode CSS as its head;
			// all other HTML gets the default style. Clearing descriptionToLoad afterwards stops a
			// later browser creation from loading the document again.
			text_General_Description.LoadDocument(descriptionToLoad, !descriptionToLoad.Contains("<style>", StringComparison.OrdinalIgnoreCase) ? controlMessageEditor.CssAppendType.DefaultStyle : controlMessageEditor.CssAppendType.DarkModeCssAsHead, true);
			descriptionToLoad = null;

			text_General_Description.WebBrowser.Modified += text_General_Description_Modified;
		}

		/// <summary>
		/// Needed for ESC closing event
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			KeyEventArgs keyEventArgs = new KeyEventArgs(keyData);

			// A plain key typed into an editable control returns false, so the control receives it
			// and no shortcut handling runs.
			if (keyData.IsPlain())
			{
				Control top = Control.FromChildHandle(msg.HWnd);
				//ignore typing when textbox has focus
				if (top?.IsEditableEx() == true)
				{
					return false;
				}
			}

			if (keyEventArgs.KeyData == Keys.Escape)
			{
				Close();
				return true;
			}

			// Opens a new task form in this form's folder or the default task folder. The key is
			// consumed even when neither folder exists.
			if (keyEventArgs.KeyCode == Keys.N && (keyData & Keys.Modifiers).IsDisjointModifier())
			{
				if ((folder ?? UIUtils.GetDefaultFolderTaskCreate()) is { } newFolder)
				{
					ShowTaskForm(newFolder);
				}
				return true;
			}

			// A category shortcut toggles the category only when that category applies to tasks.
			var category = Program.CategoryManager.GetCategory(keyEventArgs.KeyData);
			if (category is not null && category.ParentTypes.HasFlag(ItemType.Task))
			{
				combo_General_Category.ToggleCategory(category);
				return true;
			}

			UIUtils.HandleGlobalShortcuts(keyEventArgs);

			foreach (ToolStripMenuItem item in toolStripButton_Menu.DropDownItems)
			{
				if (ShortcutManager.FindAndClickOnMenuItemWithShortcut(item, keyData))
				{
					return true;
				}
			}

			// Only enabled editor toolbar buttons that have drop-down items are searched for the
			// shortcut.
			foreach (var stripButton in text_General_Description.Toolbar.Items.OfType<ControlToolStripButton>())
			{
				if (stripButton.HasDropDownItems && stripButton.Enabled && ShortcutManager.FindAndClickOnMenuItemWithShortcut(stripButton.DropDown, keyData))
				{
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void Text_General_Description_ToolBarEditContextMenuOpening(object sender, ControlHtmlEditor.ToolBarEditContextMenuOpeningEventArgs e)
		{
			// The remove button is disabled only for the attachment button.
			e.RemoveButtonEnabled = e.ToolStripItem != stripButton_Attachment;
		}

		private void Text_General_Description_PasteNeeded(object sender, HtmlEditorControl.PasteNeededEventArgs e)
		{
			try
			{
				// Clipboard data goes to the attachments control first, unless attachments are
				// unsupported. If that control takes the data, the editor's paste is blocked so
				// the content is not inserted a second time.
				var dataObject = BaseDataObject.GetClipboardDataObject();
				if (!UnsupportedFields.HasFlag(UnsupportedFields.Attachments) && this.controlAttachments.PasteFromDataObject(dataObject))
				{
					e.Mode = HtmlEditorControl.PasteMode.Block;
				}
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PasteOperationFailed, MailClient.Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void setFormSize()
		{
			// Sizes depend on laid-out control positions, so nothing happens before the handle
			// exists.
			if (!IsHandleCreated)
			{
				return;
			}

			if (formMode == FormMode.Default)
			{
				// The default height ends at the advanced-options link. For example, top 40,
				// vertical padding 20, link bottom 200 and margin 3 give 263. That value is both
				// the minimum height and, unless maximized, the actual height.
				int height = panel_Content.Top + panel_Content.Padding.Vertical + linkLabel_AdvancedOptions.Bottom + linkLabel_AdvancedOptions.Margin.Bottom;
				SetMinHeight(height);

				if (WindowState != FormWindowState.Maximized)
				{
					Height = height;
				}
			}
			else
			{
				// The advanced layout sets only a minimum height, made of the description's
				// minimum height plus the private checkbox, so the user can still resize the
				// window.
				int height = panel_Content.Top + panel_Content.Padding.Vertical + text_General_Description.Top + text_General_Description.Margin.Bottom + text_General_Description.MinimumSize.Height + check_Private.Height + check_Private.Margin.Vertical;
				SetMinHeight(height);
			}
		}

		private void SetMinHeight(int h)
		{
			// The base minimum width is captured once and reused, so repeated calls never compound
			// the macOS scaling.
			if (origMinWidth < 0)
			{
				origMinWidth = this.MinimumSize.Width;
			}

			// On macOS both sides are enlarged. For example, width 500 and height 263 become 650
			// by 302.
			this.MinimumSize = OperatingSystem.IsMacOS() ? new Size((int) (origMinWidth * 1.3), (int) (h * 1.15)) : new Size(origMinWidth, h);
		}

		private void AttachFolderCallbacks()
		{
			// Subscriptions are made only once and only for a task that is already stored, meaning
			// its Oid is nonzero.
			if (callbacksFolder is null && task is not null && task.DataObject is not null && task.DataObject.Oid != 0)
			{
				// The loop repeats if task.Folder no longer equals callbacksFolder after
				// subscribing, moving the subscriptions to the new folder.
				while (!task.Folder.Equals(callbacksFolder))
				{
					DetachFolderCallbacks();
					callbacksFolder = task.Folder;

					callbacksFolder.TaskItems.RemoveItems += Folder_RemoveItems;
					callbacksFolder.TaskItems.RefreshItems += Folder_RefreshItems;
					callbacksFolder.TaskItems.Activate(load: false);
				}

				if (task.IsGhost || (task.ParentItem is not null && task.ParentItem.IsGhost))
				{
					itemDeleted = true;
					// CheckItemValidity runs here only while the form is visible.
					if (Visible)
					{
						CheckItemValidity();
					}
				}
			}
		}

		private void DetachFolderCallbacks()
		{
			if (callbacksFolder is not null)
			{
				callbacksFolder.TaskItems.Deactivate();
				callbacksFolder.TaskItems.RemoveItems -= Folder_RemoveItems;
				callbacksFolder.TaskItems.RefreshItems -= Folder_RefreshItems;
				// Setting the field to null lets AttachFolderCallbacks subscribe again later.
				callbacksFolder = null;
			}
		}

		private void LoadDataFromTask(ITask task)
		{
			if (task is null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(task.Summary))
			{
				this.Text = task.Summary + " - " + defaultTitle;
			}

			//General
			text_General_Subject.Text = task.Summary;

			// Daily and weekly tasks with zero duration, like any task with zero recurrence
			// duration, get no due date (DateTime.MinValue). oldStart and oldEnd keep the loaded
			// values.
			if (task.Type != RecurringItemType.None)
			{
				oldStart = Start = task.StartLocal;
				if ((task.Type == RecurringItemType.Daily || task.Type == RecurringItemType.Weekly) && task.Duration.Ticks == 0)
				{
					oldEnd = Due = DateTime.MinValue;
				}
				else
				{
					oldEnd = Due = task.EndLocal;
				}
			}
			else
			{
				oldStart = Start = TimeZoneConvert.ConvertTimeToLocalTimeZone(task.StartTimeZone, task.Recurrence.RecurrenceStart);
				if (task.Recurrence.RecurrenceDuration.Ticks == 0)
				{
					oldEnd = Due = DateTime.MinValue;
				}
				else
				{
					oldEnd = Due = Start + task.Recurrence.RecurrenceDuration;
				}
			}

			StartTimezone = task.StartTimeZone;
			DueTimezone = task.EndTimeZone;

			numeric_General_Percent.Value = task.PercentComplete;
			// The form's own task takes precedence over the parameter for the status. For example,
			// Declined selects index 3 and any unlisted status selects 0.
			var status = this.task is not null ? this.task.UserStatus : task.GetUserStatus();
			combo_General_Status.SelectedIndex = status switch
			{
				ScheduleStatus.Completed => 4,
				ScheduleStatus.WaitingOnSomeoneElse => 1,
				ScheduleStatus.Accepted => 2,
				ScheduleStatus.Declined => 3,
				_ => 0,
			};

			var role = this.task?.GetScheduleUserRole(out _, out _) ?? task.GetScheduleUserRole(out _, out _);
			// For an attendee, the entry at index 4 (Completed in the mapping above) is removed
			// from the list.
			if (role == ScheduleUserRole.Attendee)
			{
				combo_General_Status.Items.RemoveAt(4);
			}

			if (task.HasReminder)
			{
				// Without a start date, or when the advance ticks equal -1, the next reminder time
				// is used. Otherwise the advance is subtracted from the start: a 10:00 start with
				// a 15-minute advance gives 9:45.
				var reminderTime = task.StartLocal == DateTime.MinValue || task.ReminderAdvance.Ticks == -1 ?
					task.NextReminderLocal : DateTimeUtils.DateTimeSafeSubtractTimeSpan(task.StartLocal, task.ReminderAdvance);
				safeSetDateTimePickerValue(date_General_ReminderDate, date_General_ReminderTime, reminderTime);
			}
			else
			{
				date_General_ReminderDate.NullableValue = date_General_ReminderTime.NullableValue = null;
			}

			//Details
			if (editRecurrence)
			{
				comboRecurrence.LoadData(task.Recurrence, task.StartTimeZone);
			}

			//Attendees
			if (task.OrganizerAddress != null && task.OrganizerAddress.OriginalString != "mailto:")
			{
				var localOrganizerParticipationStatus = task.Attendees.FirstOrDefault(a => a.AttendeeAddress.Equals(task.OrganizerAddress));

				organizer = new Attendee(task.OrganizerDisplayName ?? "", task.OrganizerAddress,
					localOrganizerParticipationStatus?.Type ?? new AttendeeType(StandardAttendeeType.Individual),
					localOrganizerParticipationStatus?.Role ?? new AttendeeRole(StandardAttendeeRole.Chair),
					localOrganizerParticipationStatus?.PartStatus ?? new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), false, new Uri[] { }, new Uri[] { }, task.OrganizerSentBy, 0, DateTime.MinValue);
			}
			else if (task.Attendees.Count > 0)
			{
				SetNewOrganizer();
			}

			text_General_Location.Text = task.Location;

			// The single private checkbox stands for both Private and Confidential.
			check_Private.Checked = task.Class.Class == StandardScheduleClass.Private || task.Class.Class == StandardScheduleClass.Confidential;
			combo_General_Category.SetItemAsSource(task, ItemType.Task);
			controlAttachments.LoadAttachments(task);

			// Copying into a new list keeps edits to the form's list out of task.Attendees.
			attendees = new List<Attendee>(task.Attendees);
			LoadAttendees();

			// do this as last thing to be sure everything is initialized already
			descriptionToLoad = BaseTextHelpers.DetectAndReplaceLinks(task.Description);

			// Any advanced field with content opens the advanced layout, so loaded data is never
			// hidden.
			if (task.Location.NotNullOrEmpty() ||	check_Private.Checked || combo_General_Category.SelectedItem is not null || controlAttachments.ItemsCount > 0 ||
				task.Attendees.Count > 0 || task.Description.NotNullOrEmpty() || combo_General_Category.AllSelectedItems.Count > 0)
			{
				setFormMode(FormMode.Advanced);
			}
		}

		private void SaveDataToTask(Action<TaskItem> onSuccess)
		{
			// An unchanged task in a physical folder skips saving and goes straight to onSuccess.
			if (Changed == false && task is not null && task.Folder is not null && task.Folder.IsPhysical)
			{
				Changed = false;
				onSuccess(task);
				return;
			}

			if (text_General_Description.Visible)
			{
				// The inner HTML and the style-cleaned document HTML are fetched one after the
				// other. Passing the task field by reference lets SaveDataToTaskWithDescription
				// replace the form's task.
				text_General_Description.WebBrowser.GetInnerHtml((string innerHtmlText) =>
				{
					text_General_Description.WebBrowser.GetCleanedDocumentHtml((innerDocumentHtml) => SaveDataToTaskWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, saveToFolder: true, ref task),
																				CefWebBrowserEx.HtmlCleanType.OnlyStyles);
				});
			}
			else
			{
				// A hidden description contributes empty HTML.
				SaveDataToTaskWithDescription(string.Empty, string.Empty, onSuccess, saveToFolder: true, ref task);
			}
		}

		private void SaveDataToTempTask(Action<TaskItem> onSuccess)
		{
			if (text_General_Description.Visible)
			{
				text_General_Description.WebBrowser.GetInnerHtml((string innerHtmlText) =>
				{
					text_General_Description.WebBrowser.GetCleanedDocumentHtml((innerDocumentHtml) =>
					{
						// A local null TaskItem receives the result, so the form's task field
						// stays untouched and nothing is saved to a folder.
						TaskItem tempTask = null;
						SaveDataToTaskWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, saveToFolder: false, ref tempTask);
					},
																				CefWebBrowserEx.HtmlCleanType.OnlyStyles);
				});
			}
			else
			{
				TaskItem tempTask = null;
				SaveDataToTaskWithDescription(string.Empty, string.Empty, onSuccess, saveToFolder: false, ref tempTask);
			}
		}
		#endregion
	}
}
