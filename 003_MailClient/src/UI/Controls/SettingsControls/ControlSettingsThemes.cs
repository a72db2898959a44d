/*
 * Shows a settings page that lists the built-in themes and the *.emtheme files in the themes
 * directory, grouped into built-in and custom sections. loadThemes builds the list on a
 * thread-pool worker under a lock. It makes grid changes through SafeInvoke, then focuses the row
 * that matches the stored ThemeStyle and ThemePath. Moving the focus sets themeChanged, except
 * while a reload restores the focus itself. SaveSettingsInternal writes the focused row's type and
 * file back to the settings, and calls InitTheme only when themeChanged is set. Import, save,
 * create-from-color, change-directory and delete actions each end by reloading the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Themes;
using MailClient.Properties;
using MailClient.Resources.UI;
using MailClient.UI.Forms;
using MailClient.UI.Themes;
using MailClient.Utils;
using Image = System.Drawing.Image;

namespace MailClient.UI.Controls.SettingsControls;

public class ControlSettingsThemes : ControlSettingsBase
{
    /// <summary>
    /// Each enumeration yields the lower-cased names of the built-in and file themes. Because
    /// GetKeywords is an iterator, the themes directory is read when enumeration starts, not when
    /// GetKeywords is called.
    /// </summary>
    public class SearchProvider : ISettingsControlSearchProvider
    {
        public IEnumerable<string> GetKeywords()
        {
            List<Themes.UITheme> themes = CreateThemesForSearch();

            foreach (Themes.UITheme theme in themes)
            {
                yield return theme.Name.ToLower();
            }
        }
    }

    /// <summary>
    /// Grid row model: the column bindings and the grid's GroupBinding read Author, Group, Filename
    /// and ScaledScreenshot from this class.
    /// </summary>
    private class UITheme : Themes.UITheme
    {
        private readonly string author;

        public UITheme(string name, string author, string type, string group, string filename, Image screenshot, Size defaultScreenshotSize) :
            base(name, type, screenshot)
        {
            this.author = author;
            Group = group;
            Filename = filename;

            // If ImageExtensions.CreateImage returns null, the unscaled screenshot is shown as is.
            ScaledScreenshot = ImageExtensions.CreateImage(size => CommonPaintUtils.ResizeImage(screenshot, size), defaultScreenshotSize) ?? screenshot;
        }

        /// <summary>
        /// Wraps a built-in theme and keeps its name, type and full screenshot; the
        /// scaledScreenshot argument is only the source image for the thumbnail.
        /// </summary>
        public UITheme(Themes.UITheme uiTheme, string author, string group, string filename, Image scaledScreenshot, Size defaultScreenshotSize) :
            base(uiTheme.Name, uiTheme.Type, uiTheme.Screenshot)
        {
            this.author = author;
            Group = group;
            Filename = filename;

            ScaledScreenshot = ImageExtensions.CreateImage(size => CommonPaintUtils.ResizeImage(scaledScreenshot, size), 
                defaultScreenshotSize) ?? scaledScreenshot;
        }

        /// <summary>
        /// The stored author is put into a localized format on every read. For built-in themes it
        /// holds the assembly company. For file themes CreateThemes passes the e-mail read from the
        /// file, while the author name read from the file becomes Name.
        /// </summary>
        public string Author => string.Format(Resources.UI.Forms.ThemeBy0Author, author);

        /// <summary>
        /// Built-in rows get an empty string and file rows get a full path; loadThemes compares
        /// this value with Settings.ThemePath to find the row to focus.
        /// </summary>
        public string Filename { get; private set; }

        public string Group { get; private set; }

        /// <summary>
        /// Settable so ScaleControl can swap in a thumbnail for the new scale.
        /// </summary>
        public Image ScaledScreenshot { get; set; }
    }

    private Font fontThemeName;
    private Font fontThemeAuthor;

    /// <summary>
    /// Set when the user moves focus to another row or creates a theme; reset by LoadSettings; read
    /// by SaveSettingsInternal to decide whether the theme must be re-initialized.
    /// </summary>
    private bool themeChanged;

    /// <summary>
    /// True from the start of loadThemes until its restored selection is in place, so the
    /// programmatic focus change is not counted as a user choice.
    /// </summary>
    private bool suppressThemeFileChange;

    /// <summary>
    /// loadThemes replaces this field wholesale from a worker thread; ScaleControl enumerates it on
    /// the UI thread.
    /// </summary>
    private BindableList<UITheme> uiThemes = new BindableList<UITheme>();

    /// <summary>
    /// Stops overlapping loadThemes workers, such as a culture change during an import reload, from
    /// interleaving their clear and rebind steps.
    /// </summary>
    private readonly object themeLoadLock = new object();
    private IContainer components;

    private SeparatorBox group_Themes_Themes;
    private FlowLayoutPanelEx flowLayout_Themes_Advanced;
    private ControlButton button_Themes_Advanced;
    private ControlButton button_Themes_Import;
    private ControlWaiting controlWaiting_Themes;
    private ControlDataGrid dataGrid_Themes_List;
    private ContextMenuStripEx contextMenu_Themes_Advanced;
    private ToolStripMenuItem menu_Themes_SaveCurrentTheme;
    private ToolStripMenuItem menu_Themes_ChangeThemeDirectory;
    private ToolStripMenuItem menu_Themes_CreateThemeFromColor;
    private TableLayoutPanelEx tableLayoutPanel1;
    private Panel panel1;
    private ControlButton button_Themes_ThemeEditor;
    private LinkLabelEx linkLabel_GetMoreThemes;

    public ControlSettingsThemes()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Fallback that is passed to GetThemesDirectory when no custom directory is stored.
    /// </summary>
    public static string DefaultThemePath => Path.Combine(CommonSettings.DefaultDBLocation, "Themes");

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        setFonts();
        defineThemesDatagridColumns();

        // The culture subscription and the branding lookup are skipped in the designer.
        if (!UIUtils.DesignMode)
        {
            BorderlessForm.EqualizeButtonWidths(button_Themes_Advanced, button_Themes_ThemeEditor, button_Themes_Import);
            CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;

            // Without a themes URL the link is hidden and its column shrinks to 0 percent, so the
            // button row takes the full width.
            if (BrandingUtils.ThemesUrl == null)
            {
                linkLabel_GetMoreThemes.Visible = false;
                tableLayoutPanel1.ColumnStyles[1].SizeType = SizeType.Percent;
                tableLayoutPanel1.ColumnStyles[1].Width = 0;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        // Removed regardless of the disposing flag; this pairs with the subscription in OnLoad.
        CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;

        base.Dispose(disposing);
    }

    /// <summary>
    /// A reload rebuilds the group titles from localized resources in the new culture, because the
    /// worker sets its UI culture first.
    /// </summary>
    private void CultureChanger_CultureChanged(object sender, EventArgs e)
    {
        loadThemes();
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);

        // Both grid fonts derive from the control font, so they must be rebuilt whenever it
        // changes.
        setFonts();
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);

        // Centres the link vertically on the first button: top margin = panel top margin + button
        // top margin + half the height difference. For margins of 3 and 3, a 30 px button and a 16
        // px link, that gives 3 + 3 + 7 = 13.
        linkLabel_GetMoreThemes.Margin = new Padding(linkLabel_GetMoreThemes.Margin.Left, flowLayout_Themes_Advanced.Margin.Top + button_Themes_Advanced.Margin.Top + (button_Themes_Advanced.Height - linkLabel_GetMoreThemes.Height) / 2, linkLabel_GetMoreThemes.Margin.Left, linkLabel_GetMoreThemes.Margin.Bottom);
    }

    public override void LoadSettings()
    {
        // Cleared before reloading so a new session starts without a pending theme re-init.
        themeChanged = false;

        loadThemes();
    }

    public override void SaveSettingsInternal()
    {
        // With no focused row the stored settings are left untouched. The casts rely on the grid
        // being bound only to UITheme rows.
        if (dataGrid_Themes_List.FocusedItem != null)
        {
            Program.Settings.ThemeStyle = ((UITheme)dataGrid_Themes_List.FocusedItem).Type;
            Program.Settings.ThemePath = ((UITheme)dataGrid_Themes_List.FocusedItem).Filename;
        }
        
        // Re-initializes only after a real selection change or a theme creation, not on every
        // save.
        if (themeChanged)
        {
            ThemeManager.Instance.InitTheme();
        }
    }

    public override void Reload()
    {
        defineThemesDatagridColumns();
    }

    protected override Dictionary<string, Control[]> GetAllowedControls()
    {
        // Both setting names map to the same three controls, because a single row selection sets
        // both ThemePath and ThemeStyle.
        var result = new Dictionary<string, Control[]>
        {
            { "ThemePath", new Control[]{ dataGrid_Themes_List, button_Themes_Import, button_Themes_Advanced } },
            { "ThemeStyle", new Control[]{ dataGrid_Themes_List, button_Themes_Import, button_Themes_Advanced } }
        };

        return result;
    }

    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
        base.ScaleControl(factor, specified);

        // Thumbnails are rebuilt from the original Screenshot, not the current ScaledScreenshot,
        // so each rescale starts from the source image.
        int scaled80 = ScaleUtils.Scale(this, 80);
        Size size = new Size(scaled80, scaled80);

        foreach (UITheme theme in uiThemes)
        {
            theme.ScaledScreenshot = CommonPaintUtils.ResizeImage(theme.Screenshot, size);
        }
    }

    protected override void HandleSettingsChanged(Control.ControlCollection controls)
    {
        // Any selection change marks the page dirty; loadThemes clears IsDirty again after its own
        // programmatic selection.
        dataGrid_Themes_List.SelectedIndicesChanged += DataGrid_Themes_List_SelectedIndicesChanged;
    }

    protected override void ReleaseSettingsChanged(Control.ControlCollection controls)
    {
        dataGrid_Themes_List.SelectedIndicesChanged -= DataGrid_Themes_List_SelectedIndicesChanged;
    }

    private void DataGrid_Themes_List_SelectedIndicesChanged(object sender, EventArgs e)
    {
        IsDirty = true;
    }

    private void setFonts()
    {
        // The name is shown in 12 pt semibold and the author in 9 pt, both scaled for this
        // control; the grid picks them up through CellNeedFont.
        fontThemeName = ScaleUtils.ScaleFont(this, FontCache.TryCreateSemiboldFont(Font.Name, 12f));
        fontThemeAuthor = ScaleUtils.ScaleFont(this, FontCache.CreateFont(Font.Name, 9f));
    }

    private void defineThemesDatagridColumns()
    {
        dataGrid_Themes_List.BeginUpdate();
        // Columns are cleared first so that Reload, which calls this again, does not add
        // duplicates.
        dataGrid_Themes_List.Columns.Clear();

        DataGridColumn screenshotColumn = new DataGridColumn("screenshot", "Screenshot", 80);
        screenshotColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 0, 0, new Padding(12, 12, 3, 0), false, ForeColor, TextFormatFlags.Default);
        screenshotColumn.UseFixedWidth = true;
        screenshotColumn.Binding = "ScaledScreenshot";
        screenshotColumn.UseBindingImages = true;
        screenshotColumn.HorizontalAlign = HorizontalAlignment.Center;
        screenshotColumn.ContentVerticalAlign = VerticalAlignment.Top;
        dataGrid_Themes_List.Columns.Add(screenshotColumn);

        DataGridColumn nameColumn = new DataGridColumn("name", "Name", 100);
        nameColumn.Binding = "Name";
        // The left padding of 100 places the name text to the right of the 80-wide screenshot
        // column.
        nameColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 1, 0, new Padding(100, 10, 3, 0), false, ForeColor, TextFormatFlags.Default);
        dataGrid_Themes_List.Columns.Add(nameColumn);

        DataGridColumn authorColumn = new DataGridColumn("author", "Account type", 100);
        authorColumn.Binding = "Author";
        // A top padding of -16 draws the author line upward toward the name in the same row.
        authorColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 1, 0, new Padding(101, -16, 3, 0), false, ForeColor, TextFormatFlags.Default);
        dataGrid_Themes_List.Columns.Add(authorColumn);

        dataGrid_Themes_List.EndUpdate();
    }

    private void dataGrid_Themes_List_CellNeedFont(object sender, DataGridCellNeedFontEventArgs e)
    {
        // Fonts are chosen by column name; the screenshot column keeps the grid default.
        if (e.Column.Name == "name")
        {
            e.Font = fontThemeName;
            return;
        }

        if (e.Column.Name == "author")
        {
            e.Font = fontThemeAuthor;
        }
    }

    private void dataGrid_Themes_List_FocusedIndexChanged(object sender, DataGridFocusedIndexChangedEventArgs e)
    {
        if (suppressThemeFileChange)
        {
            return;
        }
        themeChanged = true;
    }

    private void loadThemes()
    {
        // The waiting indicator replaces the grid until the second SafeInvoke shows the grid
        // again.
        controlWaiting_Themes.Visible = true;
        dataGrid_Themes_List.Visible = false;
        suppressThemeFileChange = true;

        ThreadPool.QueueUserWorkItem(a =>
        {
            lock (themeLoadLock)
            {
                // Thread-pool threads do not take on the UI culture, so it is set here for the
                // localized group names read in CreateThemes.
                Thread.CurrentThread.CurrentUICulture = CultureChanger.Instance.CurrentCulture;

                // The 80 px base is scaled inside the first SafeInvoke together with the grid
                // work, and the result is passed to CreateThemes.
                int scaled80 = 80;

                this.SafeInvoke(() =>
                {
                    scaled80 = ScaleUtils.Scale(this, scaled80);
                    // BeginUpdate here pairs with EndUpdate in the second SafeInvoke; the grid
                    // stays unbound while the new list is built.
                    dataGrid_Themes_List.BeginUpdate();
                    dataGrid_Themes_List.SetDataSource<UITheme>(null);
                    uiThemes.Clear();
                });

                // File reading and image resizing run on the worker thread, not the UI thread.
                uiThemes = CreateThemes(scaled80);

                this.SafeInvoke(() =>
                {
                    dataGrid_Themes_List.SetDataSource(uiThemes);
                    dataGrid_Themes_List.EndUpdate();

                    string themeType = Program.Settings.ThemeStyle;
                    string themePath = Program.Settings.ThemePath;

                    foreach (UITheme uiTheme in uiThemes)
                    {
                        // A row matches when its type equals the stored style, or when it is
                        // "classic" and the stored style is "system". Its Filename must also equal
                        // the stored path, so built-in rows with an empty Filename match only an
                        // equal stored path. Example: style "system" with a path equal to the
                        // built-in rows' empty Filename focuses the classic row.
                        if ((uiTheme.Type != themeType) && !((uiTheme.Type == "classic") && (themeType == "system")))
                        {
                            continue;
                        }

                        if (uiTheme.Filename != themePath)
                        {
                            continue;
                        }

                        dataGrid_Themes_List.FocusedItem = uiTheme;
                        // Only the first match is selected. If none matches, nothing is focused
                        // and saving leaves the settings unchanged until the user picks a row.
                        dataGrid_Themes_List.SelectedRows.Add(dataGrid_Themes_List.FocusedRow);
                        dataGrid_Themes_List.EnsureVisible();
                        break;
                    }

                    // Tracking is switched back on and the dirty flag cleared only after the
                    // restored selection is in place.
                    suppressThemeFileChange = false;

                    IsDirty = false;
                    dataGrid_Themes_List.Visible = true;
                    controlWaiting_Themes.Visible = false;
                });
            }
        });
    }

    private static string getAssemblyCompany()
    {
        // Returns the empty string when there is no entry assembly or no company attribute.
        object[] customAttributes = Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

        if ((customAttributes == null) || (customAttributes.Length == 0))
        {
            return string.Empty;
        }

        var attribute = (AssemblyCompanyAttribute)customAttributes[0];
        return attribute.Company;
    }

    /// <summary>
    /// Built-in themes come first, in the built-in group with an empty filename, followed by one
    /// custom-group row for each *.emtheme file in the themes directory.
    /// </summary>
    private static BindableList<UITheme> CreateThemes(int thumbSize)
    {
        var themes = new BindableList<UITheme>();
        var size = new Size(thumbSize, thumbSize);
        string company = getAssemblyCompany();

        List<UITheme> categorizedThemes = Themes.ThemeUtils.GetBuiltInThemes().Select(t =>
            new UITheme(t, company, Resources.UI.Forms.BuiltInThemes, string.Empty, t.Screenshot, size)).ToList();

        themes.AddRange(categorizedThemes);

        var themeDirectory = Program.Settings.GetThemesDirectory(DefaultThemePath);

        // A null or missing directory leaves only the built-in themes.
        if (themeDirectory != null && Directory.Exists(themeDirectory))
        {
            var dir = new DirectoryInfo(themeDirectory);

            foreach (var fileInfo in dir.GetFiles("*.emtheme"))
            {
                string authorName;
                string authorEmail;
                Image image;
                // A missing name falls back to the file name without extension, and a missing
                // image to the screen_custom resource. For example, Ocean.emtheme with no stored
                // name is listed as "Ocean".
                Common.UI.Themes.ThemeUtils.ReadAuthorNameAndImage(fileInfo.FullName, out authorName, out authorEmail, out image);

                themes.Add(new UITheme(
                    string.IsNullOrEmpty(authorName) ? Path.GetFileNameWithoutExtension(fileInfo.FullName) : authorName,
                    string.IsNullOrEmpty(authorEmail) ? "" : authorEmail, ThemeSettingsLoader.FileThemeType, Resources.UI.Forms.CustomThemes, fileInfo.FullName,
                    image ?? Properties.Resources.screen_custom, size));
            }
        }
        
        return themes;
    }

    /// <summary>
    /// Same list as CreateThemes but without reading screenshots, because GetKeywords uses only the
    /// names; every file theme gets the placeholder image.
    /// </summary>
    private static List<Themes.UITheme> CreateThemesForSearch()
    {
        var themes = new List<Themes.UITheme>();

        IList<Themes.UITheme> builtInThemes = Themes.ThemeUtils.GetBuiltInThemes();
        themes.AddRange(builtInThemes);

        var themeDirectory = Program.Settings.GetThemesDirectory(DefaultThemePath);

        if (themeDirectory != null && Directory.Exists(themeDirectory))
        {
            var dir = new DirectoryInfo(themeDirectory);

            foreach (var fileInfo in dir.GetFiles("*.emtheme"))
            {
                string authorName, authorEmail;
                Common.UI.Themes.ThemeUtils.ReadAuthorName(fileInfo.FullName, out authorName, out authorEmail);

                themes.Add(new Themes.UITheme(
                    string.IsNullOrEmpty(authorName) ? Path.GetFileNameWithoutExtension(fileInfo.FullName) : authorName,
                    string.IsNullOrEmpty(authorEmail) ? "" : authorEmail, Properties.Resources.screen_custom));
            }
        }

        return themes;
    }

    private void button_Themes_Advanced_Click(object sender, EventArgs e)
    {
        // Opens the menu directly below the button.
        contextMenu_Themes_Advanced.Show(button_Themes_Advanced, new Point(0, button_Themes_Advanced.Height));
    }

    private void button_Themes_Import_Click(object sender, EventArgs e)
    {
        using var dialog = new OpenFileDialog();
        dialog.Filter = string.Format("{0} {1}|*.emtheme", Application.ProductName, Resources.UI.Forms.Themes);
        dialog.Multiselect = true;

        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            try
            {
                var themeDirectory = Program.Settings.GetThemesDirectory(DefaultThemePath);

                if (!Directory.Exists(themeDirectory))
                {
                    Directory.CreateDirectory(themeDirectory);
                }

                foreach (string file in dialog.FileNames)
                {
                    // Copies go to a path built by PathUtils.GenerateFilePath. The first failure
                    // leaves the loop, so any files after it are not copied before the error is
                    // shown.
                    File.Copy(file, PathUtils.GenerateFilePath(themeDirectory, Path.GetFileName(file), 4));
                }
            }
            catch (Exception ex)
            {
                MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenSavingTheme, ex.Message),
                    Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Reloads even when the dialog was cancelled or the copy failed.
        loadThemes();
    }

    private void button_Themes_ThemeEditor_Click(object sender, EventArgs e)
    {
        if (dataGrid_Themes_List.FocusedItem is UITheme theme)
        {
            UIUtils.StartThemeEditor(this, theme.Type == Themes.ThemeSettingsLoader.FileThemeType ? "file://" + Uri.EscapeDataString(theme.Filename) : theme.Type);
        }
        else
        {
            // With no theme focused the editor starts without one.
            UIUtils.StartThemeEditor(this);
        }
    }

    private void menu_Themes_SaveCurrentTheme_Click(object sender, EventArgs e)
    {
        using var dialog = new SaveFileDialog();
        dialog.Filter = string.Format("{0} {1}|*.emtheme", Application.ProductName, Resources.UI.Forms.Themes);
        dialog.FileName = Resources.UI.Forms.Theme + ".emtheme";
        dialog.DefaultExt = ".emtheme";

        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        try
        {
            IColorTheme colorTheme = ThemeManager.Instance.GetActiveTheme(this);
            // The active theme is saved as is when it is already serializable, and wrapped
            // otherwise.
            SerializableColorTheme theme = colorTheme as SerializableColorTheme ?? new SerializableColorTheme(colorTheme);
            theme.SaveToFile(dialog.FileName);

            // The reload shows the saved file if it was written into the themes directory.
            loadThemes();
        }
        catch (SystemException ex)
        {
            MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenSavingTheme, ex.Message),
                Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void menu_Themes_ChangeThemeDirectory_Click(object sender, EventArgs e)
    {
        using var dialog = new FileFolderBrowserDialogEx.FolderBrowserDialogEx();
        var themeDirectory = Program.Settings.GetThemesDirectory(DefaultThemePath);
        dialog.SelectedPath = themeDirectory;

        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            Program.Settings.SetThemesDirectory(dialog.SelectedPath);

            loadThemes();
        }
    }
    
    private void menu_Themes_CreateThemeFromColor_Click(object sender, EventArgs e)
    {
        using (var dialog = new FormCreateThemeFromColor())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    var theme = (SerializableColorTheme)(new CustomColorTheme(dialog.ThemeColor));
                    theme.Name = dialog.ThemeName;
                    // The author is the default local account's display name, or empty when there
                    // is no such account.
                    theme.Author = Program.AccountManager.DefaultLocalAccount != null
                        ? Program.AccountManager.DefaultLocalAccount.UserDisplayName
                        : string.Empty;

                    var themeDirectory = Program.Settings.GetThemesDirectory(DefaultThemePath);

                    if (!Directory.Exists(themeDirectory))
                    {
                        Directory.CreateDirectory(themeDirectory);
                    }

                    // An empty theme name falls back to the localized word for theme before it is
                    // made into a valid file name.
                    string themeName = string.IsNullOrEmpty(dialog.ThemeName)
                        ? Resources.UI.Forms.Theme
                        : dialog.ThemeName;
                    var path = PathUtils.GenerateFilePath(themeDirectory,
                        PathUtils.CreateValidFilename(themeName + ".emtheme"), 4);
                    theme.SaveToFile(path);

                    // The new file becomes the stored theme right away, so the reload below
                    // focuses its row.
                    Program.Settings.ThemeStyle = ThemeSettingsLoader.FileThemeType;
                    Program.Settings.ThemePath = path;
                }
                catch (SystemException ex)
                {
                    MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenSavingTheme, ex.Message),
                        Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Both lines run whether or not the dialog was accepted. themeChanged is set directly
            // because loadThemes suppresses the focus handler while it restores the selection.
            loadThemes();
            themeChanged = true;
        }
    }

    private void dataGrid_Themes_List_KeyDown(object sender, KeyEventArgs e)
    {
        // Acts only on the Delete key with exactly one row selected.
        if (e.KeyCode != Keys.Delete || dataGrid_Themes_List.SelectedItemsCount != 1)
        {
            return;
        }

        UITheme selected = null;
        foreach (object o in dataGrid_Themes_List.SelectedItems)
        {
            selected = (UITheme)o;
            break;
        }

        if (selected == null)
        {
            return;
        }

        // Only file-based themes can be deleted; built-in rows are ignored.
        if (selected.Type != Themes.ThemeSettingsLoader.FileThemeType)
        {
            return;
        }

        if (MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.DoYouWantToDeleteTheme, Resources.UI.Forms.DeleteTheme,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
        {
            return;
        }

        try
        {
            // A file that is already gone is skipped, and the list is still reloaded.
            if (System.IO.File.Exists(selected.Filename))
            {
                System.IO.File.Delete(selected.Filename);
            }

            loadThemes();
        }
        catch (Exception ex)
        {
            MailClient.Common.UI.MessageBox.Show((IWin32Window)null,
                string.Format("{0} \r\n {1}", Resources.UI.Forms.AnErrorOccurred, ex.Message), MessageBoxIcon.Error);
        }
    }

    private void dataGrid_Themes_List_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
    {
        if (e.Column.Name == "name")
        {
            // The name and author lines take the first-line and second-line colors of the active
            // theme.
            e.Color = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineFirstLineColor;
            return;
        }

        if (e.Column.Name == "author")
        {
            e.Color = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineSecondLineColor;

        }
    }

    private void linkLabel_GetMoreThemes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The URL is checked again because the handler stays attached even when the link is
        // hidden.
        if (BrandingUtils.ThemesUrl != null)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery(BrandingUtils.ThemesUrl));
        }
    }

    /// <summary>
    /// Lays out the page. A group box holds a table whose first row has a panel spanning both
    /// columns, with the waiting indicator over the grid. The second row holds the button flow
    /// panel and the link. The grid groups rows by Group, hides its header, uses 50 px lines and is
    /// wired to the focus, color, font and Delete handlers above.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsThemes));
        this.group_Themes_Themes = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.panel1 = new System.Windows.Forms.Panel();
        this.controlWaiting_Themes = new MailClient.Common.UI.Controls.ControlWaiting();
        this.dataGrid_Themes_List = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
        this.linkLabel_GetMoreThemes = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.flowLayout_Themes_Advanced = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.button_Themes_Advanced = new MailClient.Common.UI.Controls.ControlButton();
        this.button_Themes_ThemeEditor = new MailClient.Common.UI.Controls.ControlButton();
        this.button_Themes_Import = new MailClient.Common.UI.Controls.ControlButton();
        this.contextMenu_Themes_Advanced = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
        this.menu_Themes_SaveCurrentTheme = new System.Windows.Forms.ToolStripMenuItem();
        this.menu_Themes_ChangeThemeDirectory = new System.Windows.Forms.ToolStripMenuItem();
        this.menu_Themes_CreateThemeFromColor = new System.Windows.Forms.ToolStripMenuItem();
        this.group_Themes_Themes.SuspendLayout();
        this.tableLayoutPanel1.SuspendLayout();
        this.panel1.SuspendLayout();
        this.flowLayout_Themes_Advanced.SuspendLayout();
        this.contextMenu_Themes_Advanced.SuspendLayout();
        this.SuspendLayout();
        //
        // group_Themes_Themes
        //
        this.group_Themes_Themes.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Authentication;
        this.group_Themes_Themes.Controls.Add(this.tableLayoutPanel1);
        resources.ApplyResources(this.group_Themes_Themes, "group_Themes_Themes");
        this.group_Themes_Themes.Name = "group_Themes_Themes";
        //
        // tableLayoutPanel1
        //
        resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
        this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.linkLabel_GetMoreThemes, 1, 1);
        this.tableLayoutPanel1.Controls.Add(this.flowLayout_Themes_Advanced, 0, 1);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
        //
        // panel1
        //
        this.panel1.Controls.Add(this.controlWaiting_Themes);
        this.panel1.Controls.Add(this.dataGrid_Themes_List);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        //
        // controlWaiting_Themes
        //
        this.controlWaiting_Themes.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this.controlWaiting_Themes, "controlWaiting_Themes");
        this.controlWaiting_Themes.Name = "controlWaiting_Themes";
        this.controlWaiting_Themes.ShowInAutomationContentView = false;
        this.controlWaiting_Themes.TabStop = false;
        //
        // dataGrid_Themes_List
        //
        this.dataGrid_Themes_List.AllowGroupHeaderSelection = false;
        this.dataGrid_Themes_List.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.dataGrid_Themes_List, "dataGrid_Themes_List");
        this.dataGrid_Themes_List.GroupBinding = "Group";
        this.dataGrid_Themes_List.HandleGroupsAutomatically = true;
        this.dataGrid_Themes_List.MultiLine = true;
        this.dataGrid_Themes_List.MultilineLineHeight = 50;
        this.dataGrid_Themes_List.Name = "dataGrid_Themes_List";
        this.dataGrid_Themes_List.ShowColumnHeader = false;
        this.dataGrid_Themes_List.SortGroups = false;
        this.dataGrid_Themes_List.UseGroups = true;
        this.dataGrid_Themes_List.FocusedIndexChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridFocusedIndexChangedEventArgs>(this.dataGrid_Themes_List_FocusedIndexChanged);
        this.dataGrid_Themes_List.CellNeedForegroundColor += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedColorEventArgs>(this.dataGrid_Themes_List_CellNeedForegroundColor);
        this.dataGrid_Themes_List.CellNeedFont += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedFontEventArgs>(this.dataGrid_Themes_List_CellNeedFont);
        this.dataGrid_Themes_List.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrid_Themes_List_KeyDown);
        //
        // linkLabel_GetMoreThemes
        //
        resources.ApplyResources(this.linkLabel_GetMoreThemes, "linkLabel_GetMoreThemes");
        this.linkLabel_GetMoreThemes.Name = "linkLabel_GetMoreThemes";
        this.linkLabel_GetMoreThemes.TabStop = true;
        this.linkLabel_GetMoreThemes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_GetMoreThemes_LinkClicked);
        //
        // flowLayout_Themes_Advanced
        //
        resources.ApplyResources(this.flowLayout_Themes_Advanced, "flowLayout_Themes_Advanced");
        this.flowLayout_Themes_Advanced.Controls.Add(this.button_Themes_Advanced);
        this.flowLayout_Themes_Advanced.Controls.Add(this.button_Themes_ThemeEditor);
        this.flowLayout_Themes_Advanced.Controls.Add(this.button_Themes_Import);
        this.flowLayout_Themes_Advanced.Name = "flowLayout_Themes_Advanced";
        //
        // button_Themes_Advanced
        //
        resources.ApplyResources(this.button_Themes_Advanced, "button_Themes_Advanced");
        this.button_Themes_Advanced.Name = "button_Themes_Advanced";
        this.button_Themes_Advanced.Click += new System.EventHandler(this.button_Themes_Advanced_Click);
        //
        // button_Themes_ThemeEditor
        //
        resources.ApplyResources(this.button_Themes_ThemeEditor, "button_Themes_ThemeEditor");
        this.button_Themes_ThemeEditor.Name = "button_Themes_ThemeEditor";
        this.button_Themes_ThemeEditor.Click += new System.EventHandler(this.button_Themes_ThemeEditor_Click);
        //
        // button_Themes_Import
        //
        resources.ApplyResources(this.button_Themes_Import, "button_Themes_Import");
        this.button_Themes_Import.Name = "button_Themes_Import";
        this.button_Themes_Import.Click += new System.EventHandler(this.button_Themes_Import_Click);
        //
        // contextMenu_Themes_Advanced
        //
        this.contextMenu_Themes_Advanced.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_Themes_SaveCurrentTheme,
            this.menu_Themes_ChangeThemeDirectory,
            this.menu_Themes_CreateThemeFromColor});
        this.contextMenu_Themes_Advanced.Name = "contextMenu_Themes_Advanced";
        resources.ApplyResources(this.contextMenu_Themes_Advanced, "contextMenu_Themes_Advanced");
        //
        // menu_Themes_SaveCurrentTheme
        //
        this.menu_Themes_SaveCurrentTheme.Name = "menu_Themes_SaveCurrentTheme";
        resources.ApplyResources(this.menu_Themes_SaveCurrentTheme, "menu_Themes_SaveCurrentTheme");
        this.menu_Themes_SaveCurrentTheme.Click += new System.EventHandler(this.menu_Themes_SaveCurrentTheme_Click);
        //
        // menu_Themes_ChangeThemeDirectory
        //
        this.menu_Themes_ChangeThemeDirectory.Name = "menu_Themes_ChangeThemeDirectory";
        resources.ApplyResources(this.menu_Themes_ChangeThemeDirectory, "menu_Themes_ChangeThemeDirectory");
        this.menu_Themes_ChangeThemeDirectory.Click += new System.EventHandler(this.menu_Themes_ChangeThemeDirectory_Click);
        //
        // menu_Themes_CreateThemeFromColor
        //
        this.menu_Themes_CreateThemeFromColor.Name = "menu_Themes_CreateThemeFromColor";
        resources.ApplyResources(this.menu_Themes_CreateThemeFromColor, "menu_Themes_CreateThemeFromColor");
        this.menu_Themes_CreateThemeFromColor.Click += new System.EventHandler(this.menu_Themes_CreateThemeFromColor_Click);
        //
        // ControlSettingsThemes
        //
        this.Controls.Add(this.group_Themes_Themes);
        this.Name = "ControlSettingsThemes";
        resources.ApplyResources(this, "$this");
        this.group_Themes_Themes.ResumeLayout(false);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.panel1.ResumeLayout(false);
        this.flowLayout_Themes_Advanced.ResumeLayout(false);
        this.flowLayout_Themes_Advanced.PerformLayout();
        this.contextMenu_Themes_Advanced.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
