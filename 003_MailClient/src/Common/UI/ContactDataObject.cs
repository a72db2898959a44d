using System.Windows.Forms;
using MailClient.Contact;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.Common.UI;

/// <summary>
/// Contacts on the clipboard or in a drag: the contacts themselves under the "ContactItems"
/// format, or vCard files.
/// </summary>
public static class ContactDataObject
{
	public const string ContactItemsFormat = "ContactItems";

	/// <summary>
	/// Whether the data holds contacts (with includeFile, vCard files count as well).
	/// </summary>
	public static bool IsContactDataObject(IDataObject dataObject, bool includeFile = true)
	{
		if (dataObject.GetDataPresent(ContactItemsFormat))
			return true;
		return includeFile && dataObject.GetData(DataFormats.FileDrop) is string[] files
			&& files.Any(f => string.Equals(Path.GetExtension(f), ".vcf", StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// The contacts of the data.
	/// </summary>
	public static IEnumerable<IContact> GetContacts(IDataObject dataObject) =>
		dataObject.GetData(ContactItemsFormat) is IEnumerable<IContact> contacts ? contacts.ToList() : Enumerable.Empty<IContact>();

	/// <summary>
	/// The kinds of folders that the data can be dropped into.
	/// </summary>
	public static ItemType GetCompatibleItemTypes(IDataObject dataObject) =>
		dataObject.GetDataPresent(ContactItemsFormat) ? ItemType.Contact : ItemType.None;

	/// <summary>
	/// Stores copies of the contacts of the data in the folder (a physical contact folder).
	/// </summary>
	public static DragDropEffects PasteFromDataObject(IDataObject dataObject, Folder folder)
	{
		if ((folder.Type & FolderType.Contact) == 0 || !folder.IsPhysical || folder.IsReadOnly)
			return DragDropEffects.None;
		List<ContactItem> copies = GetContacts(dataObject).Select(c => new ContactItem(c)).ToList();
		if (copies.Count == 0)
			return DragDropEffects.None;
		folder.ContactItems.AddRange(copies);
		return DragDropEffects.Copy;
	}

	/// <summary>
	/// The contacts for the clipboard or a drag: the contacts themselves (pasted inside the program),
	/// a vCard file each (for other programs) and their names as text.
	/// </summary>
	public static MailClient.UI.DataObjects.BaseDataObject Create(IEnumerable<ContactItem> items, Folder? sourceFolder)
	{
		List<ContactItem> contacts = items.Where(c => c != null).ToList();
		var dataObject = new MailClient.UI.DataObjects.BaseDataObject();
		var descriptors = new List<MailClient.UI.DataObjects.IFileDescriptor>();
		var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		foreach (ContactItem contact in contacts)
		{
			var item = contact;
			string name = new string((string.IsNullOrWhiteSpace(item.Caption) ? ContactComposer.UnnamedContactCaption : item.Caption)
				.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
			string fileName = name + ".vcf";
			for (int n = 2; !names.Add(fileName); n++)
				fileName = name + " (" + n + ").vcf";
			descriptors.Add(new MailClient.UI.DataObjects.FileDescriptor
			{
				Name = fileName,
				GetStream = () => new MemoryStream(new System.Text.UTF8Encoding(false).GetBytes(item.GetCard(new Version(3, 0)).Compose())),
			});
		}
		dataObject.SetData(descriptors.ToArray());
		dataObject.SetData(ContactItemsFormat, contacts.Cast<IContact>().ToList());
		dataObject.SetText(string.Join(Environment.NewLine, contacts.Select(c => c.Caption)));
		return dataObject;
	}
}
