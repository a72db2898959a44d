/*
 * Builds a list of vCard files, each paired with its folder path relative to the chosen root, then
 * reads the cards of each file in turn. Every card with properties is mapped to a ContactComposer
 * and added to the target's contact folder for that file. Progress advances once per file. The
 * mapping reads properties by name, splits structured values on unescaped separators and derives a
 * display name and file-as text when the card lacks them.
 */
using System.Globalization;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.VObject;
using MailClient.VObject.Properties;

namespace MailClient.Import;

/// <summary>
/// Imports contacts from vCard files (.vcf, one or more cards each): the files of a folder (or the
/// one file the path names), with its subfolders when asked; with the directory structure kept,
/// every subfolder becomes a contact folder below the target folder.
/// </summary>
public class VcfImport : Importer
{
	private readonly string path;
	private readonly bool includeSubfolders;
	private readonly bool preserveDirectoryStructure;
	/// <summary>
	/// Set only by the list constructor; in that case path is empty and both options are false.
	/// </summary>
	private readonly IReadOnlyList<string>? files;

	public VcfImport(string path, bool includeSubfolders, bool preserveDirectoryStructure)
	{
		this.path = path;
		this.includeSubfolders = includeSubfolders;
		this.preserveDirectoryStructure = preserveDirectoryStructure;
	}

	/// <summary>Imports these vCard files into the target folder.</summary>
	public VcfImport(IEnumerable<string> files)
	{
		this.path = string.Empty;
		this.files = files.ToList();
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		var work = new List<(string File, string[] SourcePath)>();
		// An explicit list comes first, then a single file, then a folder. When none applies, the
		// work list stays empty and nothing is imported.
		if (files != null)
			work.AddRange(files.Select(f => (f, Array.Empty<string>())));
		else if (File.Exists(path))
			work.Add((path, Array.Empty<string>()));
		else if (Directory.Exists(path))
			Collect(path, Array.Empty<string>(), work);

		for (int i = 0; i < work.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var (file, sourcePath) = work[i];
			progress.SetStatus(Path.GetFileName(file));

			// For example, root/A/B/x.vcf carries the source path [A, B]. Without
			// preserveDirectoryStructure, every file goes to the root target folder. When the
			// folder is null the file is skipped, but progress still advances.
			Folder folder = target.GetTargetFolder(FolderType.Contact, preserveDirectoryStructure ? sourcePath : Array.Empty<string>());
			if (folder != null)
			{
				using var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
				using var reader = new CardReader(stream);
				while (!reader.EndOfStream)
				{
					cancellationToken.ThrowIfCancellationRequested();
					var card = new Card();
					try
					{
						reader.LoadCard(card);
					}
					catch (FormatException)
					{
						// A malformed card ends the reading of this file. Cards already added are
						// kept, and the next file is still read.
						break;
					}
					// Cards that yielded no properties are not added.
					if (card.Properties.Count > 0)
						folder.ContactItems.Add(new ContactItem(CreateContact(card)));
				}
			}
			progress.SetProgress(i + 1, work.Count);
		}
	}

	private void Collect(string folder, string[] sourcePath, List<(string File, string[] SourcePath)> work)
	{
		// A folder's files come before its subfolders, each sorted ignoring case, so the order is
		// depth-first and repeatable.
		foreach (var file in Directory.EnumerateFiles(folder, "*.vcf").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			work.Add((file, sourcePath));
		if (!includeSubfolders)
			return;
		foreach (var sub in Directory.EnumerateDirectories(folder).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
			Collect(sub, sourcePath.Concat(new[] { Path.GetFileName(sub) }).ToArray(), work);
	}

	/// <summary>The contact a card describes (the reverse of <see cref="ContactComposer.GetCard"/>).</summary>
	private static ContactComposer CreateContact(Card card)
	{
		var contact = new ContactComposer();
		string Text(Property p) => TextProperty.Unescape(p.RawValue);
		// Returns the first TYPE token other than PREF, INTERNET or VOICE, upper-cased. For
		// example, "INTERNET,HOME" gives HOME, while a lone "pref" gives null so the caller's
		// default applies.
		string? Type(Property p) => p.GetParameter("TYPE")?.Split(',').Select(t => t.Trim().ToUpperInvariant()).FirstOrDefault(t => t.Length > 0 && t != "PREF" && t != "INTERNET" && t != "VOICE");
		// A preferred email gets priority 1, others 100.
		bool Preferred(Property p) => (p.GetParameter("TYPE") ?? string.Empty).IndexOf("PREF", StringComparison.OrdinalIgnoreCase) >= 0 || p.GetParameter("PREF") != null;

		string displayName = string.Empty;
		foreach (var property in card.Properties)
		{
			// Names are matched ignoring case and unknown ones are ignored. Repeated single-valued
			// properties overwrite, so the last one wins.
			switch (property.Name.ToUpperInvariant())
			{
				case "UID":
					contact.ComponentUid = Text(property);
					break;
				case "FN":
					displayName = Text(property);
					break;
				case "N":
					// Parts are read in the order last;first;middle;prefix;suffix. "Last;First"
					// leaves the other three empty.
					var n = Structured(property.RawValue);
					contact.LastName = Part(n, 0);
					contact.FirstName = Part(n, 1);
					contact.MiddleName = Part(n, 2);
					contact.Prefix = Part(n, 3);
					contact.Suffix = Part(n, 4);
					break;
				case "NICKNAME":
					contact.NickName = Text(property);
					break;
				case "ORG":
					var org = Structured(property.RawValue);
					contact.Organization = Part(org, 0);
					contact.Department = Part(org, 1);
					break;
				case "TITLE":
					contact.Title = Text(property);
					contact.JobTitle = contact.Title;
					break;
				case "ROLE":
					contact.Profession = Text(property);
					break;
				case "BDAY":
					// Dates that cannot be parsed are ignored.
					if (TryParseDate(Text(property), out var birthday))
						contact.Birthday = birthday;
					break;
				case "ANNIVERSARY":
					if (TryParseDate(Text(property), out var anniversary))
						contact.Anniversary = anniversary;
					break;
				case "EMAIL":
					// Emails that fail to parse are dropped.
					if (MailAddress.TryCreate(Text(property).Trim(), out MailAddress email))
						contact.Emails.Add(new ContactEmail(email, Type(property) ?? "EMAIL", string.Empty, Preferred(property) ? 1 : 100));
					break;
				case "TEL":
					contact.Telephones.Add(new ContactTelephone(string.Empty, Text(property), string.Empty, Type(property) ?? "OTHER", string.Empty));
					break;
				case "ADR":
					var adr = Structured(property.RawValue);
					string street = Part(adr, 2), city = Part(adr, 3), region = Part(adr, 4), zip = Part(adr, 5), country = Part(adr, 6);
					// Without LABEL, the text is street, "zip city", region and country on
					// separate lines, with empties dropped. For example, ";;Main
					// 1;Town;;12345;Land" gives "Main 1", "12345 Town", "Land". The first two ADR
					// parts are not read.
					string formatted = property.GetParameter("LABEL") ?? string.Join(Environment.NewLine, new[] { street, string.Join(" ", new[] { zip, city }.Where(s => s.Length > 0)), region, country }.Where(s => s.Length > 0));
					contact.Addresses.Add(new ContactAddress(formatted, street, city, region, country, zip, Type(property) ?? "OTHER", string.Empty, string.Empty));
					break;
				case "URL":
					contact.URIs.Add(new ContactHomepage(Text(property), string.Empty, string.Empty));
					break;
				case "FBURL":
					contact.URIs.Add(new ContactHomepage(Text(property), "FBURL", string.Empty));
					break;
				case "CALURI":
					contact.URIs.Add(new ContactHomepage(Text(property), "CALURI", string.Empty));
					break;
				case "CALADRURI":
					contact.URIs.Add(new ContactHomepage(Text(property), "CALADRURI", string.Empty));
					break;
				case "NOTE":
					contact.Comment = Text(property);
					break;
				case "CATEGORIES":
					// Splits on unescaped commas, then unescapes, trims and drops empty entries.
					contact.Categories.AddRange(SplitUnescaped(property.RawValue, ',').Select(TextProperty.Unescape).Select(c => c.Trim()).Where(c => c.Length > 0));
					break;
			}
		}

		if (displayName.Length == 0)
			displayName = string.Join(" ", new[] { contact.Prefix, contact.FirstName, contact.MiddleName, contact.LastName, contact.Suffix }.Where(s => s.Length > 0));
		contact.Name = new ContactName(contact.Prefix, contact.FirstName, contact.MiddleName, contact.LastName, contact.Suffix, displayName, contact.NickName, string.Empty, string.Empty);
		// The file-as text is the display name, else the organization, else the first email
		// address, else empty.
		contact.FileAs = displayName.Length > 0 ? displayName : contact.Organization.Length > 0 ? contact.Organization : contact.Emails.FirstOrDefault()?.Email.Address ?? string.Empty;
		return contact;
	}

	/// <summary>
	/// An index past the end yields an empty string, so short structured values are safe to read.
	/// </summary>
	private static string Part(string[] parts, int index) => index < parts.Length ? parts[index] : string.Empty;

	/// <summary>The parts of a structured value (separated by unescaped ';'), each unescaped.</summary>
	private static string[] Structured(string raw) => SplitUnescaped(raw, ';').Select(TextProperty.Unescape).ToArray();

	/// <summary>
	/// Always yields at least one segment; an empty input gives one empty string. For example,
	/// a\;b;c gives "a\;b" and "c", and the escapes are kept for the caller to unescape.
	/// </summary>
	private static IEnumerable<string> SplitUnescaped(string raw, char separator)
	{
		int start = 0;
		for (int i = 0; i < raw.Length; i++)
		{
			if (raw[i] == '\\')
			{
				// Skipping the escaped character keeps an escaped separator from splitting. A
				// trailing backslash just ends the loop.
				i++;
				continue;
			}
			if (raw[i] == separator)
			{
				yield return raw.Substring(start, i - start);
				start = i + 1;
			}
		}
		yield return raw.Substring(start);
	}

	/// <summary>A date of the forms vCard uses: 19850412, 1985-04-12, with or without a time.</summary>
	private static bool TryParseDate(string value, out DateTime date)
	{
		value = value.Trim();
		int t = value.IndexOf('T');
		// A time part is cut at the first 'T' past index 0, so 19850412T120000 becomes 19850412.
		if (t > 0)
			value = value.Substring(0, t);
		return DateTime.TryParseExact(value, new[] { "yyyyMMdd", "yyyy-MM-dd", "--MMdd", "--MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
	}
}
