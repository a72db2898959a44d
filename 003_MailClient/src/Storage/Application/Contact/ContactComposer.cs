/*
 * Holds every value of one contact as plain settable properties and turns them into a vCard. The
 * long constructors copy the given sequences into new lists and map a null gender to Unspecified,
 * and any member they do not take keeps its initializer. Derived members such as BaseCaption,
 * Caption, PrimaryIM and the URI groups are worked out from the stored lists on each read, never
 * cached. GetCard writes VERSION, UID, FN and N first and then the remaining values in a fixed
 * order, leaving out those that are empty or unset. ContactItem keeps one instance as its Data and
 * forwards its reads and writes to it.
 */
using System.Globalization;
using MailClient.Contact;
using MailClient.VObject;
using MailClient.VObject.Properties;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The values of a contact (a vCard's worth), built up before the contact is stored and kept as a contact item's data.
/// </summary>
[JsonObject(MemberSerialization.OptOut)]
public class ContactComposer : IContact, MailClient.UI.Attachments.IAttachmentsItem
{
	/// <summary>The caption of a contact that has no name.</summary>
	public static string UnnamedContactCaption => "(Unnamed)";

	/// <summary>
	/// Gives an empty contact of type Contact.
	/// </summary>
	public ContactComposer()
		: this(ContactType.Contact)
	{
	}

	/// <summary>
	/// Only the type is set here; every other member keeps its initializer, so strings are empty,
	/// dates are DateTime.MinValue, lists are empty and PrivacyClass is None.
	/// </summary>
	public ContactComposer(ContactType type)
	{
		Type = type;
	}

	/// <summary>
	/// A contact of the values, without initials and salutation.
	/// </summary>
	public ContactComposer(ContactType type, Gender? itemGender, DateTime itemBirthday, ContactName? itemName, string itemFileAs, string itemJobTitle, string itemDepartment,
		string itemCompany, IEnumerable<ContactEmail>? itemEmails, IEnumerable<ContactHomepage>? itemHomepages, IEnumerable<ContactTelephone>? itemTelephones,
		IEnumerable<ContactAddress>? itemAddresses, IEnumerable<ContactIM>? itemIMs, string itemComment, string itemClassType, string itemQuestion, string itemReply,
		IEnumerable<string>? itemCategories, IEnumerable<object>? itemAttachments, IEnumerable<string>? itemTags, byte[]? itemPhotoBlob, string itemRingtone,
		string itemPrefix, string itemFirstName, string itemMiddleName, string itemLastName, string itemSuffix, string itemNickName,
		DateTime itemDateCreated, string itemTitle, string itemProfession, DateTime itemDateRelatedRecordsChanged,
		DateTime itemDateInMotionChanged, string itemTextImportant, string itemTextBusiness, string itemTextPersonal, string itemTextHome,
		string itemTextShopping, string itemTextLater, string itemTextEmp, ContactClass itemPrivacyClass)
		: this(type, itemGender, itemBirthday, itemName, itemFileAs, itemJobTitle, itemDepartment, itemCompany, itemEmails, itemHomepages, itemTelephones,
			itemAddresses, itemIMs, itemComment, itemClassType, itemQuestion, itemReply, itemCategories, itemAttachments, itemTags, itemPhotoBlob, itemRingtone,
			itemPrefix, itemFirstName, itemMiddleName, itemLastName, itemSuffix, itemNickName, itemName?.Initials ?? string.Empty, itemName?.Salutation ?? string.Empty,
			itemDateCreated, itemTitle, itemProfession, itemDateRelatedRecordsChanged, itemDateInMotionChanged, itemTextImportant, itemTextBusiness, itemTextPersonal,
			itemTextHome, itemTextShopping, itemTextLater, itemTextEmp, itemPrivacyClass)
	{
	}

	public ContactComposer(ContactType type, Gender? itemGender, DateTime itemBirthday, ContactName? itemName, string itemFileAs, string itemJobTitle, string itemDepartment,
		string itemCompany, IEnumerable<ContactEmail>? itemEmails, IEnumerable<ContactHomepage>? itemHomepages, IEnumerable<ContactTelephone>? itemTelephones,
		IEnumerable<ContactAddress>? itemAddresses, IEnumerable<ContactIM>? itemIMs, string itemComment, string itemClassType, string itemQuestion, string itemReply,
		IEnumerable<string>? itemCategories, IEnumerable<object>? itemAttachments, IEnumerable<string>? itemTags, byte[]? itemPhotoBlob, string itemRingtone,
		string itemPrefix, string itemFirstName, string itemMiddleName, string itemLastName, string itemSuffix, string itemNickName, string itemInitials,
		string itemSalutation, DateTime itemDateCreated, string itemTitle, string itemProfession, DateTime itemDateRelatedRecordsChanged,
		DateTime itemDateInMotionChanged, string itemTextImportant, string itemTextBusiness, string itemTextPersonal, string itemTextHome,
		string itemTextShopping, string itemTextLater, string itemTextEmp, ContactClass itemPrivacyClass)
		: this(type)
	{
		// A null gender becomes Unspecified, so Gender never has to be checked for null.
		Gender = itemGender ?? MailClient.Contact.Gender.Unspecified;
		Birthday = itemBirthday;
		Name = itemName;
		FileAs = itemFileAs;
		JobTitle = itemJobTitle;
		Department = itemDepartment;
		Organization = itemCompany;
		// ToList copies each sequence, so later changes to the caller's collection do not reach
		// this contact; a null sequence gives an empty list.
		Emails = itemEmails?.ToList() ?? new List<ContactEmail>();
		URIs = itemHomepages?.ToList() ?? new List<ContactHomepage>();
		Telephones = itemTelephones?.ToList() ?? new List<ContactTelephone>();
		Addresses = new ContactAddressList(itemAddresses ?? Enumerable.Empty<ContactAddress>());
		InstantMessengers = itemIMs?.ToList() ?? new List<ContactIM>();
		Comment = itemComment;
		ClassType = itemClassType;
		Question = itemQuestion;
		Reply = itemReply;
		Categories = itemCategories?.ToList() ?? new List<string>();
		Attachments = itemAttachments?.ToList() ?? new List<object>();
		Tags = itemTags?.ToList() ?? new List<string>();
		Avatar = itemPhotoBlob;
		Ringtone = itemRingtone;
		Prefix = itemPrefix;
		FirstName = itemFirstName;
		MiddleName = itemMiddleName;
		LastName = itemLastName;
		Suffix = itemSuffix;
		NickName = itemNickName;
		// Through the shorter overload, Initials and Salutation come from Name, or are empty when
		// Name is null.
		Initials = itemInitials;
		Salutation = itemSalutation;
		// ContactItem replaces a Created of DateTime.MinValue with the current UTC time.
		Created = itemDateCreated;
		Title = itemTitle;
		Profession = itemProfession;
		RelatedRecordsChanged = itemDateRelatedRecordsChanged;
		InMotionChanged = itemDateInMotionChanged;
		TextImportant = itemTextImportant;
		TextBusiness = itemTextBusiness;
		TextPersonal = itemTextPersonal;
		TextHome = itemTextHome;
		TextShopping = itemTextShopping;
		TextLater = itemTextLater;
		TextEmp = itemTextEmp;
		PrivacyClass = itemPrivacyClass;
	}

	public ContactType Type { get; set; }
	public Gender Gender { get; set; }
	public DateTime Birthday { get; set; }
	/// <summary>
	/// No constructor sets Anniversary, so it stays DateTime.MinValue, which GetCard treats as no
	/// date.
	/// </summary>
	public DateTime Anniversary { get; set; }
	public ContactName? Name { get; set; }
	public string FileAs { get; set; } = string.Empty;
	public string JobTitle { get; set; } = string.Empty;
	public string Department { get; set; } = string.Empty;
	public string Organization { get; set; } = string.Empty;
	/// <summary>
	/// The lowest PreferenceOrder is the preferred address; both Caption and GetCard sort by it.
	/// </summary>
	public IList<ContactEmail> Emails { get; set; } = new List<ContactEmail>();
	/// <summary>
	/// This one list holds the web pages and the free/busy and calendar addresses; they are told
	/// apart by the first part of Purpose.
	/// </summary>
	public IList<ContactHomepage> URIs { get; set; } = new List<ContactHomepage>();
	public IList<ContactTelephone> Telephones { get; set; } = new List<ContactTelephone>();
	public ContactAddressList Addresses { get; set; } = new ContactAddressList();
	public IList<ContactIM> InstantMessengers { get; set; } = new List<ContactIM>();
	/// <summary>
	/// Members, Keys and the fields from Office on are not constructor parameters; they start empty
	/// and are filled through their setters.
	/// </summary>
	public List<ContactMember> Members { get; set; } = new List<ContactMember>();
	public ICollection<ContactKey> Keys { get; set; } = new List<ContactKey>();
	public string Comment { get; set; } = string.Empty;
	public string ClassType { get; set; } = string.Empty;
	public string Question { get; set; } = string.Empty;
	public string Reply { get; set; } = string.Empty;
	/// <summary>
	/// ContactItem copies these names into its CategoryNames when it is built.
	/// </summary>
	public List<string> Categories { get; set; } = new List<string>();
	public List<object> Attachments { get; set; } = new List<object>();

	/// <summary>
	/// Each read wraps the same Attachments list, so adding or removing through it changes this
	/// contact, and entries that are not attachments are skipped.
	/// </summary>
	IList<MailClient.Attachments.IAttachment> MailClient.UI.Attachments.IAttachmentsItem.Attachments => new ContactAttachmentList(Attachments);
	public List<string> Tags { get; set; } = new List<string>();
	public byte[]? Avatar { get; set; }
	public string Ringtone { get; set; } = string.Empty;
	/// <summary>
	/// GetCard takes the name parts and nickname from Name, not from these separate properties.
	/// </summary>
	public string Prefix { get; set; } = string.Empty;
	public string FirstName { get; set; } = string.Empty;
	public string MiddleName { get; set; } = string.Empty;
	public string LastName { get; set; } = string.Empty;
	public string Suffix { get; set; } = string.Empty;
	public string NickName { get; set; } = string.Empty;
	public string Initials { get; set; } = string.Empty;
	public string Salutation { get; set; } = string.Empty;
	public DateTime Created { get; set; }
	public string Title { get; set; } = string.Empty;
	public string Profession { get; set; } = string.Empty;
	public DateTime RelatedRecordsChanged { get; set; }
	public DateTime InMotionChanged { get; set; }
	public string TextImportant { get; set; } = string.Empty;
	public string TextBusiness { get; set; } = string.Empty;
	public string TextPersonal { get; set; } = string.Empty;
	public string TextHome { get; set; } = string.Empty;
	public string TextShopping { get; set; } = string.Empty;
	public string TextLater { get; set; } = string.Empty;
	public string TextEmp { get; set; } = string.Empty;
	public ContactClass PrivacyClass { get; set; } = ContactClass.None;
	public string Office { get; set; } = string.Empty;
	public string Description { get; set; } = string.Empty;
	/// <summary>
	/// Each new composer gets a fresh GUID string; it is written as the vCard UID and ContactItem
	/// uses it as UniqueId.
	/// </summary>
	public string ComponentUid { get; set; } = Guid.NewGuid().ToString();
	public string PrimaryIMGroup { get; set; } = string.Empty;
	public string AssistantsName { get; set; } = string.Empty;
	public string AssistantsPhone { get; set; } = string.Empty;
	public string ManagersName { get; set; } = string.Empty;
	public string ManagersPhone { get; set; } = string.Empty;
	public string ReferredBy { get; set; } = string.Empty;
	public string Spouse { get; set; } = string.Empty;
	public string Children { get; set; } = string.Empty;
	public string Hobbies { get; set; } = string.Empty;
	public string BankAccount { get; set; } = string.Empty;
	public IList<string> LanguageList { get; set; } = new List<string>();

	IEnumerable<ContactMember> IContact.Members => Members;

	/// <summary>
	/// Returns the Categories list itself, so names added through IContact end up in Categories.
	/// </summary>
	IList<string> IContact.CategoryNames => Categories;

	/// <summary>
	/// The first messenger counts as the primary one; ContactItem.UpdatePrimaryIM replaces the
	/// entry at index 0.
	/// </summary>
	public ContactIM? PrimaryIM => InstantMessengers.FirstOrDefault();

	public IEnumerable<ContactHomepage> FreeBusyURIs => URIsFor("FBURL");

	public IEnumerable<ContactHomepage> CalendarURIs => URIsFor("CALURI");

	/// <summary>
	/// Purposes are matched by their first part, ignoring case, so "caladruri_2" counts as
	/// CALADRURI.
	/// </summary>
	public IEnumerable<ContactHomepage> CalendarRequestURIs => URIsFor("CALADRURI");

	/// <summary>The web pages: the URIs that are not free/busy or calendar addresses.</summary>
	public IEnumerable<ContactHomepage> HomePageURLs => URIs.Except(FreeBusyURIs).Except(CalendarURIs).Except(CalendarRequestURIs);

	/// <summary>The URIs whose purpose is the given vCard property ("FBURL_1", ...).</summary>
	IEnumerable<ContactHomepage> URIsFor(string property) => URIs.Where(u => u.Purpose.Split('_')[0].Equals(property, StringComparison.OrdinalIgnoreCase));

	/// <summary>The name the contact is shown by when it has one (the display name, or the file-as text), else null.</summary>
	public string? BaseCaption => !string.IsNullOrWhiteSpace(Name?.DisplayName) ? Name!.DisplayName
		: !string.IsNullOrWhiteSpace(FileAs) ? FileAs
		: Name?.ComposeDisplayName() is { Length: > 0 } composed ? composed : null;

	/// <summary>
	/// Falls back to the address with the lowest PreferenceOrder, then to "(Unnamed)". With no name
	/// and emails at preference 100 and 1, the one at 1 is used; OrderBy is stable, so ties keep
	/// their list order.
	/// </summary>
	public string Caption => BaseCaption ?? Emails.OrderBy(e => e.PreferenceOrder).FirstOrDefault()?.Email.Address ?? UnnamedContactCaption;

	/// <summary>The contact as a vCard of the given version (3.0 or 4.0).</summary>
	public Card GetCard(Version version)
	{
		// Properties are added in the order below, and that order is the order of the card.
		var card = new Card();
		var props = card.Properties;
		// Drops null or empty values, so optional properties never appear empty; the value is
		// escaped, but the parameters are not.
		void Text(string name, string? value, params Parameter[] parameters)
		{
			if (!string.IsNullOrEmpty(value))
				props.Add(new TextProperty(name, parameters, TextProperty.Escape(value!)));
		}
		// Each part is escaped on its own and a null part becomes empty, so the positions hold:
		// Structured("Last", "First", null) gives "Last;First;".
		string Structured(params string?[] parts) => string.Join(";", parts.Select(p => TextProperty.Escape(p ?? string.Empty)));
		// Gives a single TYPE parameter, or none for a null or empty kind.
		Parameter[] TypeOf(string? kind) => string.IsNullOrEmpty(kind) ? Array.Empty<Parameter>() : new[] { new Parameter("TYPE", kind!) };

		// ToString(2) keeps major and minor only, so a Version of 4.0.1 is written as "4.0".
		props.Add(new TextProperty("VERSION", version.ToString(2)));
		Text("UID", ComponentUid);
		// FN is always written, because Caption always falls back to "(Unnamed)".
		props.Add(new TextProperty("FN", Caption));
		// A null Name is replaced by an empty one, so N is still written, with every part empty.
		var name = Name ?? new ContactName();
		props.Add(new Property("N", null, Structured(name.LastName, name.FirstName, name.MiddleName, name.Prefix, name.Suffix)));
		Text("NICKNAME", name.NickName);
		// Distribution lists and group contacts are marked as groups; other types get no KIND.
		if (Type is ContactType.Distribution or ContactType.GroupContact)
			props.Add(new TextProperty("KIND", "group"));
		// ORG holds organization and then department, so a department alone gives ";Sales".
		if (!string.IsNullOrEmpty(Organization) || !string.IsNullOrEmpty(Department))
			props.Add(new Property("ORG", null, Structured(Organization, Department)));
		Text("TITLE", Title);
		Text("ROLE", Profession);
		// MinValue and MaxValue both mean no birthday; 5 March 1990 is written as "19900305".
		if (Birthday != DateTime.MinValue && Birthday != DateTime.MaxValue)
			props.Add(new Property("BDAY", null, Birthday.ToString("yyyyMMdd", CultureInfo.InvariantCulture)));
		if (Anniversary != DateTime.MinValue && Anniversary != DateTime.MaxValue)
			props.Add(new Property("ANNIVERSARY", null, Anniversary.ToString("yyyyMMdd", CultureInfo.InvariantCulture)));
		// Addresses are written from most to least preferred, and only those with PreferenceOrder
		// 1 or less get TYPE=PREF.
		foreach (var email in Emails.OrderBy(e => e.PreferenceOrder))
			Text("EMAIL", email.Email.Address, TypeOf(email.PreferenceOrder <= 1 ? "PREF" : null));
		foreach (var telephone in Telephones)
			Text("TEL", telephone.Telephone, TypeOf(telephone.Kind));
		// ADR has seven parts; the post-office box and extended parts stay empty and County fills
		// the region part. The TYPE comes from the purpose without its number, so "HOME_1" gives
		// HOME, and an empty purpose gives no TYPE.
		foreach (var address in Addresses)
			props.Add(new Property("ADR", TypeOf(address.Purpose.Split('_')[0]), Structured(null, null, address.Street, address.City, address.County, address.Zip, address.Country)));
		// Each URI goes under exactly one property name, because HomePageURLs leaves out the three
		// address groups.
		foreach (var uri in HomePageURLs)
			props.Add(new UriProperty("URL", null, uri.Url));
		foreach (var uri in FreeBusyURIs)
			props.Add(new UriProperty("FBURL", null, uri.Url));
		foreach (var uri in CalendarURIs)
			props.Add(new UriProperty("CALURI", null, uri.Url));
		foreach (var uri in CalendarRequestURIs)
			props.Add(new UriProperty("CALADRURI", null, uri.Url));
		// Members without an e-mail address are left out, and the rest become mailto: URIs.
		foreach (var member in Members.Where(m => !string.IsNullOrEmpty(m.Email)))
			props.Add(new UriProperty("MEMBER", null, "mailto:" + member.Email));
		Text("NOTE", Comment);
		// Each name is escaped on its own before the names are joined with commas.
		if (Categories.Count > 0)
			props.Add(new TextProperty("CATEGORIES", null, string.Join(",", Categories.Select(TextProperty.Escape))));
		// Only Private and Public are written, as "PRIVATE" or "PUBLIC"; None, custom and other
		// classes give no CLASS.
		if (PrivacyClass.Class is StandardContactClass.Private or StandardContactClass.Public)
			props.Add(new TextProperty("CLASS", PrivacyClass.ToString()));
		return card;
	}
}
