/*
 * Shows a list of XML validation errors in a grid, one row per error with an icon, line, column
 * and message. The constructor copies the errors into a list; on Load the columns are rebuilt, the
 * icon is set up and the list is bound as the data source. The icon is rebuilt whenever the DPI
 * changes. Ctrl+C copies the focused error, with its coordinates, to the clipboard.
 */
namespace MailClient.UI.Forms;

using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Forms;
using MailClient.Resources;
using MailClient.Settings;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UIResources = MailClient.Resources.UI.Forms;

public partial class FormXmlValidationErrors : BorderlessBaseForm
{
    private List<LocalizedXmlValidationError> Errors { get; set; }

    /// <summary>
    /// Opens the form with an empty error list, so the grid shows no rows.
    /// </summary>
    internal FormXmlValidationErrors()
        : this(Array.Empty<LocalizedXmlValidationError>())
    {
    }

    public FormXmlValidationErrors(LocalizedXmlValidationError[] errors)
    {
        InitializeComponent();
        // The grid binds to this list rather than to the caller's array; a null array throws here.
        Errors = new List<LocalizedXmlValidationError>(errors);

        if (!UIUtils.DesignMode)
        {
            this.Icon = BrandingUtils.ApplicationIcon;
            this.AllowIconInvert = false;
        }
    }

    private void FormXmlValidationErrors_Load(object sender, EventArgs e)
    {
        datagrid.BeginUpdate();

        datagrid.Columns.Clear();

        // The name "error" is how setDataGridImages finds this column again, so the two must stay
        // the same; the column is a fixed 25 wide, shows only an icon and cannot be edited.
        DataGridColumn col = new("error", string.Empty, 25)
        {
            DisplayMode = DataGridColumn.DisplayModeType.Icon,
            UseFixedWidth = true,
            ContentHorizontalAlign = HorizontalAlignment.Center,
            ContentVerticalAlign = VerticalAlignment.Center,
            EditMode = EditModeType.None
        };

        datagrid.Columns.Add(col);

        col = new(MailClient.Resources.ServerSettings.XmlValidationErrorLine, 50)
        {
            Binding = nameof(LocalizedXmlValidationError.Row),
            UseFixedWidth = true,
            ContentHorizontalAlign = HorizontalAlignment.Right
        };

        datagrid.Columns.Add(col);

        col = new(MailClient.Resources.ServerSettings.XmlValidationErrorColumn, 50)
        {
            Binding = nameof(LocalizedXmlValidationError.Col),
            UseFixedWidth = true,
            ContentHorizontalAlign = HorizontalAlignment.Right
        };

        datagrid.Columns.Add(col);

        col = new(UIResources.ErrorTitle, 30)
        {
            Binding = nameof(LocalizedXmlValidationError.TranslatedMessage)
        };

        datagrid.Columns.Add(col);

        datagrid.EndUpdate();

        // Must run after the columns are added, because it looks the icon column up by name.
        setDataGridImages();

        datagrid.SetDataSource<LocalizedXmlValidationError>(new BindableList<LocalizedXmlValidationError>(Errors));
    }

    protected override void OnDpiChanged(DpiChangedEventArgs e)
    {
        base.OnDpiChanged(e);

        setDataGridImages();
    }

    private void setDataGridImages()
    {   
        // Stops at the first column named "error"; if there is none, no image is set.
        foreach (DataGridColumn column in datagrid.Columns)
        {
            if (column.Name == "error")
            {
                int size = 16;
                // Starts from a 16x16 icon and scales it for this form, so it is rebuilt on every
                // DPI change.
                Size s = Common.UI.ScaleUtils.Scale(this, new Size(size, size));
                    
                // The dark-colour test on the grid background picks the icon variant that stands
                // out against that background.
                Image img = MultiResImageResources.ErrorOutline.GetSuitableImageForSize(s, datagrid.BackColor.IsDarkColor());

                column.Image = img;
                column.SetBindingImage("AlwaysTrue", img);
                break;
            }
        }
    }

    private void datagrid_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.C && datagrid.FocusedItem != null)
        {
            // Does nothing unless a row has focus; the text copied is MessageWithCoords, not the
            // translated message shown in the grid.
            Common.UI.CommonUIUtils.SetTextToClipboard(((XmlValidationError)(LocalizedXmlValidationError)datagrid.FocusedItem).MessageWithCoords);
        }
    }
}
