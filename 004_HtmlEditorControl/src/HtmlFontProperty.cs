/*
 * Value type carrying the font state at the caret. The name, HTML size and six style flags can be
 * set. Real size with its unit, alignment and direction are read-only and only the full
 * constructor sets them. Being a struct, each assignment copies it, so changing a copy leaves the
 * original untouched.
 */
using GraphicsUnit = MailClient.HtmlOperations.GraphicsUnit;

namespace HtmlEditorControl;

/// <summary>
/// Font formatting at the caret, as read from the page.
/// </summary>
public struct HtmlFontProperty
{
	private string name;
	private HtmlFontSize size;
	private bool bold;
	private bool italic;
	private bool underline;
	private bool strikeout;
	private bool subscript;
	private bool superscript;
	private float realSize;
	/// <summary>
	/// Uses the aliased unit type imported at the top, not System.Drawing.GraphicsUnit.
	/// </summary>
	private GraphicsUnit realSizeUnit;
	private HtmlTextAlignment textAlignment;
	private HtmlTextDirection direction;

	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	public HtmlFontSize Size
	{
		get { return size; }
		set { size = value; }
	}

	public bool Bold
	{
		get { return bold; }
		set { bold = value; }
	}

	public bool Italic
	{
		get { return italic; }
		set { italic = value; }
	}

	public bool Underline
	{
		get { return underline; }
		set { underline = value; }
	}

	public bool Strikeout
	{
		get { return strikeout; }
		set { strikeout = value; }
	}

	public bool Subscript
	{
		get { return subscript; }
		set { subscript = value; }
	}

	public bool Superscript
	{
		get { return superscript; }
		set { superscript = value; }
	}

	/// <summary>
	/// The computed size in RealSizeUnit; 0 when unknown.
	/// </summary>
	public float RealSize
	{
		get { return realSize; }
	}

	public GraphicsUnit RealSizeUnit
	{
		get { return realSizeUnit; }
	}

	/// <summary>
	/// RealSize in points; pixels are taken at 96 per 72 points.
	/// </summary>
	public float RealSizePoint
	{
		// Example: 16 pixels gives 16 * 72 / 96 = 12 points; a value in any other unit is returned
		// unchanged.
		get { return realSizeUnit == GraphicsUnit.Pixel ? realSize * 72f / 96f : realSize; }
	}

	public HtmlTextAlignment TextAlignment
	{
		get { return textAlignment; }
	}

	public HtmlTextDirection Direction
	{
		get { return direction; }
	}

	/// <summary>
	/// The only way to set RealSize, RealSizeUnit, TextAlignment and Direction; the default struct
	/// leaves RealSize at 0.
	/// </summary>
	public HtmlFontProperty(string name, HtmlFontSize size, bool bold, bool italic, bool underline, bool strikeout, bool subscript, bool superscript, float realSize, GraphicsUnit realSizeUnit, HtmlTextAlignment textAlignment, HtmlTextDirection direction)
	{
		this.name = name;
		this.size = size;
		this.bold = bold;
		this.italic = italic;
		this.underline = underline;
		this.strikeout = strikeout;
		this.subscript = subscript;
		this.superscript = superscript;
		this.realSize = realSize;
		this.realSizeUnit = realSizeUnit;
		this.textAlignment = textAlignment;
		this.direction = direction;
	}
}
