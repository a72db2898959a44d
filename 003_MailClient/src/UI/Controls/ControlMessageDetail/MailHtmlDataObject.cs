using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.UI.DataObjects;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Part of a mail copied to the clipboard: as HTML (with its images) and as text.
/// </summary>
public class MailHtmlDataObject : BaseDataObject
{
	public MailHtmlDataObject(Folder? folder, string htmlWithoutImages, string html)
	{
		Folder = folder;
		SetData((short)DataFormats.GetFormat(DataFormats.Html).Id, BuildHtmlFragment(html));
		var text = new HtmlAgilityPack.HtmlDocument();
		text.LoadHtml(htmlWithoutImages);
		SetText(HtmlAgilityPack.HtmlEntity.DeEntitize(text.DocumentNode.InnerText));
	}

	/// <summary>The folder of the mail the content was copied from.</summary>
	public Folder? Folder { get; }
}
