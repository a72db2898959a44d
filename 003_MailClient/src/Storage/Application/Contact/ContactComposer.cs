using MailClient.Contact;
using MailClient.UI;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The values of a contact (a vCard's worth), built up before the contact is stored and kept as a contact item's data.
/// </summary>
[JsonObject(MemberSerialization.OptOut)]
public class ContactComposer : IContact
{
	/// <summary>The caption of a contact that has no name.</summary>
	public static string UnnamedContactCaption => "(Unnamed)";

	public ContactComposer()
		: this(ContactType.Contact)
	{
	}

	public ContactComposer(ContactType type)
	{
		Type = type;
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
		Gender = itemGender;
		Birthday = itemBirthday;
		Name = itemName;
		FileAs = itemFileAs;
		JobTitle = itemJobTitle;
		Department = itemDepartment;
		Organization = itemCompany;
		Emails = itemEmails?.ToList() ?? new List<ContactEmail>();
		URIs = itemHomepages?.ToList() ?? new List<ContactHomepage>();
		Telephones = itemTelephones?.ToList() ?? new List<ContactTelephone>();
		Addresses = itemAddresses?.ToList() ?? new List<ContactAddress>();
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
		Initials = itemInitials;
		Salutation = itemSalutation;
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
	public Gender? Gender { get; set; }
	public DateTime Birthday { get; set; }
	public ContactName? Name { get; set; }
	public string FileAs { get; set; } = string.Empty;
	public string JobTitle { get; set; } = string.Empty;
	public string Department { get; set; } = string.Empty;
	public string Organization { get; set; } = string.Empty;
	public List<ContactEmail> Emails { get; set; } = new List<ContactEmail>();
	public List<ContactHomepage> URIs { get; set; } = new List<ContactHomepage>();
	public List<ContactTelephone> Telephones { get; set; } = new List<ContactTelephone>();
	public List<ContactAddress> Addresses { get; set; } = new List<ContactAddress>();
	public List<ContactIM> InstantMessengers { get; set; } = new List<ContactIM>();
	public List<ContactMember> Members { get; set; } = new List<ContactMember>();
	public string Comment { get; set; } = string.Empty;
	public string ClassType { get; set; } = string.Empty;
	public string Question { get; set; } = string.Empty;
	public string Reply { get; set; } = string.Empty;
	public List<string> Categories { get; set; } = new List<string>();
	public List<object> Attachments { get; set; } = new List<object>();
	public List<string> Tags { get; set; } = new List<string>();
	public byte[]? Avatar { get; set; }
	public string Ringtone { get; set; } = string.Empty;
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
	public List<string> LanguageList { get; set; } = new List<string>();
}
