using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;

/// <summary>
/// How a column turns its bound value into an image: the value itself when it is an image,
/// otherwise the "on" image for a set value (true, non-zero, non-empty) and the "off" image for an
/// unset one.
/// </summary>
public class ImageBinding
{
	public ImageBinding(string binding, Image? onImage, Image? offImage)
	{
		Binding = binding;
		OnImage = onImage;
		OffImage = offImage;
	}

	/// <summary>
	/// A binding that shows the image of the value (none for values without one).
	/// </summary>
	public ImageBinding(string binding, IDictionary<object, Image> images)
	{
		Binding = binding;
		Images = images;
	}

	/// <summary>
	/// A binding that shows the image of the value, from a read-only map.
	/// </summary>
	public ImageBinding(string binding, IReadOnlyDictionary<object, Image> images)
		: this(binding, (IDictionary<object, Image>)images.ToDictionary(p => p.Key, p => p.Value))
	{
	}

	public string Binding { get; }

	/// <summary>
	/// The images by value, or null when the binding shows one image when the value is set.
	/// </summary>
	public IDictionary<object, Image>? Images { get; }

	public Image? OnImage { get; }

	public Image? OffImage { get; }

	public Image? GetImage(object? value)
	{
		if (value is Image image)
			return image;
		if (Images != null)
			return value != null && Images.TryGetValue(value, out Image? mapped) ? mapped : null;
		return IsSet(value) ? OnImage : OffImage;
	}

	/// <summary>
	/// Whether a bound value counts as set: true, a non-zero number, a non-empty string or any
	/// other non-null object.
	/// </summary>
	public static bool IsSet(object? value)
	{
		switch (value)
		{
			case null:
				return false;
			case bool b:
				return b;
			case string s:
				return s.Length > 0;
			case DateTime dt:
				return dt != DateTime.MinValue;
			case Enum e:
				return Convert.ToInt64(e) != 0;
			case IConvertible c when IsNumber(c.GetTypeCode()):
				return Convert.ToDouble(c) != 0;
			case System.Collections.ICollection collection:
				return collection.Count > 0;
			default:
				return true;
		}
	}

	private static bool IsNumber(TypeCode code) => code >= TypeCode.SByte && code <= TypeCode.Decimal;
}
