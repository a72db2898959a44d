using System.Text;
using System.Windows.Forms;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.DataObjects;
using MailClient.VObject;
using MailClient.VObject.Properties;

namespace MailClient.Common.UI;

/// <summary>
/// Contacts dragged or copied: the contacts themselves (within the application), their folder,
/// their names as text and each as a vCard file (for other applications).
/// </summary>
public class ContactDataObject : BaseDataObject
{
	private const string ContactsFormat = "ContactItems";
	private const string SourceFolderFormat = "SourceFolder";

	private ContactDataObject(List<IContact> contacts, Folder? sourceFolder)
	{
		SetData(ContactsFormat, contacts);
		if (sourceFolder != null)
			SetData(SourceFolderFormat, sourceFolder);
		SetData(DataFormats.UnicodeText, string.Join(Environment.NewLine, contacts.Select(c => c.Caption)));

		var files = new List<IFileDescriptor>();
		foreach (IContact contact in contacts)
		{
			IContact copy = contact;
			files.Add(new FileDescriptor
			{
				Name = FileNameOf(copy.Caption) + ".vcf",
				ChangeTimeUtc = DateTime.UtcNow,
				GetStream = () => new MemoryStream(Encoding.UTF8.GetBytes(CardOf(copy).Compose())),
			});
		}
		SetData(files.ToArray());
	}

	/// <summary>
	/// The data object of the contacts (of the folder, when given).
	/// </summary>
	public static ContactDataObject Create(IEnumerable<IContact> contacts, Folder? sourceFolder)
	{
		return new ContactDataObject(contacts.ToList(), sourceFolder);
	}

	/// <summary>
	/// Whether the data holds contacts (or, with includeFile, vCard files).
	/// </summary>
	public static bool IsContactDataObject(IDataObject dataObject, bool includeFile = true)
	{
		if (dataObject.GetDataPresent(ContactsFormat))
			return true;
		return includeFile && dataObject.GetDataPresent(DataFormats.FileDrop)
			&& dataObject.GetData(DataFormats.FileDrop) is string[] files
			&& files.Any(f => string.Equals(Path.GetExtension(f), ".vcf", StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// The contacts of the data: those dragged within the application, or those of the vCard
	/// files dropped.
	/// </summary>
	public static IEnumerable<IContact> GetContacts(IDataObject dataObject)
	{
		if (dataObject.GetData(ContactsFormat) is List<IContact> contacts)
			return contacts;
		var result = new List<IContact>();
		if (dataObject.GetData(DataFormats.FileDrop) is string[] files)
		{
			foreach (string file in files.Where(f => string.Equals(Path.GetExtension(f), ".vcf", StringComparison.OrdinalIgnoreCase)))
			{
				using FileStream stream = File.OpenRead(file);
				using var reader = new CardReader(stream);
				while (!reader.EndOfStream)
				{
					var card = new Card();
					reader.LoadCard(card);
					result.Add(ContactOf(card));
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The contact of a vCard: its names, addresses, telephones, organization, title and note.
	/// </summary>
	private static ContactComposer ContactOf(Card card)
	{
		var contact = new ContactComposer(ContactType.Normal);
		string? Text(string name) => card.Properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) is { } property
			? TextProperty.Unescape(property.RawValue)
			: null;
		string[] parts = (card.Properties.FirstOrDefault(p => string.Equals(p.Name, "N", StringComparison.OrdinalIgnoreCase))?.RawValue ?? string.Empty).Split(';');
		string Part(int index) => index < parts.Length ? TextProperty.Unescape(parts[index]) : string.Empty;
		contact.Name = new ContactName(Part(3), Part(1), Part(2), Part(0), Part(4), Text("FN"), Text("NICKNAME"), string.Empty, string.Empty);
		foreach (var property in card.Properties)
		{
			if (string.Equals(property.Name, "EMAIL", StringComparison.OrdinalIgnoreCase) && MailAddress.TryCreate(TextProperty.Unescape(property.RawValue), out MailAddress address))
				contact.Emails.Add(new ContactEmail(address));
			else if (string.Equals(property.Name, "TEL", StringComparison.OrdinalIgnoreCase))
				contact.Telephones.Add(new ContactTelephone(property.GetParameter("TYPE") ?? string.Empty, TextProperty.Unescape(property.RawValue), string.Empty, string.Empty, string.Empty));
		}
		contact.Organization = Text("ORG")?.Split(';')[0] ?? string.Empty;
		contact.Title = Text("TITLE") ?? string.Empty;
		contact.Comment = Text("NOTE") ?? string.Empty;
		return contact;
	}

	private static Card CardOf(IContact contact)
	{
		ContactComposer composer = contact as ContactComposer ?? (contact as ContactItem)?.Data ?? new ContactItem(contact).Data;
		return composer.GetCard(new Version(3, 0));
	}

	private static string FileNameOf(string caption)
	{
		string name = new string(caption.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
		return name.Length == 0 ? ContactComposer.UnnamedContactCaption : name;
	}
}
