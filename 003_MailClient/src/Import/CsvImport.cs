/*
 * Imports contacts from a CSV file into the target's contact folder. LoadCsvFile parses the file
 * and keeps the result, so Import reuses the same parse the wizard mapped its columns on and loads
 * the file itself only when none is kept. Each record's values are looked up by wizard field name,
 * and CreateContact turns them into a composed contact with name, file-as, gender, birthday,
 * emails, phones, addresses, web pages and categories before it is added. Progress counts every
 * record, including those that yield no values.
 */
using System.Globalization;
using System.Text;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Forms;

namespace MailClient.Import;

/// <summary>
/// Imports contacts from a CSV file: <see cref="LoadCsvFile"/> reads it for the wizard, which
/// assigns contact fields to its columns; every record then becomes a contact in the target's
/// contact folder, its values going to the fields their columns were given.
/// </summary>
public class CsvImport : Importer
{
	private readonly string path;
	private readonly char? delimiter;
	private CsvFile? file;

	/// <param name="autoDetectDelimiter">True: the delimiter (comma, semicolon or tab) is found from the first line.</param>
	public CsvImport(string path, bool autoDetectDelimiter)
	{
		this.path = path;
		// Without auto-detection the delimiter is fixed to a comma; null leaves the choice to
		// CsvFile.Load.
		delimiter = autoDetectDelimiter ? null : ',';
	}

	public CsvImport(string path, char delimiter)
	{
		this.path = path;
		this.delimiter = delimiter;
	}

	/// <summary>Reads the file; null when it cannot be read or holds no lines.</summary>
	public CsvFile? LoadCsvFile()
	{
		try
		{
			file = CsvFile.Load(path, delimiter);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
		{
			file = null;
		}
		if (file != null && file.Lines.Count == 0)
			file = null;
		return file;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		// A file kept from an earlier LoadCsvFile call is reused as it is, so later changes to the
		// file on disk are not seen.
		var csv = file ?? LoadCsvFile();
		if (csv == null)
			return;

		Folder folder = target.GetTargetFolder(FolderType.Contact);
		if (folder == null)
			return;

		var records = csv.Records;
		for (int i = 0; i < records.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var fields = csv.GetRecordFields(records[i]);
			// A record with no mapped values adds no contact, but the progress below still counts
			// it.
			if (fields.Count > 0)
			{
				var contact = CreateContact(fields);
				progress.SetStatus(contact.FileAs);
				folder.ContactItems.Add(new ContactItem(contact));
			}
			progress.SetProgress(i + 1, records.Count);
		}
	}

	/// <summary>A contact from the values of a record by the field names of the import wizard.</summary>
	private static ContactComposer CreateContact(ILookup<string, string> fields)
	{
		// A field with no column, or with no value, gives an empty string; only the first of
		// several values is used.
		string First(string field) => fields[field].FirstOrDefault() ?? string.Empty;

		var contact = new ContactComposer
		{
			Prefix = First("Prefix"),
			FirstName = First("FirstName"),
			MiddleName = First("MiddleName"),
			LastName = First("LastName"),
			Suffix = First("Suffix"),
			NickName = First("Nickname"),
			JobTitle = First("JobTitle"),
			Organization = First("Company"),
			Comment = string.Join(Environment.NewLine, fields["Notes"]),
		};

		string displayName = First("DisplayName");
		// With no display name column, one is joined from the non-empty name parts: for example
		// Prefix "Dr.", FirstName "Ann" and LastName "Lee" give "Dr. Ann Lee".
		if (displayName.Length == 0)
			displayName = string.Join(" ", new[] { contact.Prefix, contact.FirstName, contact.MiddleName, contact.LastName, contact.Suffix }.Where(s => s.Length > 0));
		contact.Name = new ContactName(contact.Prefix, contact.FirstName, contact.MiddleName, contact.LastName, contact.Suffix, displayName, contact.NickName, string.Empty, string.Empty);

		string fileAs = First("FileAs");
		// File-as falls back to the display name, then the company, then the first Email value
		// exactly as written.
		if (fileAs.Length == 0)
			fileAs = displayName.Length > 0 ? displayName : First("Company");
		if (fileAs.Length == 0)
			fileAs = First("Email");
		contact.FileAs = fileAs;

		string gender = First("Gender");
		// Gender is read from the first letter only, ignoring case: m is male, f or w is female,
		// and anything else leaves it unset.
		if (gender.StartsWith("m", StringComparison.OrdinalIgnoreCase))
			contact.Gender = Gender.Male;
		else if (gender.StartsWith("f", StringComparison.OrdinalIgnoreCase) || gender.StartsWith("w", StringComparison.OrdinalIgnoreCase))
			contact.Gender = Gender.Female;

		// The birthday is tried in the current culture first and in the invariant culture second;
		// only the date part is kept.
		if (DateTime.TryParse(First("Birthday"), CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime birthday)
			|| DateTime.TryParse(First("Birthday"), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out birthday))
			contact.Birthday = birthday.Date;

		string displayAs = First("EmailDisplayAs");
		// Each Email value may hold several addresses split by semicolon or comma. Addresses that
		// fail to parse are dropped, the first one added gets 1 and every later one gets 100.
		foreach (string value in fields["Email"])
		{
			foreach (string address in value.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (MailAddress.TryCreate(address.Trim(), out MailAddress email))
					contact.Emails.Add(new ContactEmail(email, "EMAIL", displayAs, contact.Emails.Count == 0 ? 1 : 100));
			}
		}

		AddPhones(contact, fields["Phone"], "OTHER");
		AddPhones(contact, fields["MobilePhone"], "CELL");
		AddPhones(contact, fields["HomePhone"], "HOME");
		AddPhones(contact, fields["WorkPhone"], "WORK");
		AddPhones(contact, fields["Fax"], "FAXOTHER");
		AddPhones(contact, fields["HomeFax"], "FAXHOME");
		AddPhones(contact, fields["WorkFax"], "FAXWORK");

		AddAddress(contact, fields, "Address", "OTHER");
		AddAddress(contact, fields, "HomeAddress", "HOME");
		AddAddress(contact, fields, "WorkAddress", "WORK");

		foreach (string url in fields["Webpage"])
			contact.URIs.Add(new ContactHomepage(url, string.Empty, string.Empty));
		foreach (string url in fields["Freebusy"])
			contact.URIs.Add(new ContactHomepage(url, "FREEBUSY", string.Empty));

		foreach (string value in fields["Tag"])
		{
			foreach (string tag in value.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
				contact.Categories.Add(tag.Trim());
		}

		return contact;
	}

	private static void AddPhones(ContactComposer contact, IEnumerable<string> values, string purpose)
	{
		foreach (string value in values)
			contact.Telephones.Add(new ContactTelephone(string.Empty, value, string.Empty, purpose, string.Empty));
	}

	/// <summary>
	/// An address from a whole-address column (e.g. "HomeAddress") and/or its part columns
	/// ("HomeAddressStreet", "...City", "...Zip", "...State", "...Country").
	/// </summary>
	private static void AddAddress(ContactComposer contact, ILookup<string, string> fields, string field, string purpose)
	{
		string Part(string name) => fields[field + name].FirstOrDefault() ?? string.Empty;

		string formatted = fields[field].FirstOrDefault() ?? string.Empty;
		string street = Part("Street"), city = Part("City"), zip = Part("Zip"), state = Part("State"), country = Part("Country");
		// No address is added when the whole-address column and all five part columns are empty.
		if (formatted.Length == 0 && street.Length == 0 && city.Length == 0 && zip.Length == 0 && state.Length == 0 && country.Length == 0)
			return;

		if (formatted.Length == 0)
		{
			var text = new StringBuilder();
			if (street.Length > 0)
				text.AppendLine(street);
			// For example, street "Main St 1", zip "12345", city "Town", state "ST" and country
			// "Land" give the lines "Main St 1", "12345 Town, ST" and "Land".
			string line = string.Join(" ", new[] { zip, city }.Where(s => s.Length > 0));
			if (state.Length > 0)
				line = line.Length > 0 ? line + ", " + state : state;
			if (line.Length > 0)
				text.AppendLine(line);
			if (country.Length > 0)
				text.Append(country);
			formatted = text.ToString().Trim();
		}
		contact.Addresses.Add(new ContactAddress(formatted, street, city, state, country, zip, purpose, string.Empty, string.Empty));
	}
}
