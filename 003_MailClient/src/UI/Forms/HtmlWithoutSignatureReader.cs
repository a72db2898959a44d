using System.Xml;

namespace MailClient.UI.Forms;

/// <summary>
/// Reads HTML like <see cref="Sgml.SgmlReader"/>, but leaves out the signature: the element the
/// editor marks with the id "signature", with everything in it.
/// </summary>
public class HtmlWithoutSignatureReader : Sgml.SgmlReader
{
	public override bool Read()
	{
		while (base.Read())
		{
			if (NodeType != XmlNodeType.Element || IsEmptyElement
				|| !string.Equals(GetAttribute("id"), WebBrowserJsUtils.SignatureElementId, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			// Skips to the end of the signature element; elements of the same name inside it nest.
			string name = Name;
			int depth = 1;
			while (depth > 0 && base.Read())
			{
				if (!string.Equals(Name, name, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				if (NodeType == XmlNodeType.Element && !IsEmptyElement)
				{
					depth++;
				}
				else if (NodeType == XmlNodeType.EndElement)
				{
					depth--;
				}
			}
		}
		return false;
	}
}
