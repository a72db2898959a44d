/*
 * Wraps an HTML editing browser in a WinForms user control that carries several toolbar strips, a
 * large context menu and a document spell checker, and exposes settings for the host form. Most
 * properties either forward to the browser or the spell checker, which then hold the state, or
 * keep a private flag and push it into the matching toolbar button or menu item when assigned.
 * RoundedCornerRadius and BorderStyle instead store their value and recompute padding through
 * setPadding. The SpellCheckerHandler property moves event subscriptions from an old handler to a
 * new one. The setters dereference the designer fields directly, so those fields must be assigned
 * before any setter runs, or a NullReferenceException follows.
 */
#nullable enable
using HtmlEditorControl;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Dictionaries;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// HTML Editor.
    /// </summary>
    public partial class ControlHtmlEditor : UserControl, IRoundedCornersControl, IInputControl
    {
        #region events 

        /// <summary>
        /// Occurs when emoticon is about to be inserted.
        /// </summary>
        public event EventHandler<EmoticonInsertEventArgs>? EmoticonInsert;

        /// <summary>
        /// Occurs when file is needed to be inserted.
        /// </summary>
        public event EventHandler? InsertFileNeeded;

        /// <summary>
        /// Occurs when needed to add the word under cursor or selected word to the dictionary.
        /// </summary>
        public event EventHandler<HtmlControlAddToDictionaryEventArgs>? AddCurrentWordToDictionary;

        /// <summary>
        /// Occurs when needed to remove the word under cursor or selected word from the dictionary.
        /// </summary>
        public event EventHandler<HtmlControlAddToDictionaryEventArgs>? RemoveCurrentWordFromDictionary;

        /// <summary>
        /// Occurs when suggestions for the selected misspelled word are needed.
        /// </summary>
        public event EventHandler<HtmlControlSuggestionsCheckEventArgs>?  SuggestionsNeeded;

        /// <summary>
        /// Occurs when suggestion was selected in the context menu.
        /// </summary>
        public event EventHandler? SuggestionChosen;

        #endregion

        #region properties

        /// <summary>
        /// Determines whether to show items related to copy, paste , undo in the context menu.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowEditItemsInContextMenu
        {
            // The getter and setter only read and write the flag; no menu item is shown or hidden
            // here, so assigning it changes nothing on screen by itself.
            get => showEditItemsInContextMenu;
            set => showEditItemsInContextMenu = value;
        }

        /// <summary>
        /// Determines whether it is allowed to insert image into the editor.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowImageInsertion
        {
            // Returns the stored flag, not the current visibility of the button or menu item, so
            // the two can differ if other code changes those items directly.
            get => allowImageInsertion;
            set
            {
                allowImageInsertion = value;
                // The toolbar button uses the ControlToolStrip visibility enum while the context
                // menu item uses the plain WinForms Visible bool, so one flag drives both through
                // different APIs; for example false gives Hidden on stripButton_InsertImage and
                // Visible = false on menuItem_Context_Insert_Image.
                ToolStripItemVisibility visibility = value ? ToolStripItemVisibility.Visible : ToolStripItemVisibility.Hidden;
                this.stripButton_InsertImage.Visibility = visibility;
                this.menuItem_Context_Insert_Image.Visible = value;
            }
        }

        /// <summary>
        /// Determines whether drag-n-dropping files is allowed.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowFileDrop
        {
            // Plain auto-property with no logic attached; nothing here reacts when it changes, and
            // its initial value is the C# default false, which matches the DefaultValue attribute.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the appearence of the border around the control.
        /// </summary>
        [DefaultValue(BorderStyle.Fixed3D)]
        public BorderStyle BorderStyle
        {
            // Returns the value kept in this class's own borderStyle field.
            get => borderStyle;
            set
            {
                borderStyle = value;
                // setPadding runs on every assignment, even when the new style equals the old one,
                // and only after the field is written, so the new value is already stored when
                // padding is recalculated.
                setPadding();
            }
        }

        /// <summary>
        /// Determines whether to show the option to insert a variable.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowInsertVariable
        {
            // Returns the stored flag rather than asking the toolbar button for its state.
            get => showInsertVariable;
            set
            {
                showInsertVariable = value;
                // Only stripButton_InsertVariable follows this flag here; true maps to
                // ToolStripItemVisibility.Visible and false to Hidden, and no context menu item is
                // changed by this setter.
                var visibility = value ? ToolStripItemVisibility.Visible : ToolStripItemVisibility.Hidden;
                this.stripButton_InsertVariable.Visibility = visibility;
            }
        }

        /// <summary>
        /// Determines whether to show the option to insert a placeholder.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowInsertPlaceholder
        {
            // Returns the stored flag rather than asking the toolbar button for its state.
            get => showInsertPlaceholder;
            set
            {
                showInsertPlaceholder = value;
                // Same mapping as ShowInsertVariable, applied only to
                // stripButton_InsertPlaceholder: false gives ToolStripItemVisibility.Hidden.
                var visibility = value ? ToolStripItemVisibility.Visible : ToolStripItemVisibility.Hidden;
                this.stripButton_InsertPlaceholder.Visibility = visibility;
            }
        }

        /// <summary>
        /// Shows or hides the paste-as-quote entry of the context menu; true by default.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowPasteAsQuote
        {
            get => showPasteAsQuote;
            set
            {
                showPasteAsQuote = value;
                // Reads the value back through the property getter, which returns the field just
                // written, so this is the same as using value.
                this.menuItem_Context_PasteAsQuote.Visible = ShowPasteAsQuote;
            }
        }

        /// <summary>
        /// Designer default of zero; on assignment the radius is stored and padding is recomputed
        /// through setPadding, the same path BorderStyle uses, and this runs even when the radius
        /// does not change.
        /// </summary>
        [DefaultValue(0)]
        public int RoundedCornerRadius 
        { 
            get => roundedCornerRadius; 
            set
            {
                roundedCornerRadius = value;
                this.setPadding();
            } 
        }

        /// <summary>
        /// Overrides the Control default so a newly placed editor gets the shared margin constant
        /// instead of the framework's standard margin; the designer compares against this value
        /// when deciding whether to serialize Margin.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                return CommonUIConstants.DefaultControlMargin;
            }
        }

        /// <summary>
        /// Gets or sets the value determining the visibility of the toolbar.
        /// </summary>
        [DefaultValue(true)]
        public bool ToolbarVisible
        {
            get
            {
                // Only the top edit strip is read, although the setter writes two strips. Because
                // WinForms Control.Visible reports false while any parent is hidden, this can
                // return false right after assigning true if the editor is not yet on screen.
                return toolStrip_Edit.Visible;
            }
            set
            {
                // The bottom button strip and the top edit strip always receive the same value;
                // toolStrip_TableEdit is left untouched by this setter.
                toolStrip_buttons.Visible = value;
                toolStrip_Edit.Visible = value;
            }
        }

        /// <summary>
        /// Gets the control docked at the top of the html editor control.
        /// </summary>
        public ControlToolStrip Toolbar
        {
            // Hands out the live top strip, so callers can add, remove or rearrange items on it
            // directly.
            get => toolStrip_Edit;
        }

        /// <summary>
        /// Gets the control docked at the bottom of the html editor control.
        /// </summary>
        public ControlToolStrip ToolbarButtons
        {
            // Hands out the live bottom strip, the same instance the ToolbarVisible setter shows
            // and hides.
            get => toolStrip_buttons;
        }

        /// <summary>
        /// Gets the spell-checking handler used for spell-checking.
        /// </summary>
        [Browsable(false)]
        public MailClient.UI.SpellChecker.DocumentSpellChecker SpellChecker => this.documentSpellChecker;

        /// <summary>
        /// Gets the menu for inserting objects.
        /// </summary>
        [Browsable(false)]
        public ToolStripMenuItem InsertMenu => menuItem_Context_Insert;

        /// <summary>
        /// Gets the reference to the context menu of the html editor.
        /// </summary>
        [Browsable(false)]
        public ContextMenuStrip ContextMenu => contextMenuStrip;

        /// <summary>
        /// Gets the reference to the CEF web browser.
        /// </summary>
        public HtmlEditorControl.HtmlEditorBrowser WebBrowser
        {
            // The same browser instance backs Zoom, AtMentionsEnabled and ColonEmojisEnabled,
            // which keep no copy of their values in this control.
            get => htmlEditorBrowser;
        }

        /// <summary>
        /// Determines whether spell-checking is enabled.
        /// </summary>
        [DefaultValue(false)]
        public bool SpellCheckerActive
        {
            // There is no local flag; the spell checker object is the only place the active state
            // lives, so documentSpellChecker must be assigned before this property is read or
            // written.
            get => documentSpellChecker.Active;
            set => documentSpellChecker.Active = value;
        }

        /// <summary>
        /// Gets or sets spell checker handler used for spell-checking.
        /// </summary>
        [DefaultValue(null)]
        public SpellCheckerHandler? SpellCheckerHandler
        {
            get => spellCheckerHandler;
            set
            {
                // Reassigning the same handler, or null when the field is already null, does
                // nothing, so the same subscriptions are never added twice by repeated assignment.
                if (spellCheckerHandler != value)
                {
                    // Skipped on the first non-null assignment, because the field starts as null.
                    if (spellCheckerHandler != null)
                    {
                        // Unsubscribe events.
                        spellCheckerHandler.SpellCheckerChanged -= spellCheckerHandler_SpellCheckerChanged;
                    }
                    // The field is updated before setSpellCheck runs, so that call sees the new
                    // handler; with a null value the method ends after detaching the old handler.
                    spellCheckerHandler = value;
                    if (spellCheckerHandler != null)
                    {
                        // Subscribe events.
                        setSpellCheck();
                        spellCheckerHandler.SpellCheckerChanged += spellCheckerHandler_SpellCheckerChanged;
                        // This subscription is added for every new non-null handler, next to the
                        // SpellCheckerChanged one above.
                        spellCheckerHandler.SpellCheckerNeedsUpdate += spellCheckerHandler_SpellCheckerNeedsUpdate;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the zoom of the editor.
        /// </summary>
        [DefaultValue(100)]
        public int Zoom
        {
            // Zoom is read from and written to the browser, so DefaultValue(100) only tells the
            // designer which value to skip when serializing; the control itself keeps no zoom
            // state.
            get => this.WebBrowser.Zoom;
            set => this.WebBrowser.Zoom = value;
        }

        /// <summary>
        /// Gets or sets the visibility of the button to add quick mentions.
        /// </summary>
        [DefaultValue(false)]
        public bool AtMentionsEnabled
        {
            get => this.WebBrowser.AtMentionsEnabled;
            set
            {
                // The browser flag is set first, then the toolbar button is brought in line with
                // it, so the getter, which reads the browser, already reflects the new value.
                this.WebBrowser.AtMentionsEnabled = value;
                // The button gets its WinForms Visible flag plus the ControlToolStrip Visibility
                // and Position; enabling sets true, Visible and Repeatable, disabling sets false,
                // Hidden and None, so in this setter all three always change together.
                this.stripButton_AddMention.Visible = value;
                if (value)
                {
                    this.stripButton_AddMention.Visibility = ToolStripItemVisibility.Visible;
                    this.stripButton_AddMention.Position = ToolStripItemPosition.Repeatable;
                }
                else
                {
                    this.stripButton_AddMention.Visibility = ToolStripItemVisibility.Hidden;
                    this.stripButton_AddMention.Position = ToolStripItemPosition.None;
                }
            }
        }

        /// <summary>
        /// Determines whether emojis can be inserted by typing a colon.
        /// </summary>
        [DefaultValue(false)]
        public bool ColonEmojisEnabled
        {
            // Pure pass-through; the browser is the only holder of this setting.
            get => this.WebBrowser.ColonEmojisEnabled;
            set => this.WebBrowser.ColonEmojisEnabled = value;
        }
        #endregion

        #region  private fields

        private bool onlyCtrlPressed;

        private bool logEnabled;

        /// <summary>
        /// Starts at 0 to match DefaultValue(0), so a new control is not serialized with an
        /// explicit radius; the field initializer does not call setPadding.
        /// </summary>
        private int roundedCornerRadius = 0;

        /// <summary>
        /// Starting at null means the first non-null assignment to SpellCheckerHandler skips the
        /// unsubscribe branch and only subscribes.
        /// </summary>
        private SpellCheckerHandler? spellCheckerHandler = null;

        /// <summary>
        /// Nullable because no form exists until one is created; any code reading this field has to
        /// check for null first.
        /// </summary>
        private MailClient.UI.Forms.FormSpellCheck? spellCheckForm;

        /// <summary>
        /// Determines whether spell-checking form is closing.
        /// </summary>
        private bool spellCheckFormClosing = false;

        private bool updating;

        /// <summary>
        /// Starts true to match the DefaultValue; the initializer does not run the setter, so
        /// stripButton_InsertPlaceholder keeps its current Visibility until ShowInsertPlaceholder
        /// is assigned.
        /// </summary>
        private bool showInsertPlaceholder = true;

        /// <summary>
        /// Declared without initializers, so each of these four arrays is null until assigned, and
        /// code looping over them needs them set first.
        /// </summary>
        private System.Windows.Forms.ToolStripItem[] tableAlignItems;
        private System.Windows.Forms.ToolStripItem[] tableBorderItems;
        private System.Windows.Forms.ToolStripItem[] tableInsertItems;
        private System.Windows.Forms.ToolStripItem[] tableDeleteItems;

        private bool nativePaste;

        /// <summary>
        /// Designer-style container for components that are not child controls; it stays null
        /// unless created, so any disposal of it must allow for null.
        /// </summary>
        private System.ComponentModel.IContainer? components = null;
        /// <summary>
        /// Top edit strip, returned by Toolbar, read by the ToolbarVisible getter and written by
        /// its setter.
        /// </summary>
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip toolStrip_Edit;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Cut;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Copy;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Paste;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Bold;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Italic;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Underline;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Strikeout;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Undo;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Redo;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_FontIncrease;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_FontDecrease;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Outdent;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Indent;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_TextAlign;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_InsertLink;
        /// <summary>
        /// Its Visibility is set by the AllowImageInsertion setter.
        /// </summary>
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_InsertImage;
        /// <summary>
        /// The editing browser behind WebBrowser, Zoom, AtMentionsEnabled and ColonEmojisEnabled.
        /// </summary>
        private HtmlEditorControl.HtmlEditorBrowser htmlEditorBrowser;
        /// <summary>
        /// Returned as-is by the ContextMenu property, so the host works on this same instance.
        /// </summary>
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenuStrip;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_NoSuggestions;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_AddToDictionary;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_RemoveFromDictionary;
        private System.Windows.Forms.ToolStripSeparator menuMainSep4;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Table;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Table_Properties;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Cut;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Copy;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Paste;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_PasteAsText;
        /// <summary>
        /// Its Visible flag is set by the ShowPasteAsQuote setter.
        /// </summary>
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_PasteAsQuote;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_PasteAsImage;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator3;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_UndoTyping;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_RedoTyping;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator4;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_SelectAll;
        private System.Windows.Forms.ToolStripSeparator menuMainSep1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_FontDialog;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_FontColor;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Format_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Normal;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Bold;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Italic;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Underline;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Superscript;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Subscript;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_Strikeout;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Format_Separator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_FontIncrease;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_FontDecrease;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Format_SeparatorFontIndent;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_InsertIndent;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_RemoveIndent;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Format_Separator3;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_OrderedList;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Format_UnorderedList;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Justify;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Justify_Left;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Justify_Center;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Justify_Right;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Justify_BothSides;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator6;
        /// <summary>
        /// Exposed through InsertMenu, so the host can add its own entries to this submenu.
        /// </summary>
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_DateAndTime;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_File;
        /// <summary>
        /// Its Visible flag follows AllowImageInsertion, together with stripButton_InsertImage.
        /// </summary>
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Image;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_ImageAsLink;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Link;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Text;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Html;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Table;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Symbol;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Line;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Variable;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Insert_Placeholder;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator7;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Zoom;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ZoomIncrease;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ZoomDecrease;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ZoomOriginal;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_EditSource;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator8;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_SpellCheckLanguage;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_UseAutomaticSpellCheck;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_CheckSpelling;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_NextMisspelled;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MarkAllMisspelled;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_TextAlign_Left;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_TextAlign_Center;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_TextAlign_Right;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_TextAlign_Justify;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_UnorderedList;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_RemoveFormat;
        /// <summary>
        /// Declared public, unlike the other designer fields, so code outside the control can reach
        /// this button directly.
        /// </summary>
        public MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonEmoticons stripButton_Emoticons;
        private MailClient.Common.UI.Controls.ToolStripButtons.ControlToolStripButtonTableDesigner stripButton_InsertTable;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_InsertSymbol;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Spellcheck;
        private MailClient.Common.UI.Controls.ToolStripButtons.ControlToolStripButtonFontSelector stripButton_Font;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_OrderedList;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_PaintFormat;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_ToolStripCustomize;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_RemoveButton;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddButton;
        private System.Windows.Forms.ToolStripSeparator menuItem_Separator;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Customize;
        private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonPasteOptions buttonPaste;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton buttonImageOptions;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Small;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Medium;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Large;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Original;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Custom;
        private System.Windows.Forms.ToolStripSeparator menuItem_ImageOptions_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Rotate;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Rotate_Left;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Rotate_Right;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Flip;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Flip_Vertical;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_Flip_Horizontal;
        private System.Windows.Forms.ToolStripSeparator menuItem_ImageOptions_Separator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_SetDefault;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Image;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Numbering_Decimal;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Numbering_LowLatin;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Numbering_UpperLatin;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Numbering_LowRoman;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Numbering_UpperRoman;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Bullets_Disc;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Bullets_Circle;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Bullets_Square;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx discToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx circleToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx squareToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx decimalToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx lowerLatinToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx upperLatinToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx lowerGreekToolStripMenuItem;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx upperGreekToolStripMenuItem;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_LeftToRight;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_RightToLeft;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_ImageOptions_EditAltText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Backs both the SpellChecker property and SpellCheckerActive, which reads and writes its
        /// Active flag.
        /// </summary>
        private MailClient.UI.SpellChecker.DocumentSpellChecker documentSpellChecker;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_SeparatorLinks;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_EditLink;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_OpenLink;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_CopyLink;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_RemoveLink;
        private ControlToolStripButton stripButton_Customize;
        private ControlToolStripSeparator stripSeparator_Customize;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Translate;
        private System.Windows.Forms.ToolStripSeparator translateSeparator;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx1;
        /// <summary>
        /// Bottom strip, returned by ToolbarButtons; the ToolbarVisible setter shows and hides it,
        /// but its getter never reads it.
        /// </summary>
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip toolStrip_buttons;
        private MailClient.UI.Controls.ToolStripMenuItems.ToolStripFontColor menuItem_Table_Shading;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Align;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Border;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Insert;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Insert_ColumnLeft;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Delete;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Delete_Rows;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Delete_Columns;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Delete_Table;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Insert_ColumnRight;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Insert_RowAbove;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Table_Insert_RowBelow;
        private ToolStripSeparator separator_Table_1;
        private ToolStripMenuItemEx menuItem_Table_Split;
        private ToolStripMenuItemEx menuItem_Table_Split_Horizontally;
        private ToolStripMenuItemEx menuItem_Table_Split_Vertically;
        private ToolStripMenuItemEx menuItem_Table_Merge;
        private ToolStripSeparator separator_Table_2;
        private ToolStripMenuItemEx menuItem_Table_Align_TopLeft;
        private ToolStripMenuItemEx menuItem_Table_Align_TopCenter;
        private ToolStripMenuItemEx menuItem_Table_Align_TopRight;
        private ToolStripMenuItemEx menuItem_Table_Align_CenterLeft;
        private ToolStripMenuItemEx menuItem_Table_Align_Center;
        private ToolStripMenuItemEx menuItem_Table_Align_CenterRight;
        private ToolStripMenuItemEx menuItem_Table_Align_BottomLeft;
        private ToolStripMenuItemEx menuItem_Table_Align_BottomCenter;
        private ToolStripMenuItemEx menuItem_Table_Align_BottomRight;
        private ToolStripMenuItemEx menuItem_Table_Border_Bottom;
        private ToolStripMenuItemEx menuItem_Table_Border_Top;
        private ToolStripMenuItemEx menuItem_Table_Border_Left;
        private ToolStripMenuItemEx menuItem_Table_Border_Right;
        private ToolStripSeparator separator_Table_Border;
        private ToolStripMenuItemEx menuItem_Table_Border_NoBorders;
        private ToolStripMenuItemEx menuItem_Table_Border_All;
        private ToolStripMenuItemEx menuItem_Table_Border_Outside;
        private ToolStripMenuItemEx menuItem_Table_Border_Inside;
        /// <summary>
        /// Its Visible, Visibility and Position are all set by the AtMentionsEnabled setter.
        /// </summary>
        private ControlToolStripButton stripButton_AddMention;
        /// <summary>
        /// Its Visibility is set by the ShowInsertPlaceholder setter.
        /// </summary>
        private ControlToolStripButton stripButton_InsertPlaceholder;
        /// <summary>
        /// Its Visibility is set by the ShowInsertVariable setter.
        /// </summary>
        private ControlToolStripButton stripButton_InsertVariable;
        /// <summary>
        /// Not affected by ToolbarVisible, which touches only the edit strip and the button strip.
        /// </summary>
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip toolStrip_TableEdit;
        private ControlToolStripButton stripButton_Table_Border;
        private MailClient.Common.UI.Controls.ToolStripButtons.ControlToolStripButtonFontColorSelector stripButton_Table_Shading;
        private ControlToolStripButton stripButton_Table_Align;
        private ControlToolStripSeparator separator_Table_Popup;
        private ControlToolStripButton stripButton_Table_Insert;
        private ControlToolStripButton stripButton_Table_Delete;
        private ControlToolStripButton stripButton_Table_SplitMerge;
        private ControlToolStripButton stripButton_Table_Properties;
        private ToolStripMenuItemEx menuItem_TablePopup_SplitMerge_Horizontally;
        private ToolStripMenuItemEx menuItem_TablePopup_SplitMerge_Vertically;
        private ToolStripSeparator separator_TablePopup_Merge;
        private ToolStripSeparator separator_TablePopup_Merge2;
        private ToolStripMenuItemEx menuItem_TablePopup_SplitMerge_Merge;
        private ToolStripMenuItemEx menuItem_TablePopup_SplitMerge_SplitTable;
        private ToolStripMenuItemEx menuItem_Table_SplitTable;

        #endregion
    }
}
