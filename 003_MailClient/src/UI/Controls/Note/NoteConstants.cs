/*
 * Holds string keys for note-view settings, such as splitter position, compact layout, auto-save,
 * the deletion prompt, tag bar and date display, plus a configuration name and two privacy class
 * values.
 */
namespace MailClient.UI.Controls.Note;

public static class NoteConstants
{
    public static string SettingNoteSplitterPosition = "NoteSplitterPosition";
    public static string SettingUseCompactLayoutInNoteViewForSmallWidth = "UseCompactLayoutInNoteViewForSmallWidth";
    public static string SettingNoteViewCompactLayoutWidth = "NoteViewCompactLayoutWidth";
    public static string SettingAlwaysUseCompactLayoutInNoteView = "AlwaysUseCompactLayoutInNoteView";
    public static string SettingAutoSave = "NoteAutoSave";
    /// <summary>
    /// The auto-save interval key goes with the NoteAutoSave flag key above it.
    /// </summary>
    public static string SettingAutoSaveInternval = "NoteAutoSaveInterval";
    public static string SettingAskBeforeDeletingNote = "AskBeforeDeletingNote";
    public static string SettingShowTagBar = "ShowNoteTagBar";
    public static string SettingShowCompleteDate = "ShowCompleteDateInNotes";
    public static string UseGroupsInNotesView = "UseGroupsInNotesView";
    public static string LastSelectedNoteFolder = "LastSelectedNoteFolder";
    public static string NoteConfiguration = "note";
    /// <summary>
    /// The privacy class values are uppercase strings, separate from the setting keys above.
    /// </summary>
    public static string PrivacyClassPublic = "PUBLIC";
    public static string PrivacyClassPrivate = "PRIVATE";
}
