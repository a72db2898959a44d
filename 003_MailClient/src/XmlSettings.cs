/*
 * Stores string settings as child elements of a "configuration" root in themeeditor_settings.xml,
 * under the roaming application-data folder named by the brand. The file is read once in the
 * constructor; a missing or unparsable file becomes an empty root in memory. SetValue writes the
 * whole document back immediately, and GetValue reads only the in-memory copy.
 */
using System.IO;
using System.Xml;

namespace MailClient;

public class XmlSettings
{
	const string FILE_NAME = "themeeditor_settings.xml";
	const string ROOT_ELEMENT = "configuration";
	const string XML = "<?xml version=\"1.0\" encoding=\"utf-8\"?> \r\n " +
		"<" + ROOT_ELEMENT  + " />";
	private readonly string settingsFilePath;
	private readonly string settingsFileName;
	private readonly XmlDocument document;

	internal XmlSettings()
	{
		settingsFilePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), BrandingUtils.BrandName);
		settingsFileName = Path.Combine(settingsFilePath, FILE_NAME);

		document = new XmlDocument();

		if (File.Exists(settingsFileName))
		{
			try
			{
					// FileShare.Read lets other readers open the file during the load.
					using (var stream = new FileStream(settingsFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						document.Load(stream);
					}
			}
			catch
			{
				document.LoadXml(XML);
			}
		}
		else
		{
			document.LoadXml(XML);
		}
	}

	public void SetValue(string key, string value)
	{
		// The key is used both as an XPath step and as an element name, so it must be a valid XML
		// name; "Width" selects "configuration/Width".
		string xpath = ROOT_ELEMENT + "/" + key;

		XmlNode node = document.SelectSingleNode(xpath);

		if (node != null)
		{
			node.InnerText = value;
		}
		else
		{
			XmlElement element = document.CreateElement(key);
			element.InnerText = value;

			document.DocumentElement?.AppendChild(element);
		}

		// Creating an existing folder is a no-op, so every save can ensure the folder is present.
		Directory.CreateDirectory(settingsFilePath);
		document.Save(settingsFileName);
	}

	public string GetValue(string key, string defaultValue)
	{
		string xpath = ROOT_ELEMENT + "/" + key;

		XmlNode node = document.SelectSingleNode(xpath);

		if (node != null)
		{
			// An element that exists but is empty returns an empty string, not the default.
			return node.InnerText;
		}
		else
		{
			return defaultValue;
		}
	}
}
