/*
 * Keeps a fully editable copy of a theme and saves it to, or loads it from, XML. The constructor
 * walks IColorTheme's properties by reflection and copies each one from a source theme, copying
 * nested colour sets into new objects of the type named by SerializeAsType. SaveToFile writes
 * every readable and writable public property under a ColorTheme root, with nested sets as child
 * elements and simple values formatted as text. LoadFromFile first builds a copy of
 * DefaultColorTheme and then applies the elements the file contains, so missing values keep their
 * defaults and unknown element names are ignored.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI.Themes.CalendarColors;
using MailClient.Common.UI.Themes.DataGridColors;
using MailClient.Common.UI.Themes.ItemCardsColors;
using MailClient.Common.UI.Themes.TreeViewColors;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// A theme whose every value can be edited and that is saved to and loaded from an XML file
/// (the theme editor's and the user's own themes).
/// </summary>
public class SerializableColorTheme : IColorTheme
{
	/// <summary>
	/// The root element name that SaveToFile writes and LoadFromFile requires; a file whose root
	/// has any other local name is rejected.
	/// </summary>
	private const string RootElement = "ColorTheme";

	/// <summary>
	/// Name, Author and Screenshot are not IColorTheme members, so the copy constructor fills them
	/// only from another SerializableColorTheme. Because they are writable, they are saved and
	/// loaded like the rest.
	/// </summary>
	public string Name { get; set; }

	public string Author { get; set; }

	/// <summary>
	/// An Image counts as a simple value: copying shares the same Image object, and saving writes
	/// it as base64 PNG text.
	/// </summary>
	public Image Screenshot { get; set; }

	public Color AccountWizardBoxBackground { get; set; }

	public Color AccountWizardBoxBorderCollapsed { get; set; }

	public Color AccountWizardBoxBorderExpanded { get; set; }

	public Color AccountWizardBoxHeaderCollapsed { get; set; }

	public Color AccountWizardBoxHeaderExpanded { get; set; }

	public Color AccountWizardBoxHeaderIconColor { get; set; }

	public int AccountWizardBoxSpacing { get; set; }

	public Color AntiphishingBarBackground { get; set; }

	public Color AttachmentBackground { get; set; }

	public Color AttachmentBorder { get; set; }

	/// <summary>
	/// Names the class to create when this interface-typed property is copied, or when it is null
	/// during loading; it does not change the element name written to XML.
	/// </summary>
	[SerializeAsType(typeof(SerializableItemCardsColors))]
	public IItemCardsColors AttachmentCardsColors { get; set; }

	public int AttachmentCornerRadius { get; set; }

	public Color AttachmentSelectedBackground { get; set; }

	public Color AttachmentSelectedBorder { get; set; }

	public Color AttachmentSelectedText { get; set; }

	public Color AttachmentText { get; set; }

	public Color AttachmentsInactiveArrows { get; set; }

	[SerializeAsType(typeof(SerializableItemCardsColors))]
	public IItemCardsColors BusinessCardsColors { get; set; }

	[SerializeAsType(typeof(SerializableButtonColors))]
	public IButtonBaseColors ButtonColors { get; set; }

	[SerializeAsType(typeof(SerializableCalendarColors))]
	public ICalendarColors CalendarColors { get; set; }

	[SerializeAsType(typeof(SerializableItemCardsColors))]
	public IItemCardsColors CardsColors { get; set; }

	public Color ChatAddMemberIconColor { get; set; }

	public Color ChatDateSeparatorBackground { get; set; }

	public Color ChatDateSeparatorForeground { get; set; }

	public Color ChatDateSeparatorLine { get; set; }

	public Color ChatMentionBackColor { get; set; }

	public Color ChatMentionForeColor { get; set; }

	public Color ChatMentionMeBackColor { get; set; }

	public Color ChatMentionMeForeColor { get; set; }

	public Color ChatMessageMenuBackground { get; set; }

	public Color ChatMessageMenuBorderColor { get; set; }

	public Color ChatMessageMenuForeground { get; set; }

	public Color ChatMessageMenuItemHoverBackColor { get; set; }

	public Color ChatMessageMenuTooltipBackColor { get; set; }

	public Color ChatMessageMenuTooltipForeColor { get; set; }

	public int ChatMessageSendButtonCornerRadius { get; set; }

	public Color ChatNewMessageSeparatorColor { get; set; }

	public Color ChatReactionBackColor { get; set; }

	public Color ChatReactionForeColor { get; set; }

	public Color ChatReactionMeBackColor { get; set; }

	public Color ChatReactionMeForeColor { get; set; }

	public Color ChatSelectedMessageBackColor { get; set; }

	public Color ChatSelectedMessageForeColor { get; set; }

	public Color ChatStarredMessageBackColor { get; set; }

	public Color ChatThreadBoxBackColor { get; set; }

	public Color ChatThreadBoxBorderColor { get; set; }

	public int ChatThreadBoxCornerRadius { get; set; }

	public Color ChatThreadReplyForeColor { get; set; }

	public Color ContactsSelectorBackground { get; set; }

	public Color ContactsSelectorForeground { get; set; }

	public Color ContactsSelectorItemBackground { get; set; }

	public Color ContactsSelectorItemForeground { get; set; }

	public Color DarkLine { get; set; }

	public Color DateSelectorForeground { get; set; }

	public Color DateSelectorInactiveForeground { get; set; }

	public Color DateSelectorSelectionBackgroundEnd { get; set; }

	public Color DateSelectorSelectionBackgroundStart { get; set; }

	public Color DateSelectorSelectionBorder { get; set; }

	public Color DateSelectorVerticalDelimiterLineBetweenWeekNumbers { get; set; }

	public Color DateSelectorWeekNumbers { get; set; }

	public Color FocusedInputControlBorder { get; set; }

	public Color FormBackground { get; set; }

	[SerializeAsType(typeof(SerializableButtonColors))]
	public IButtonBaseColors FormCaptionButtonColors { get; set; }

	public Color FormForeground { get; set; }

	public Color HighlightColor { get; set; }

	[SerializeAsType(typeof(SerializableButtonColors))]
	public IButtonBaseColors HighlightedButtonColors { get; set; }

	public bool IsDarkTheme { get; set; }

	public float ItemHeaderFontSize { get; set; }

	public Color Label { get; set; }

	public Color LabelDisabled { get; set; }

	public Color LightLine { get; set; }

	public Color Link { get; set; }

	public Color MailBackground { get; set; }

	public Color MailForeground { get; set; }

	public Color MailHeaderBackground { get; set; }

	public Color MailHeaderConversationCountBackground { get; set; }

	public Color MailHeaderConversationCountBackgroundHover { get; set; }

	public Color MailHeaderConversationCountForeground { get; set; }

	public Color MailHeaderConversationCountForegroundHover { get; set; }

	public Color MailHeaderConversationLine { get; set; }

	public Color MailHeaderForeground { get; set; }

	public Color MailHeaderLink { get; set; }

	public Color MailLink { get; set; }

	public Color MailLinkVisited { get; set; }

	public Color MailSubject { get; set; }

	public Color MainFormBackgroundEnd { get; set; }

	public Color MainFormBackgroundStart { get; set; }

	[SerializeAsType(typeof(SerializableDataGridColors))]
	public IDataGridColors MainFormDataGridColors { get; set; }

	[SerializeAsType(typeof(SerializableDataGridHeaderColors))]
	public IDataGridHeaderColors MainFormDataGridHeaderColors { get; set; }

	public Color MainFormGridConversationCountBackground { get; set; }

	public Color MainFormGridConversationCountForeground { get; set; }

	public Color MainFormGridHeaderImageTintColor { get; set; }

	public Color MainFormGridImageTintColor { get; set; }

	public Color MainFormGridSnoozeFontColor { get; set; }

	public Color MainFormHeader { get; set; }

	public Color MainFormHeaderActive { get; set; }

	[SerializeAsType(typeof(SerializableTreeViewColors))]
	public ITreeViewColors MainFormTreeViewColors { get; set; }

	/// <summary>
	/// Has no SerializeAsType, so GetStoredType falls back to the declared type MenuColors.
	/// </summary>
	public MenuColors MenuColors { get; set; }

	public Color MessageDetailAttachmentBackground { get; set; }

	public Color MessageDetailAttachmentBorder { get; set; }

	public int MessageDetailAttachmentCornerRadius { get; set; }

	public Color MessageDetailAttachmentSelectedBackground { get; set; }

	public Color MessageDetailAttachmentSelectedBorder { get; set; }

	public Color MessageDetailAttachmentSelectedText { get; set; }

	public Color MessageDetailAttachmentText { get; set; }

	public Color MessagePanelBackground { get; set; }

	public Color MessagesMultilineFirstLineColor { get; set; }

	public Color MessagesMultilineSecondLineColor { get; set; }

	public Color MessagesMultilineThirdLineColor { get; set; }

	public Color MessagesMultilineTimeColor { get; set; }

	public Color MessagesUnreadForeground { get; set; }

	public Color MessagesUnreadMarkerColor { get; set; }

	public Color NotificationWindowBackgroundEnd { get; set; }

	public float NotificationWindowBackgroundGradientAngle { get; set; }

	public Color NotificationWindowBackgroundStart { get; set; }

	public Color NotificationWindowBorder { get; set; }

	public Color NotificationWindowForeground { get; set; }

	public Color NotificationWindowHeaderBorder { get; set; }

	public Color NotificationWindowHeaderEnd { get; set; }

	public Color NotificationWindowHeaderForeground { get; set; }

	public Color NotificationWindowHeaderIconColor { get; set; }

	public Color NotificationWindowHeaderIconOverColor { get; set; }

	public Color NotificationWindowHeaderStart { get; set; }

	public bool NotificationWindowUseRoundedCorners { get; set; }

	public Color PlaceholderText { get; set; }

	public Color PopupBackground { get; set; }

	public Color PopupText { get; set; }

	public Color ProgressBarBackground { get; set; }

	public Color ReadMailFormBackground { get; set; }

	public int RoundedCornersRadius { get; set; }

	public Color ScrollbarThumb { get; set; }

	public Color ScrollbarThumbHover { get; set; }

	public Color SearchBoxActiveBorderColor { get; set; }

	public Color SendMailFormBackground { get; set; }

	public bool ShowMainFormHorizontalTopLine { get; set; }

	public bool ShowMainFormVerticalSplitterLines { get; set; }

	[SerializeAsType(typeof(SerializableCalendarColors))]
	public ICalendarColors SidebarCalendarColors { get; set; }

	[SerializeAsType(typeof(SerializableDataGridColors))]
	public IDataGridColors SidebarDataGridColors { get; set; }

	public Color SidebarMaximizedBackgroundEnd { get; set; }

	public Color SidebarMaximizedBackgroundStart { get; set; }

	public Color SpinningWheelForeground { get; set; }

	public Color TextBoxBackground { get; set; }

	public Color TextBoxForeground { get; set; }

	[SerializeAsType(typeof(SerializableToolStripColors))]
	public IToolStripColors ToolStripColors { get; set; }

	/// <summary>
	/// Read-only, so the copy constructor, WriteProperties and ReadProperties all skip it; a new
	/// renderer is built from MenuColors on each read.
	/// </summary>
	public ToolStripRenderer ToolStripRenderer => new ContextMenuStripColors.ThemeToolStripRenderer(MenuColors);

	public Color UnfocusedInputControlBorder { get; set; }

	public bool UseMessagesUnreadColorsByDefault { get; set; }

	public bool UseRoundedCornersForDateSelector { get; set; }

	public bool UseSystemScrollbar { get; set; }

	[SerializeAsType(typeof(SerializableItemCardsColors))]
	public IItemCardsColors WizardCardsColors { get; set; }

	public Color WizardHeaderBackground { get; set; }

	public Color WizardHeaderForeground { get; set; }

	/// <summary>
	/// A copy of the default (light) theme.
	/// </summary>
	public SerializableColorTheme()
		: this(DefaultColorTheme.Instance)
	{
	}

	/// <summary>
	/// A copy of the given theme; composite colour sets are copied into editable objects.
	/// </summary>
	public SerializableColorTheme(IColorTheme source)
	{
		// Walks IColorTheme's own declared properties, not this class's, so Name, Author and
		// Screenshot are handled in the block after the loop.
		foreach (PropertyInfo themeProperty in typeof(IColorTheme).GetProperties())
		{
			// GetType() returns the runtime type, so a subclass's same-named public property is
			// the one that gets set.
			PropertyInfo property = GetType().GetProperty(themeProperty.Name, BindingFlags.Public | BindingFlags.Instance);
			// Skips members that have no writable counterpart, which here is ToolStripRenderer.
			if (property == null || !property.CanWrite)
			{
				continue;
			}
			object value = themeProperty.GetValue(source);
			// Simple values are assigned as they are; any other value is copied into a new object
			// of its stored type. For example, DefaultColorTheme's FormCaptionButtonColors becomes
			// a new SerializableButtonColors with the same six colours, so editing this theme
			// never changes the source's objects.
			property.SetValue(this, IsSimple(property.PropertyType) ? value : CopyComposite(value, GetStoredType(property)));
		}

		if (source is SerializableColorTheme serializable)
		{
			Name = serializable.Name;
			Author = serializable.Author;
			Screenshot = serializable.Screenshot;
		}
	}

	/// <summary>
	/// XDocument.Save creates or replaces the file at path; I/O errors are not caught here.
	/// </summary>
	public void SaveToFile(string path)
	{
		var root = new XElement(RootElement);
		WriteProperties(root, this);
		new XDocument(root).Save(path);
	}

	/// <summary>
	/// Reads a theme saved by SaveToFile; values missing from the file keep the default theme's.
	/// </summary>
	public static SerializableColorTheme LoadFromFile(string path)
	{
		// Exceptions from XDocument.Load, such as for a missing file or malformed XML, pass
		// straight to the caller.
		XDocument document = XDocument.Load(path);
		if (document.Root == null || document.Root.Name.LocalName != RootElement)
		{
			throw new FormatException("The file is not a colour theme: " + path);
		}
		// The default copy already holds a nested object for every composite set. ReadProperties
		// therefore fills those in place, and a partial nested element changes only the colours it
		// lists.
		var theme = new SerializableColorTheme();
		ReadProperties(document.Root, theme);
		return theme;
	}

	/// <summary>
	/// The types treated as single values; every other property type, including interfaces and
	/// MenuColors, is handled as a nested set of properties.
	/// </summary>
	private static bool IsSimple(Type type)
	{
		return type == typeof(Color) || type == typeof(bool) || type == typeof(int) || type == typeof(float) || type == typeof(string) || type == typeof(Image);
	}

	private static Type GetStoredType(PropertyInfo property)
	{
		// Inherited attributes count too. Without SerializeAsType the declared type is used, and
		// for an interface type Activator.CreateInstance would throw, so each interface-typed
		// composite needs the attribute.
		var attribute = property.GetCustomAttribute<SerializeAsType>(true);
		return attribute != null ? attribute.TargetType : property.PropertyType;
	}

	/// <summary>
	/// Deep-copies a composite by matching the target's writable properties to the source's
	/// readable properties by name. Properties the source lacks keep the target class's own
	/// defaults, and a null source gives null.
	/// </summary>
	private static object CopyComposite(object source, Type targetType)
	{
		if (source == null)
		{
			return null;
		}
		object target = Activator.CreateInstance(targetType);
		foreach (PropertyInfo property in targetType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!property.CanWrite)
			{
				continue;
			}
			// The source's runtime type is searched, so a source that implements the interface
			// through a different class still supplies any property with a matching name.
			PropertyInfo sourceProperty = source.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
			if (sourceProperty == null || !sourceProperty.CanRead)
			{
				continue;
			}
			object value = sourceProperty.GetValue(source);
			// Nested sets inside a set are copied recursively in the same way.
			property.SetValue(target, IsSimple(property.PropertyType) ? value : CopyComposite(value, GetStoredType(property)));
		}
		return target;
	}

	/// <summary>
	/// Writes each readable and writable public property of source's runtime type as a child
	/// element named after the property, recursing into nested sets.
	/// </summary>
	private static void WriteProperties(XElement element, object source)
	{
		foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!property.CanRead || !property.CanWrite)
			{
				continue;
			}
			object value = property.GetValue(source);
			// Null values are omitted. For example, a theme without a Screenshot writes no
			// Screenshot element, and loading then keeps the default, which is null for
			// Screenshot.
			if (value == null)
			{
				continue;
			}
			var child = new XElement(property.Name);
			if (IsSimple(property.PropertyType))
			{
				child.Value = FormatValue(value);
			}
			else
			{
				WriteProperties(child, value);
			}
			element.Add(child);
		}
	}

	/// <summary>
	/// Applies each child element to the same-named property on target's runtime type, in document
	/// order. With duplicate names, the last simple value wins and composite elements merge into
	/// one object.
	/// </summary>
	private static void ReadProperties(XElement element, object target)
	{
		foreach (XElement child in element.Elements())
		{
			PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName, BindingFlags.Public | BindingFlags.Instance);
			// Unknown names and read-only properties such as ToolStripRenderer are ignored rather
			// than reported.
			if (property == null || !property.CanWrite)
			{
				continue;
			}
			if (IsSimple(property.PropertyType))
			{
				// A malformed value throws from ParseValue, for example a FormatException from
				// int.Parse, and aborts the whole load.
				property.SetValue(target, ParseValue(child.Value, property.PropertyType));
			}
			else
			{
				// Reuses the existing nested object so that colours the element does not list
				// survive; a new one is created from the stored type only when the property is
				// null.
				object value = property.GetValue(target) ?? Activator.CreateInstance(GetStoredType(property));
				ReadProperties(child, value);
				property.SetValue(target, value);
			}
		}
	}

	private static string FormatValue(object value)
	{
		switch (value)
		{
			case Color color:
				// ToArgb packs alpha, red, green and blue into one int, so Color.FromArgb(0, 120,
				// 215) is written as #FF0078D7.
				return "#" + color.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
			case bool flag:
				return flag ? "true" : "false";
			case int number:
				return number.ToString(CultureInfo.InvariantCulture);
			case float number:
				// The R format round-trips the float exactly; for example, 90f is written as 90.
				return number.ToString("R", CultureInfo.InvariantCulture);
			case Image image:
				// The image is re-encoded as PNG whatever its original format, then stored as
				// base64 text.
				using (var stream = new MemoryStream())
				{
					image.Save(stream, ImageFormat.Png);
					return Convert.ToBase64String(stream.ToArray());
				}
			default:
				// Strings such as Name and Author are written as they are.
				return value.ToString();
		}
	}

	private static object ParseValue(string text, Type type)
	{
		if (type == typeof(Color))
		{
			// HexNumber accepts all eight digits and reads FF0078D7 as the negative int whose bits
			// FromArgb unpacks back to alpha 255 and 0, 120, 215. The result is a plain ARGB
			// colour, so a known colour such as Color.White comes back with the same numbers but
			// is not equal under Color's equality, which also compares the name.
			return Color.FromArgb(int.Parse(text.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
		}
		if (type == typeof(bool))
		{
			// bool.Parse ignores case and surrounding white space, so true and True both work.
			return bool.Parse(text);
		}
		if (type == typeof(int))
		{
			return int.Parse(text, CultureInfo.InvariantCulture);
		}
		if (type == typeof(float))
		{
			// Parsed with the invariant culture to match FormatValue, so a decimal point, not a
			// comma, is expected.
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
		if (type == typeof(Image))
		{
			// An empty element gives null. The MemoryStream is left open, because GDI+ needs the
			// stream behind an Image made by Image.FromStream for as long as the image exists.
			return text.Length == 0 ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(text)));
		}
		return text;
	}
}
