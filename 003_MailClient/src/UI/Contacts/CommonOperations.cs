using System.Text;
using System.Windows.Forms;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Forms;

namespace MailClient.UI.Contacts;

/// <summary>
/// Operations on contacts started from the user interface: saving as vCards, moving, sending,
/// distribution lists, creating contacts from addresses.
/// </summary>
public static class CommonOperations
{
	/// <summary>
	/// The "file as" text of a name: "Last, First" (or the name as it is shown), else the
	/// company.
	/// </summary>
	public static string ComposeAlias(ContactName? name, string? company)
	{
		if (name != null)
		{
			if (!string.IsNullOrWhiteSpace(name.LastName) && !string.IsNullOrWhiteSpace(name.FirstName))
				return name.LastName.Trim() + ", " + name.FirstName.Trim();
			string shown = name.ToString();
			if (!string.IsNullOrWhiteSpace(shown))
				return shown.Trim();
		}
		return company?.Trim() ?? string.Empty;
	}

	/// <summary>
	/// The members of the distribution list (at most limit of them; -1 for all).
	/// </summary>
	public static IEnumerable<DistributionMember> GetDistributionMembers(ContactItem distributionList, int limit = -1)
	{
		IEnumerable<DistributionMember> members = distributionList.Members.Select(m =>
		{
			ContactItem? contact = string.IsNullOrEmpty(m.Email) ? null : Program.AccountManager.FindContactByEmail(m.Email).FirstOrDefault();
			return contact != null ? new DistributionMember(contact, m.Email) : new DistributionMember(m.CommonName, m.Email);
		});
		return limit >= 0 ? members.Take(limit).ToList() : members.ToList();
	}

	/// <summary>
	/// Makes the members the members of the distribution list (saved in the folder when the
	/// list is not stored yet).
	/// </summary>
	public static void SaveMembersToDistributionList(ContactItem distributionList, IEnumerable<DistributionMember> members, Folder? folder)
	{
		distributionList.Data.Members = members.Select(m => new ContactMember(m.Email, m.DisplayName)).ToList();
		if (distributionList.IsGhost && folder != null)
			folder.ContactItems.Add(distributionList);
		else
			distributionList.Save();
	}

	/// <summary>
	/// Makes the members the members of a distribution list that is being composed; the list is
	/// stored in <paramref name="folder"/> when the item made from the composer is saved.
	/// </summary>
	public static void SaveMembersToDistributionList(ContactComposer distributionList, IEnumerable<DistributionMember> members, Folder? folder)
	{
		distributionList.Members = members.Select(m => new ContactMember(m.Email, m.DisplayName)).ToList();
	}

	/// <summary>
	/// Lets the user save the contact as a vCard file.
	/// </summary>
	public static void SaveAs(IWin32Window owner, ContactItem contact)
	{
		using var dialog = new SaveFileDialog { Filter = "vCard (*.vcf)|*.vcf", FileName = FileNameOf(contact.Caption) + ".vcf" };
		if (dialog.ShowDialog(owner) == DialogResult.OK)
			WriteCards(dialog.FileName, new[] { contact });
	}

	/// <summary>
	/// Lets the user save a contact that is being edited (not stored as such) as a vCard file.
	/// </summary>
	public static void SaveAs(IWin32Window owner, IContact contact)
	{
		using var dialog = new SaveFileDialog { Filter = "vCard (*.vcf)|*.vcf", FileName = FileNameOf(contact.Caption) + ".vcf" };
		if (dialog.ShowDialog(owner) == DialogResult.OK)
			WriteCards(dialog.FileName, new[] { contact });
	}

	/// <summary>
	/// Lets the user save the contacts as one vCard file.
	/// </summary>
	public static void SaveAs(IWin32Window owner, IEnumerable<ContactItem> contacts)
	{
		List<ContactItem> list = contacts.ToList();
		if (list.Count == 1)
		{
			SaveAs(owner, list[0]);
			return;
		}
		using var dialog = new SaveFileDialog { Filter = "vCard (*.vcf)|*.vcf", FileName = "Contacts.vcf" };
		if (dialog.ShowDialog(owner) == DialogResult.OK)
			WriteCards(dialog.FileName, list);
	}

	/// <summary>
	/// Moves (or copies) the contacts to the folder.
	/// </summary>
	public static void MoveOrCopyToFolder(IWin32Window owner, IEnumerable<ContactItem> contacts, Folder? targetFolder, bool move, Folder? sourceFolder)
	{
		// Without a target the user picks one; the folder goes first in the history.
		if (targetFolder == null)
		{
			using var form = new formSelectFolder(null, FolderType.Contact);
			if (form.ShowDialog(owner) != DialogResult.OK || form.SelectedFolder == null)
				return;
			targetFolder = form.SelectedFolder;
			(move ? Program.MoveToFolderHistory : Program.CopyToFolderHistory).AddOrMoveToTop(FolderType.ContactRoot, targetFolder);
		}
		foreach (ContactItem contact in contacts.ToList())
		{
			if (move && contact.Folder == targetFolder)
				continue;
			targetFolder.ContactItems.Add(new ContactItem(contact.Data));
			if (move)
				(contact.Folder ?? sourceFolder)?.ContactItems.Remove(contact);
		}
	}

	/// <summary>
	/// Opens a new mail to the contacts (or to the focused contact's given address).
	/// </summary>
	public static void SendEmail(IEnumerable<ContactItem> contacts, ContactItem? focusedContact, ContactEmail? email)
	{
		formSendMail form = email != null && focusedContact != null
			? formSendMail.CreateNew(focusedContact, email)
			: formSendMail.CreateNew(contacts.ToList());
		form.Show();
	}

	/// <summary>
	/// Opens a new mail with the contacts attached as vCard files.
	/// </summary>
	public static void SendContacts(IEnumerable<ContactItem> contacts)
	{
		List<ContactItem> list = contacts.ToList();
		if (list.Count == 0)
			return;
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		var files = new List<string>();
		foreach (ContactItem contact in list)
		{
			string file = Path.Combine(folder, FileNameOf(contact.Caption) + ".vcf");
			int n = 1;
			while (files.Contains(file))
				file = Path.Combine(folder, FileNameOf(contact.Caption) + " (" + ++n + ").vcf");
			WriteCards(file, new[] { contact });
			files.Add(file);
		}
		formSendMail.CreateNewWithAttachments(string.Empty, files, true).Show();
	}

	/// <summary>
	/// Shows the contact of the address (a new contact filled from it when there is none).
	/// </summary>
	public static void ShowContactFromMailAddress(IWin32Window owner, MailAddress address)
	{
		ContactItem? contact = Program.AccountManager.FindContactByEmail(address.Address).FirstOrDefault();
		if (contact != null)
			formContact.ShowContactForm(contact);
		else
			formContact.ShowContactFromMailAddress(address);
	}

	/// <summary>
	/// Creates a contact for each address that no contact has yet, in the contact folder of
	/// the default account.
	/// </summary>
	public static void CreateContactInFolder(IWin32Window owner, IEnumerable<MailAddress> addresses)
	{
		Folder? folder = Program.AccountManager.DefaultLocalAccount.GetSpecialFolder(SpecialFolderType.Contact);
		if (folder == null)
		{
			// Without a contact folder the user saves the contacts one by one where they choose.
			foreach (MailAddress address in addresses)
				formContact.ShowContactFromMailAddress(address);
			return;
		}
		foreach (MailAddress address in addresses.Where(a => !Program.AccountManager.FindContactByEmail(a.Address).Any()).ToList())
		{
			var contact = new ContactComposer(ContactType.Normal);
			if (ContactName.TryParse(address.Name, out ContactName name))
			{
				contact.Name = name;
				contact.FileAs = ComposeAlias(name, string.Empty);
			}
			contact.Emails.Add(new ContactEmail(address));
			folder.ContactItems.Add(new ContactItem(contact));
		}
	}

	/// <summary>
	/// Puts the contacts on the clipboard, to be pasted into a folder (moved when <paramref name="cut"/>).
	/// </summary>
	public static void CopyToClipboard(IEnumerable<ContactItem> contacts, bool cut)
	{
		List<ContactItem> list = (contacts ?? Enumerable.Empty<ContactItem>()).ToList();
		if (list.Count == 0)
			return;
		var dataObject = MailClient.Common.UI.ContactDataObject.Create(list, list[0].Folder);
		dataObject.PreferredDropEffect = cut ? DragDropEffects.Move : DragDropEffects.Copy;
		try
		{
			Clipboard.SetDataObject(dataObject);
		}
		catch (System.Runtime.InteropServices.ExternalException)
		{
			// The clipboard is locked by another program; the copy is dropped.
		}
	}

	private static void WriteCards(string fileName, IEnumerable<IContact> contacts)
	{
		var text = new StringBuilder();
		foreach (IContact contact in contacts)
			text.Append(contact.GetCard(new Version(3, 0)).Compose());
		File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
	}

	private static string FileNameOf(string caption)
	{
		string name = new string(caption.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
		return name.Length == 0 ? ContactComposer.UnnamedContactCaption : name;
	}

	/// <summary>
	/// The label of a phone row from its purpose ("WORK", "CELL_2", ...): the known purposes of
	/// the phone menu have their own names, any other is put into the general format. The number
	/// after the last underscore is shown, except 1.
	/// </summary>
	public static string GetPhoneTypeNameFromPurpose(string purpose)
	{
		return GetTypeNameFromPurpose(purpose, p => p switch
		{
			"WORK" => MailClient.Resources.UI.Forms.PurposePhoneWork,
			"FAXWORK" => MailClient.Resources.UI.Forms.PurposePhoneFaxWork,
			"CAR" => MailClient.Resources.UI.Forms.PurposePhoneCar,
			"COMPANY" => MailClient.Resources.UI.Forms.PurposePhoneCompany,
			"HOME" => MailClient.Resources.UI.Forms.PurposePhoneHome,
			"FAXHOME" => MailClient.Resources.UI.Forms.PurposePhoneFaxHome,
			"CELL" or "MOBILE" => MailClient.Resources.UI.Forms.PurposePhoneCell,
			"OTHER" => MailClient.Resources.UI.Forms.PurposePhoneOther,
			"FAXOTHER" or "FAX" => MailClient.Resources.UI.Forms.PurposePhoneFaxOther,
			"PAGER" => MailClient.Resources.UI.Forms.PurposePhonePager,
			"ISDN" => MailClient.Resources.UI.Forms.PurposePhoneIsdn,
			_ => null,
		}, MailClient.Resources.UI.Forms.PurposePhoneGeneral);
	}

	/// <summary>The label of an e-mail row from its purpose ("EMAIL", "WORK_2", ...).</summary>
	public static string GetEmailTypeNameFromPurpose(string purpose)
	{
		return GetTypeNameFromPurpose(purpose, p => p switch
		{
			"EMAIL" or "INTERNET" or "" => MailClient.Resources.UI.Forms.PurposeEmailDefault,
			"WORK" => MailClient.Resources.UI.Forms.PurposeEmailWork,
			"HOME" => MailClient.Resources.UI.Forms.PurposeEmailHome,
			_ => null,
		}, MailClient.Resources.UI.Forms.PurposeEmailGeneral);
	}

	/// <summary>The label of a web-page row from its purpose ("URL", "WORK_2", ...).</summary>
	public static string GetURLTypeNameFromPurpose(string purpose)
	{
		return GetTypeNameFromPurpose(purpose, p => p switch
		{
			"URL" or "WEBPAGE" or "" => MailClient.Resources.UI.Forms.PurposeUrlDefault,
			"WORK" => MailClient.Resources.UI.Forms.PurposeUrlWork,
			"HOME" => MailClient.Resources.UI.Forms.PurposeUrlHome,
			_ => null,
		}, MailClient.Resources.UI.Forms.PurposeUrlGeneral);
	}

	private static string GetTypeNameFromPurpose(string? purpose, Func<string, string?> knownFormat, string generalFormat)
	{
		purpose ??= string.Empty;
		string number = string.Empty;
		int index = purpose.LastIndexOf('_');
		if (index != -1 && index + 1 < purpose.Length && purpose.Substring(index + 1).All(char.IsDigit))
		{
			number = purpose.Substring(index + 1);
			purpose = purpose.Substring(0, index);
		}
		if (number == "1")
			number = string.Empty;

		string? format = knownFormat(purpose.ToUpperInvariant());
		if (format != null)
			return string.Format(format, number).Trim();
		string general = string.Format(generalFormat, purpose.Replace('_', ' ').ToLowerInvariant().FirstLetterUpper());
		return (number.Length == 0 ? general : general + " " + number).Trim();
	}
}
