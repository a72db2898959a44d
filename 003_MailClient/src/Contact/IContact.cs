using MailClient.Storage.Application.Contact;

namespace MailClient.Contact;

/// <summary>A contact (person, distribution list or chat) with everything a vCard can tell of it.</summary>
public interface IContact
{
	ContactType Type { get; }

	/// <summary>The unique id of the contact (vCard UID).</summary>
	string ComponentUid { get; }

	/// <summary>The name shown for the contact.</summary>
	string Caption { get; }

	/// <summary>The name shown for the contact, without additions such as the company.</summary>
	string BaseCaption { get; }

	ContactName Name { get; set; }

	string FileAs { get; set; }

	Gender Gender { get; set; }

	DateTime Birthday { get; set; }

	DateTime Anniversary { get; set; }

	string Title { get; set; }

	string Organization { get; set; }

	string Department { get; set; }

	string Office { get; set; }

	string Profession { get; set; }

	string AssistantsName { get; set; }

	string AssistantsPhone { get; set; }

	string ManagersName { get; set; }

	string ManagersPhone { get; set; }

	string ReferredBy { get; set; }

	string Spouse { get; set; }

	string Children { get; set; }

	string Hobbies { get; set; }

	string BankAccount { get; set; }

	string Comment { get; set; }

	/// <summary>The picture data, null when there is none.</summary>
	byte[]? Avatar { get; set; }

	ContactClass PrivacyClass { get; set; }

	IList<ContactEmail> Emails { get; }

	IList<ContactTelephone> Telephones { get; }

	ContactAddressList Addresses { get; }

	IList<ContactIM> InstantMessengers { get; }

	/// <summary>The chat identity the contact is reached at first; null when it has none.</summary>
	ContactIM? PrimaryIM { get; }

	/// <summary>All web addresses, with their purposes.</summary>
	IList<ContactHomepage> URIs { get; }

	/// <summary>The home pages among <see cref="URIs"/>.</summary>
	IEnumerable<ContactHomepage> HomePageURLs { get; }

	/// <summary>The free/busy addresses (FBURL) among <see cref="URIs"/>.</summary>
	IEnumerable<ContactHomepage> FreeBusyURIs { get; }

	/// <summary>The calendar addresses (CALURI) among <see cref="URIs"/>.</summary>
	IEnumerable<ContactHomepage> CalendarURIs { get; }

	/// <summary>The addresses to send meeting requests to (CALADRURI) among <see cref="URIs"/>.</summary>
	IEnumerable<ContactHomepage> CalendarRequestURIs { get; }

	IList<string> CategoryNames { get; }

	IList<string> LanguageList { get; }

	/// <summary>The keys and certificates of the contact.</summary>
	ICollection<ContactKey> Keys { get; }

	/// <summary>The members of a distribution list.</summary>
	IEnumerable<ContactMember> Members { get; }

	/// <summary>The contact as a vCard of the given version (e.g. 3.0).</summary>
	VObject.Card GetCard(Version version);
}
