using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// A column of a <see cref="ControlDataGrid"/>: what it shows (a property path of the row
/// objects, an image, a check box, or what the grid's events provide), how it is aligned, edited,
/// sorted and grouped. Widths are in unscaled pixels; int.MaxValue makes the column take the room
/// the other columns leave, 0 sizes it to its content.
/// </summary>
public class DataGridColumn
{
	public enum DisplayModeType
	{
		Text,
		Fixed,
		Image,
		Images,
		ImageOnly,
		OnlyImage,
		Icon,
		ImageAndText,
		ImageAndBindingValue,
		MasterDetail,
		DrawCell,
		UsingDrawingFunction,
	}

	private int width;
	private string? binding;
	private DisplayModeType displayMode;
	private DataGridMultiLineContentPosition? multiLineContentPosition;

	public DataGridColumn(string name, int width)
		: this(name, name, width)
	{
	}

	public DataGridColumn(string name, string caption, int width)
	{
		Name = name;
		Text = caption;
		this.width = width;
	}

	internal ControlDataGrid? Owner { get; set; }

	public string Name { get; }

	/// <summary>
	/// The place of the column in its grid's columns, or -1 when it belongs to no grid.
	/// </summary>
	public int Index => Owner?.Columns.IndexOf(this) ?? -1;

	/// <summary>
	/// The caption in the column header.
	/// </summary>
	public string Text { get; set; }

	public int Width
	{
		get => width;
		set
		{
			width = value;
			Owner?.RequestLayout();
		}
	}

	/// <summary>
	/// Property path of the value shown, read from the row object ("Name.DisplayName").
	/// </summary>
	public string? Binding
	{
		get => binding;
		set
		{
			binding = value;
			Owner?.OnColumnChanged(this);
		}
	}

	/// <summary>
	/// The text (or image) of the cells comes from the grid's CellNeedText and CellNeedImage events
	/// rather than from the binding.
	/// </summary>
	public bool UseCustomBinding { get; set; }

	/// <summary>
	/// The cells show images: the bound value when it is an image, the images set by
	/// <see cref="SetBindingImage(string, Image, Image)"/>, or what the CellNeedImage event gives.
	/// </summary>
	public bool UseBindingImages { get; set; }

	public DisplayModeType DisplayMode
	{
		get => displayMode;
		set
		{
			displayMode = value;
			Owner?.OnColumnChanged(this);
		}
	}

	/// <summary>
	/// The image in the column header, drawn in place of the caption.
	/// </summary>
	public Image? Image { get; set; }

	public HorizontalAlignment HorizontalAlign { get; set; } = HorizontalAlignment.Left;

	public HorizontalAlignment ContentHorizontalAlign { get; set; } = HorizontalAlignment.Left;

	public VerticalAlignment ContentVerticalAlign { get; set; } = VerticalAlignment.Middle;

	/// <summary>
	/// Space between the cell's edges and its content, unscaled.
	/// </summary>
	public Padding CellSpacing { get; set; } = new Padding(3, 1, 3, 1);

	/// <summary>
	/// The width is kept when the grid fits the columns to its width, and the user cannot change it.
	/// </summary>
	public bool UseFixedWidth { get; set; }

	/// <summary>
	/// A click on the column selects the row; false leaves the selection as it is (for image and
	/// check box columns whose click does something else).
	/// </summary>
	public bool AllowSelection { get; set; } = true;

	public EditModeType EditMode { get; set; } = EditModeType.Default;

	public EditStyleType EditStyle { get; set; } = EditStyleType.Inline;

	/// <summary>
	/// The editor of the cell is provided by the grid's owner (the grid raises its edit events and
	/// shows no editor of its own).
	/// </summary>
	public bool UseCustomEditControl { get; set; }

	/// <summary>
	/// Value ranges the rows are grouped by when the grid is grouped by this column. Without
	/// intervals the rows are grouped by equal values.
	/// </summary>
	public List<GroupInterval>? GroupIntervals { get; set; }

	/// <summary>
	/// Builds the intervals each time the grid groups (for intervals that depend on the date).
	/// </summary>
	public Func<List<GroupInterval>>? GroupIntervalsGenerator { get; set; }

	public DataGridGroupTextType GroupTextType { get; set; } = DataGridGroupTextType.Value;

	/// <summary>
	/// The grid may group by this column when it is the sort column.
	/// </summary>
	public bool UseGroups { get; set; } = true;

	/// <summary>
	/// Typed letters look for the next row whose text in this column starts with them.
	/// </summary>
	public bool UseLetterLookup { get; set; } = true;

	/// <summary>
	/// Maps the bound value to the value compared when sorting.
	/// </summary>
	public Func<IComparable, IComparable>? SortFieldCallback { get; set; }

	/// <summary>
	/// Place of the column in menus that list the columns.
	/// </summary>
	public int ContextMenuOrder { get; set; }

	/// <summary>
	/// Format of date values ("d", "g", or a custom pattern); null uses the short date and time.
	/// </summary>
	public string? DateTimeFormat { get; set; }

	/// <summary>
	/// Text colour of the column's cells; Color.Empty uses the grid's colour.
	/// </summary>
	public Color ForeColor { get; set; } = Color.Empty;

	/// <summary>
	/// The column belongs to the sub-item rows shown under an expanded row.
	/// </summary>
	public bool IsSubItemColumn { get; set; }

	/// <summary>
	/// The text may hold emoji, which are measured and drawn as such.
	/// </summary>
	public bool MayContainEmoji { get; set; }

	/// <summary>
	/// Least width of the drop-down list of a master-detail column, unscaled.
	/// </summary>
	public int MasterDetailMinimumComboWidth { get; set; }

	/// <summary>
	/// Place of the column's content in the multi-line view; null hides it there.
	/// </summary>
	public DataGridMultiLineContentPosition? MultiLineContentPosition
	{
		get => multiLineContentPosition;
		set
		{
			multiLineContentPosition = value;
			Owner?.OnColumnPositionChanged();
		}
	}

	public bool ShowSortArrow { get; set; } = true;

	internal CheckBoxBinding? CheckBoxBinding { get; private set; }

	internal ImageBinding? ImageBinding { get; private set; }

	internal MasterDetailBinding? MasterDetailBinding { get; private set; }

	/// <summary>
	/// Width on screen, set by the grid's layout.
	/// </summary>
	internal int DisplayWidth { get; set; }

	/// <summary>
	/// Left edge on screen (before horizontal scrolling), set by the grid's layout.
	/// </summary>
	internal int DisplayLeft { get; set; }

	/// <summary>
	/// Whether the cells show an image.
	/// </summary>
	internal bool ShowsImage()
	{
		return ImageBinding != null || UseBindingImages || DisplayMode is DisplayModeType.Image or DisplayModeType.Images or DisplayModeType.ImageOnly or DisplayModeType.OnlyImage or DisplayModeType.Icon or DisplayModeType.ImageAndText or DisplayModeType.ImageAndBindingValue;
	}

	/// <summary>
	/// Whether the cells show a text (beside an image, when <see cref="ShowsImage"/>).
	/// </summary>
	internal bool ShowsText()
	{
		if (CheckBoxBinding != null)
			return false;
		switch (DisplayMode)
		{
			case DisplayModeType.ImageAndText:
			case DisplayModeType.ImageAndBindingValue:
			case DisplayModeType.MasterDetail:
				return true;
			case DisplayModeType.Text:
			case DisplayModeType.Fixed:
				return !UseBindingImages && ImageBinding == null;
			default:
				return false;
		}
	}

	/// <summary>
	/// Shows the column as a check box over the boolean property; enabledBinding optionally names a
	/// boolean property that tells whether it can be changed.
	/// </summary>
	public void SetBindingCheckBox(string binding, string? enabledBinding = null)
	{
		CheckBoxBinding = new CheckBoxBinding(binding, enabledBinding);
		this.binding = binding;
		Owner?.OnColumnChanged(this);
	}

	/// <summary>
	/// Binds the column to the property and keeps the images set before.
	/// </summary>
	public void SetBindingImage(string binding)
	{
		SetBindingImage(binding, ImageBinding?.OnImage, ImageBinding?.OffImage);
	}

	/// <summary>
	/// Binds the column to the property and shows the image given for its value.
	/// </summary>
	public void SetBindingImage(string binding, IReadOnlyDictionary<object, Image> images)
	{
		ImageBinding = new ImageBinding(binding, images);
		this.binding = binding;
		Owner?.OnColumnChanged(this);
	}

	/// <summary>
	/// Shows the image in every cell of the column, whatever the bound value.
	/// </summary>
	public void SetBindingImage(Image? image)
	{
		SetBindingImage(binding ?? string.Empty, image, image);
	}

	/// <summary>
	/// Shows the image when the bound value is set (true, non-zero, non-empty), else nothing.
	/// </summary>
	public void SetBindingImage(string binding, Image image)
	{
		SetBindingImage(binding, image, null);
	}

	/// <summary>
	/// Shows <paramref name="onImage"/> when the bound value is set and <paramref name="offImage"/>
	/// when not.
	/// </summary>
	public void SetBindingImage(string binding, Image? onImage, Image? offImage)
	{
		ImageBinding = new ImageBinding(binding, onImage, offImage);
		this.binding = binding;
		Owner?.OnColumnChanged(this);
	}

	/// <summary>
	/// Shows the image of the bound value (nothing for a value without one).
	/// </summary>
	public void SetBindingImage(string binding, IDictionary<object, Image> images)
	{
		ImageBinding = new ImageBinding(binding, images);
		this.binding = binding;
		Owner?.OnColumnChanged(this);
	}

	/// <summary>
	/// Shows the image of the bound value (nothing for a value without one); a dictionary is both
	/// kinds of map, so this one takes it.
	/// </summary>
	public void SetBindingImage(string binding, Dictionary<object, Image> images)
	{
		SetBindingImage(binding, (IDictionary<object, Image>)images);
	}

	/// <summary>
	/// Makes the value of the column chosen from a drop-down grid with the given columns, filled by
	/// the grid's NeedMasterDetailDataSource event.
	/// </summary>
	public void SetMasterDetailMode(IList<DataGridColumn> columns, string valueMember, string displayMember)
	{
		MasterDetailBinding = new MasterDetailBinding(columns, valueMember, displayMember);
		Owner?.OnColumnChanged(this);
	}

	/// <summary>
	/// The intervals the column groups by now: the generated ones, else the set ones.
	/// </summary>
	internal List<GroupInterval>? GetCurrentGroupIntervals()
	{
		return GroupIntervalsGenerator != null ? GroupIntervalsGenerator() : GroupIntervals;
	}

	/// <summary>
	/// A column showing the <paramref name="binding"/> property of the rows, <paramref name="size"/>
	/// unscaled pixels wide.
	/// </summary>
	public DataGridColumn(string name, string binding, int size, string? caption = null)
		: this(name, caption ?? string.Empty, size)
	{
		this.binding = binding;
	}

	/// <summary>
	/// The width (unscaled) the column starts from when its grid fits the columns to its width
	/// (the room is shared in proportion to it); 0 uses <see cref="Width"/>.
	/// </summary>
	public int PreferredWidth { get; set; }
}
