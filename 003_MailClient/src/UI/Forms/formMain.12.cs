/*
 * Handlers for the main window's File, New, Edit and Actions menus. Drop-down opening handlers set
 * each item's Enabled state from the active view control, the clipboard and the undo manager. The
 * matching closed handlers set those items back to enabled. Most command items just pass a
 * FormMainCommand to activeViewControl through PerformCommand; the null-conditional call means
 * nothing happens when no view is active. The quick move, copy, tag and action items open
 * formQuickSelect with a callback that filters candidates by the typed text and returns at most
 * 10. Shared state includes LastQuickMoveCopyFolder, the QuickMoveCopyReloaded set and the
 * closingFromFileExitMenu flag.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Action = System.Action;
using MailClient.Common.UI;
using MailClient.Protocols.Teams;
using MailClient.QuickActions;
using MailClient.Resources.UI;
using MailClient.Storage.Application;
using MailClient.UI.Categories;
using MailClient.Categories;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.UndoManager;
using Resources = MailClient.Resources.DataFile;
using Msg = MailClient.Resources.UI.Forms;
using MsMail = MailClient.Resources.UI.Mail;
using MsNote = MailClient.Resources.UI.Note;
using MsContact = MailClient.Resources.UI.Contact;
using MsSchedule = MailClient.Resources.UI.Schedule_base;
using MailClient.UI.DataObjects;
using MailClient.ErrorReporter;
using static MacBridge.NSNotification;
using MailClient.Accounts;
using MailClient.Protocols.CalDav;
using System.Runtime.InteropServices;

namespace MailClient.UI.Forms
{
  [AppContextForm]
  public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
  {
    /// <summary>
    /// Save As is enabled only when the active view is an IItemsViewControl with a selection. Save
    /// Attachments asks the view for its command state and is false when there is no view. Close
    /// follows the form's visibility.
    /// </summary>
    private void menuItem_File_DropDownOpening( object sender, EventArgs e ) {
      menuItem_File_SaveAs.Enabled = activeViewControl is IItemsViewControl iivc && iivc.IsAnyItemSelected();
      menuItem_File_SaveAttachments.Enabled = activeViewControl?.QueryCommandState( FormMainCommand.SaveAttachments ).Enabled ?? false;
      menuItem_File_Close.Enabled = Visible;
    }

    /// <summary>
    /// Only Save As is reset when the menu closes. Save Attachments and Close keep the state
    /// computed on opening until the next opening recomputes them.
    /// </summary>
    private void menuItem_File_DropDownClosed( object sender, EventArgs e ) {
      menuItem_File_SaveAs.Enabled = true;
    }

    private void menuItem_File_Open_Click( object sender, EventArgs e ) {
      try {
        using ( OpenFileDialog ofmh = new OpenFileDialog() ) {
          // Each filter entry is a label|pattern pair, so this string has ten entries: 1 eml, 2
          // msg, 3 emlt, 4 oft, 5 ics, 6 vcf, 7 htm/html, 8 note, 9 emdf, 10 pst. Entries 3 and 4
          // share the TemplateFile label.
          ofmh.Filter = string.Format( "{0} (*.eml)|*.eml|{1} (*.msg)|*.msg|{2} (*.emlt)|*.emlt|{3} (*.oft)|*.oft|{4} (*.ics)|*.ics|{5} (*.vcf)|*.vcf|{6} (*.htm, *.html)|*.htm;*.html|{7} (*.note)|*.note;|{8} (*.emdf)|*.emdf;|{9} (*.pst)|*.pst;",
                        MsMail.EMLFile, // {0}
                        Msg.OutlookMessage,    // {1}
                        MsMail.TemplateFile,   // {2}
                        MsMail.TemplateFile,  // {3}
                        MsSchedule.ICalendarFile, // {4}
                        MsContact.VCARDFile,   // {5}
                        Msg.HTMLFile,          // {6}
                        MsNote.NoteFile,       // {7}
                        string.Format( MailClient.Resources.DataFile.BrandDataFile, BrandingUtils.BrandName ),              // {8}
                        MailClient.Resources.DataFile.OutlookDataFile );  // {9}

          ofmh.CheckFileExists = true;
          // FilterIndex is 1-based. Event and Task views preselect entry 5 (ics), Contact selects
          // 6 (vcf), Note selects 8 (note), and every other view selects 1 (eml).
          ofmh.FilterIndex = activatedItemView switch {
            DisplayItemView.Event => 5,
            DisplayItemView.Task => 5,
            DisplayItemView.Contact => 6,
            DisplayItemView.Note => 8,
            _ => 1
          };

          // Without the DataAccounts feature, the filter is rebuilt with only the first eight
          // entries, dropping emdf and pst. The index chosen above stays valid, because every
          // mapped value is 8 or less.
          if ( !BrandingUtils.Features.HasFlag( ApplicationFeatures.DataAccounts ) ) {
            ofmh.Filter = string.Format( "{0} (*.eml)|*.eml|{1} (*.msg)|*.msg|{2} (*.emlt)|*.emlt|{3} (*.oft)|*.oft|{4} (*.ics)|*.ics|{5} (*.vcf)|*.vcf|{6} (*.htm, *.html)|*.htm;*.html|{7} (*.note)|*.note;",
                         MsMail.EMLFile,
                         Msg.OutlookMessage,
                         MsMail.TemplateFile,
                         MsMail.TemplateFile,
                         MsSchedule.ICalendarFile,
                         MsContact.VCARDFile,
                         Msg.HTMLFile,
                         MsNote.NoteFile
                       );
          }

          // OpenFileIfSupported runs only after the dialog returns OK. The HTML fallback runs only
          // when that call reports the file as unsupported. Any other unsupported extension ends
          // here with no message.
          if ( ofmh.ShowDialog( DialogOwner() ) == DialogResult.OK && !UIUtils.OpenFileIfSupported( this, ofmh.FileName ) ) {
            // The extension is lowercased so that ".HTML" or ".Htm" still opens a new mail
            // composed from the file.
            string ext = Path.GetExtension( ofmh.FileName ).ToLower();
            if ( ext == ".htm" || ext == ".html" ) {
              formSendMail.CreateNewFromFile( ofmh.FileName ).Show();
            }
          }
        }
      }
      catch ( Exception ex ) {
        // A failure in the dialog or while opening the file shows the localized prefix followed by
        // the exception's message.
        MailClient.Common.UI.MessageBox.Show( Msg.ErrorWhenOpeningFile + ex.Message, Msg.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }

    private void menuItem_File_WorkOffline_Click( object sender, EventArgs e ) {
      // A checked item means the user chose offline. When the system has no connectivity,
      // unchecking (going online) is refused with a message and the check state is left unchanged.
      if ( !Program.AccountManager.SystemOnline && ( ( ToolStripMenuItem )sender ).Checked ) {
        MailClient.Common.UI.MessageBox.Show( this, Msg.NotPossibleToGoOnline, Msg.GoingOnline, MessageBoxButtons.OK, MessageBoxIcon.Information );
        return;
      }

      ( ( ToolStripMenuItem )sender ).Checked = !( ( ToolStripMenuItem )sender ).Checked;

      // The check is flipped by hand first, so both the progress caption and the lambda read the
      // new state. For example, going from checked to unchecked shows GoingOnline and sets
      // Settings.Online and UserOnline to true.
      FormLongOperation.InitOperation( ( ( ToolStripMenuItem )sender ).Checked ? Msg.GoingOffline : Msg.GoingOnline, () => {
        Program.Settings.Online = !( ( ToolStripMenuItem )sender ).Checked;
        Program.AccountManager.UserOnline = !( ( ToolStripMenuItem )sender ).Checked;
      } );
    }

    private void menuItem_File_New_Mail_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewMessage( this );
    }

    private void menuItem_File_New_Contact_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewContact( this );
    }

    private void menuItem_File_New_DistributionList_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewDistributionList( this );
    }

    private void menuItem_New_Mail_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewMessage( this );
    }

    private void menuItem_New_Event_Click( object sender, EventArgs e ) {
      // When the calendar view is active, its NewEventDate seeds the new event. Any other view
      // falls back to the current time.
      DateTime DateOffset = activeViewControl is ControlMainViewEvent vce ? vce.NewEventDate : DateTime.Now;

      UIUtils.ShowNewEvent( false, DateOffset, this );
    }

    private void menuItem_New_Contact_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewContact( this );
    }

    private void menuItem_New_DistributionList_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewDistributionList( this );
    }

    private void menuItem_New_Note_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewNote( this );
    }

    private void menuItem_New_OnlineMeeting_Click( object sender, EventArgs e ) {
      // With no provider entries in the submenu, clicking the item opens the online-meeting
      // provider settings and discards the returned value. When entries exist, the click itself
      // does nothing here.
      if ( menuItem_New_OnlineMeeting.DropDownItems.Count == 0 ) {
        _ = UIUtils.OpenOnlineMeetingProvidersSettings( true );
      }
    }

    private void menuItem_New_ChatMessage_Click( object sender, EventArgs e ) {
      // The account is null unless the active view is the chat view, so ShowNewChatMessage
      // receives null from any other view.
      IIMAccount? account = ( activeViewControl as ControlMainViewChat )?.SelectedAccount;

      UIUtils.ShowNewChatMessage( this, account );
    }

    private void menuItem_New_ChatChannel_Click( object sender, EventArgs e ) {
      // As with chat messages, the account is null outside the chat view.
      IIMAccount? account = ( activeViewControl as ControlMainViewChat )?.SelectedAccount;

      UIUtils.ShowNewChannel( this, account );
    }

    private void menuItem_File_New_Task_Click( object sender, EventArgs e ) {
      UIUtils.ShowNewTask( this );
    }

    private void menuItem_File_Exit_Click( object sender, EventArgs e ) {
      // The flag is set before Close() so it is already true while the close sequence triggered by
      // that call runs.
      closingFromFileExitMenu = true;
      Close();
    }

    private void menuItem_File_Export_Click( object sender, EventArgs e ) {
      using wizardExport wizard = new wizardExport();
      // The wizard runs modally and is disposed by the using declaration when the method returns.
      wizard.ShowDialog( DialogOwner() );
    }

    private void menuItem_File_Import_Click( object sender, EventArgs e ) {
      using wizardImport wizard = new wizardImport();
      wizard.ShowDialog( DialogOwner() );
    }

    private void menuItem_File_Print_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Print, null );
    }

    private void menuItem_File_Backup_Click( object sender, EventArgs e ) {
      try {
        // Only one BackupTask may run at a time. A second request is rejected with an error before
        // any confirmation is shown.
        if ( Program.Scheduler.IsTaskTypeRunning<BackupTask>() ) {
          MailClient.Common.UI.MessageBox.Show( this, Msg.CannotStartNewBackupWhileRunning, MailClient.Resources.Scheduler_base.BackupTask, MessageBoxButtons.OK, MessageBoxIcon.Error );
          return;
        }

        if ( MailClient.Common.UI.MessageBox.Show( Msg.BackupConfirmation, Msg.BackupConfirmationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes ) {
          // The task is scheduled with DateTime.MinValue and the application's backup manager once
          // the user confirms.
          Program.Scheduler.ScheduleTask( new BackupTask( DateTime.MinValue, Program.BackupManager ) );
        }
      }
      catch ( Exception ex ) {
        // Exceptions from the scheduler checks or the dialogs are reported silently and are not
        // shown to the user.
        Program.ErrorReporterFactory.Create()
                                    .ReportException(
                                      ex,
                                      ReporterMode.Silent
                                    );
      }
    }

    private void menuItem_File_Restore_Click( object sender, EventArgs e ) {
      if ( MailClient.Common.UI.MessageBox.Show( Msg.RestoreConfirmation, Msg.RestoreConfirmationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes ) {
        // The restore is queued with BeginInvoke, so it starts after this click handler and the
        // confirmation box have returned to the message loop.
        BeginInvoke( new Action( () => TryRestore() ) );
      }
    }

    private void menuItem_File_Close_Click( object sender, EventArgs e ) {
      Close();
    }

    private void TryRestore() {
      try {
        // If ExecuteRestore throws, the catch reports silently and the application keeps running.
        // The exit below is reached only after a successful restore.
        Program.BackupManager.ExecuteRestore();

        // The exit is queued again rather than called inline. It sets the menu-exit flag first and
        // then forces the process to exit with code 1.
        BeginInvoke( new Action( () => {
          closingFromFileExitMenu = true;
          UIUtils.ForceExit( 1 );
        } ) );
      }
      catch ( Exception ex ) {
        Program.ErrorReporterFactory.Create().ReportException( ex, ReporterMode.Silent );
      }
    }

    private void menuItem_Edit_DropDownOpening( object sender, EventArgs e ) {
      // The selection is computed once and reused for Copy and for Copy To Folder in the Actions
      // menu.
      bool selectedItems = activeViewControl is IItemsViewControl iivc && iivc.IsAnyItemSelected();
      IDataObject? dataObject = null;
      bool isClipboardAssessible;
      // Reading the clipboard can throw ExternalException when it cannot be opened. In that case
      // Paste is disabled instead of letting the menu fail to open.
      try {
        dataObject = BaseDataObject.GetClipboardDataObject();
        isClipboardAssessible = true;
      }
      catch ( ExternalException ) {
        isClipboardAssessible = false;
      }

      // Paste requires a readable clipboard and an items view that accepts the clipboard's data
      // object. A null data object is passed through to CanPaste unchanged.
      menuItem_Edit_Paste.Enabled = isClipboardAssessible && activeViewControl is IItemsViewControl iivc2 && iivc2.CanPaste( dataObject );
      menuItem_Edit_Copy.Enabled = selectedItems;
      menuItem_Edit_Undo.Enabled = UndoManager.UndoManager.Instance.CanUndo;
      menuItem_Edit_Redo.Enabled = UndoManager.UndoManager.Instance.CanRedo;

      menuItem_Actions_CopyToFolder.Enabled = selectedItems;

      // On macOS, a focused edit control overrides the item-based rules with text rules. Cut and
      // Copy follow the selected text, Select All follows the document text, and Paste follows
      // whether the clipboard holds text. Without a focused edit control only Select All is forced
      // on. On other systems Cut and Select All are not touched here.
      if ( OperatingSystem.IsMacOS() ) {
        if ( CommonUIUtils.IsEditControlFocused( this, out Control? focusedControl, out string docText, out string selectedText ) ) {
          menuItem_Edit_Cut.Enabled = menuItem_Edit_Copy.Enabled = !string.IsNullOrEmpty( selectedText );
          menuItem_Edit_SelectAll.Enabled = !string.IsNullOrEmpty( docText );
          menuItem_Edit_Paste.Enabled = Clipboard.ContainsText();
        }
        else {
          menuItem_Edit_SelectAll.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Closing re-enables a wider set than opening sets, including Delete, Move To Folder and Find
    /// In Body.
    /// </summary>
    private void menuItem_Edit_DropDownClosed( object sender, EventArgs e ) {
      menuItem_Edit_Paste.Enabled = true;
      menuItem_Edit_Copy.Enabled = true;
      menuItem_Edit_Cut.Enabled = true;
      menuItem_Actions_Delete.Enabled = true;
      menuItem_Actions_MoveToFolder.Enabled = true;
      menuItem_Actions_CopyToFolder.Enabled = true;
      menuItem_Edit_Undo.Enabled = true;
      menuItem_Edit_Redo.Enabled = true;
      menuItem_Edit_FindInBody.Enabled = true;
    }

    private void menuItem_Edit_Cut_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Cut, null );
    }

    private void menuItem_Edit_Paste_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Paste, null );
    }

    private void menuItem_Edit_Undo_Click( object sender, EventArgs e ) {
      // The returned value is discarded. Errors are handled inside UndoWithUIExceptionHandling, so
      // nothing more is needed here.
      _ = UndoManager.UndoManager.Instance.UndoWithUIExceptionHandling();
    }

    private void menuItem_Edit_Redo_Click( object sender, EventArgs e ) {
      _ = UndoManager.UndoManager.Instance.RedoWithUIExceptionHandling();
    }

    private void menuItem_Edit_MoveToFolder_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.MoveToFolder, null );
    }

    private void menuItem_Edit_CopyToFolder_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.CopyToFolder, null );
    }

    private void menuItem_Actions_QuickMove_Click( object sender, EventArgs e ) {
      // The last folder used for the current item type is passed as the preselection. When none is
      // stored, TryGetValue leaves it null.
      _ = LastQuickMoveCopyFolder.TryGetValue( activatedItemType, out Folder? currentFolder );
      using formQuickSelect form = new formQuickSelect( QuickMoveCopySuggestion, menuItem_Actions_QuickMove.Text?.RemoveMnemonic() ?? "", MailClient.MultiResImageResources.Folder, currentFolder );
      if ( form.ShowDialog( this ) == DialogResult.OK ) {
        // Only a Folder result is remembered for this item type and used as the move target; any
        // other selected value is ignored.
        if ( form.SelectedValue is Folder folder ) {
          LastQuickMoveCopyFolder[activatedItemType] = folder;

          activeViewControl?.PerformCommand( FormMainCommand.MoveToFolder, folder );
        }
      }
    }

    private void menuItem_Actions_QuickCopy_Click( object sender, EventArgs e ) {
      // Copy shares LastQuickMoveCopyFolder with move, so the last target of either action becomes
      // the preselection for both.
      _ = LastQuickMoveCopyFolder.TryGetValue( activatedItemType, out Folder? currentFolder );
      using formQuickSelect form = new formQuickSelect( QuickMoveCopySuggestion, menuItem_Actions_QuickCopy.Text?.RemoveMnemonic() ?? "", MailClient.MultiResImageResources.Folder, currentFolder );
      if ( form.ShowDialog( this ) == DialogResult.OK ) {
        if ( form.SelectedValue is Folder folder ) {
          LastQuickMoveCopyFolder[activatedItemType] = folder;

          activeViewControl?.PerformCommand( FormMainCommand.CopyToFolder, folder );
        }
      }
    }

    private Suggestion[] QuickMoveCopySuggestion( string text ) {
      // The suggestion list is empty when no folder tree is active.
      if ( activeControlFolders == null ) {
        return [];
      }

      // Each folder control is force-loaded at most once, the first time any quick move, copy or
      // switch suggestion needs it. QuickMoveCopyReloaded records which controls have already been
      // loaded, so later keystrokes skip the reload.
      if ( !QuickMoveCopyReloaded.Contains( activeControlFolders ) ) {
        activeControlFolders.ForceLoadNodes( false );
        QuickMoveCopyReloaded.Add( activeControlFolders );
      }

      // Search folders are excluded and only physical or category folders are kept. Matching is a
      // case-insensitive substring test on the display path, and results are capped at the first
      // 10 in tree order. For example, "inb" matches a path ending in "Inbox".
      return activeControlFolders.Folders
                                  .Where( f => ( ( f.Type & FolderType.Search ) == 0 ) && f.IsPhysicalOrCategory && f.DisplayPath.Contains( text, StringComparison.CurrentCultureIgnoreCase ) )
                                  .Take( 10 )
                                  .Select( f => new Suggestion( f.DisplayPath, null, f ) )
                                  .ToArray();
    }

    private Suggestion[] QuickSwitchSuggestion( string text ) {
      if ( activeControlFolders == null ) {
        return [];
      }

      // This shares the same reload set as the move and copy suggestions, so a tree loaded by
      // either is not loaded again.
      if ( !QuickMoveCopyReloaded.Contains( activeControlFolders ) ) {
        activeControlFolders.ForceLoadNodes( false );
        QuickMoveCopyReloaded.Add( activeControlFolders );
      }

      // Unlike move and copy, search folders are allowed when they belong to the search-folder
      // account, and folders are not required to be physical or category.
      return activeControlFolders.Folders
                                 .Where( f => ( ( ( f.Type & FolderType.Search ) == 0 ) || f.Account == Program.AccountManager.SearchFolderAccount ) && f.DisplayPath.Contains( text, StringComparison.CurrentCultureIgnoreCase ) )
                                 .Take( 10 )
                                 .Select( f => new Suggestion( f.DisplayPath, null, f ) )
                                 .ToArray();
    }

    private void menuItem_Actions_QuickTag_Click( object sender, EventArgs e ) {
      // Tagging needs a view that supports group categorization; otherwise the command does
      // nothing.
      if ( activeViewControl is not ICategoryGroupEditable cgeVC ) {
        return;
      }

      using formQuickSelect form = new formQuickSelect( ( string t ) => {
        // Categories are recomputed on every keystroke for the item type mapped from the active
        // item view and the current selection. Entries with a null name are skipped, and at most
        // 10 are offered.
        return CommonOperations.GetUICategories( displayItemTypeToItemType[activatedItemType], cgeVC.SelectedCategoriesItems, Program.AccountManager.AllAccounts )
                               .Where( c => c.CategoryName != null && c.CategoryName.Contains( t, StringComparison.CurrentCultureIgnoreCase ) )
                               .Take( 10 )
                               .Select( c => new Suggestion( c.CategoryName, null, c.Category ) )
                               .ToArray();
      }, menuItem_Actions_QuickTag.Text?.RemoveMnemonic() ?? "", MailClient.MultiResImageResources.Tag );

      if ( form.ShowDialog( this ) == DialogResult.OK && form.SelectedValue is CategoryItem category ) {
        // The chosen category is applied to the whole current selection in one group call.
        cgeVC.GroupCategorize( cgeVC.SelectedCategoriesItems, category );
      }
    }

    private void menuItem_Actions_RemoveAllTags_Click( object sender, EventArgs e ) {
      if ( activeViewControl is not ICategoryGroupEditable cgeVC ) {
        return;
      }

      // Each selected item is uncategorized separately, wrapped in a one-item Bucket together with
      // that item's own current categories. This way items with different tags each lose exactly
      // the categories they hold.
      foreach ( ICategorizableItem item in cgeVC.SelectedCategoriesItems ) {
        cgeVC.GroupUncategorize( new Bucket<ICategorizableItem>( item ), CommonOperations.GetCategories( item, true ).ToArray() );
      }
    }

    private void menuItem_Actions_QuickAction_Click( object sender, EventArgs e ) {
      using formQuickSelect form = new formQuickSelect( ( string t ) => {
        // Quick actions are matched by name, case-insensitively, and capped at 10.
        return Program.QuickActionsManager.GetQuickActions()
                      .Where( ( IQuickAction qa ) => qa.Name.Contains( t, StringComparison.CurrentCultureIgnoreCase ) )
                      .Take( 10 )
                      .Select( ( IQuickAction qa ) => new Suggestion( qa.Name, null, qa ) )
                      .ToArray();
      }, menuItem_Actions_QuickAction.Text?.RemoveMnemonic() ?? "", MailClient.MultiResImageResources.QuickAction );

      // The action runs only when the selection is a QuickAction instance, and only if a view is
      // active.
      if ( form.ShowDialog( this ) == DialogResult.OK && form.SelectedValue is QuickAction action )
        activeViewControl?.PerformCommand( FormMainCommand.QuickAction, action );
    }

    private void menuItem_Edit_SelectAll_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.SelectAll, null );
    }

    private void menuItem_Edit_Find_Click( object sender, EventArgs e ) {
      ShowSearch();
    }

    private void menuItem_Edit_FindInBody_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.SearchDialog, null );
    }

    private void menuItem_Edit_Delete_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Delete, null );
    }

    private void menuItem_Actions_EditNote_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Edit, null );
    }

    private void menuItem_Edit_Copy_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Copy, null );
    }

    private void menuItem_Edit_EmptyAllTrash_Click( object sender, EventArgs e ) {
      // Empty All Trash always goes to the mail folder tree in the left spine, whichever view is
      // active.
      leftSpine1.ControlMailFolders.EmptyDeletedFolder();
    }

    private void menuItem_Actions_Reply_Click( object sender, EventArgs e ) {
      // Reply and the forward variants below are all handled by the active view; the menu passes
      // no argument.
      activeViewControl?.PerformCommand( FormMainCommand.Reply, null );
    }

    private void menuItem_Actions_Forward_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.Forward, null );
    }

    private void menuItem_Actions_ForwardAppended_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.ForwardAppended, null );
    }

    private void menuItem_Actions_ForwardAsAttachment_Click( object sender, EventArgs e ) {
      activeViewControl?.PerformCommand( FormMainCommand.ForwardAsAttachment, null );
    }
  }
}
