// Stand-in for the property list coder of macOS Foundation: reads and writes XML property lists
// (dict, array, string, integer, real, true/false, data, date) as Foundation objects.
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Foundation;

internal static class PropertyList
{
	public static NSObject? ReadFile(string path)
	{
		try
		{
			if (!File.Exists(path))
			{
				return null;
			}
			// Only XML property lists are read in this stub; a binary property list, which
			// Foundation also reads, fails to parse here and gives null.
			var document = XDocument.Load(path);
			var root = document.Root?.Name.LocalName == "plist" ? document.Root.Elements().FirstOrDefault() : document.Root;
			return root == null ? null : Read(root);
		}
		catch (Exception ex) when (ex is XmlException || ex is IOException || ex is UnauthorizedAccessException || ex is FormatException)
		{
			return null;
		}
	}

	public static void WriteFile(NSObject value, string path, bool atomically)
	{
		var document = new XDocument(
			new XDocumentType("plist", "-//Apple//DTD PLIST 1.0//EN", "http://www.apple.com/DTDs/PropertyList-1.0.dtd", null),
			new XElement("plist", new XAttribute("version", "1.0"), Write(value)));
		var directory = Path.GetDirectoryName(Path.GetFullPath(path));
		if (!string.IsNullOrEmpty(directory))
		{
			Directory.CreateDirectory(directory);
		}
		var target = atomically ? path + ".tmp" : path;
		document.Save(target);
		if (atomically)
		{
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Move(target, path);
		}
	}

	private static NSObject? Read(XElement element)
	{
		switch (element.Name.LocalName)
		{
			case "dict":
				var dict = new NSMutableDictionary();
				XElement? key = null;
				foreach (var child in element.Elements())
				{
					if (child.Name.LocalName == "key")
					{
						key = child;
					}
					else if (key != null)
					{
						dict[key.Value] = Read(child);
						key = null;
					}
				}
				return dict;
			case "array":
				return new NSArray(element.Elements().Select(Read));
			case "string":
				return new NSString(element.Value);
			case "integer":
				return long.TryParse(element.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)
					? new NSNumber(l)
					: new NSNumber(ulong.Parse(element.Value.Trim(), CultureInfo.InvariantCulture));
			case "real":
				return new NSNumber(double.Parse(element.Value.Trim(), CultureInfo.InvariantCulture));
			case "true":
				return new NSNumber(true);
			case "false":
				return new NSNumber(false);
			case "data":
				return new NSData(Convert.FromBase64String(string.Concat(element.Value.Where(c => !char.IsWhiteSpace(c)))));
			case "date":
				return (NSDate)DateTime.Parse(element.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
			default:
				return null;
		}
	}

	private static XElement Write(NSObject? value)
	{
		switch (value)
		{
			case NSDictionary dict:
				var element = new XElement("dict");
				foreach (var entry in dict.Entries())
				{
					element.Add(new XElement("key", entry.Key.ToString()), Write(entry.Value));
				}
				return element;
			case NSArray array:
				return new XElement("array", array.Snapshot().Select(Write));
			case NSNumber number when number.IsBoolean:
				return new XElement(number.BoolValue ? "true" : "false");
			case NSNumber number when number.IsReal:
				return new XElement("real", number.DoubleValue.ToString("R", CultureInfo.InvariantCulture));
			case NSNumber number:
				return new XElement("integer", number.ToString());
			case NSData data:
				return new XElement("data", Convert.ToBase64String(data.ToArray()));
			case NSDate date:
				return new XElement("date", ((DateTime)date).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
			default:
				// Any other object is written as a string of its text in this stub, whereas
				// Foundation refuses to write an object that is not a property list type.
				return new XElement("string", value?.ToString() ?? string.Empty);
		}
	}
}
