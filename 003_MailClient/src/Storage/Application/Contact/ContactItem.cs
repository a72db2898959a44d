using MailClient.Accounts.Mail;
using MailClient.Contact;
using MailClient.Storage.Query;
using MailClient.VObject;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A stored contact (or group contact, or chat channel); its values are a ContactComposer kept as the item's data.
/// </summary>
public class ContactItem : StoredItem, IContactRepositoryItem, IContact, ITodoItem, MailClient.UI.Attachments.IAttachmentsItem
{
	/// <summary>The name under which changes of the categories are reported.</summary>
	public const string categoryNames = nameof(categoryNames);

	public ContactItem()
		: this(new ContactComposer())
	{
	}

	public ContactItem(IContact contact)
	{
		Data = contact switch
		{
			ContactItem item => ItemSerializer.Clone(item.Data),
			ContactComposer composer => composer,
			_ => new ContactComposer(contact.Type),
		};
		if (contact is not ContactItem and not ContactComposer)
		{
			ItemSerializer.CopyProperties(contact, Data);
			Data.Categories.AddRange(contact.CategoryNames);
		}
		if (Data.Created == DateTime.MinValue)
			Data.Created = DateTime.UtcNow;
		CategoryNames.UnionWith(Data.Categories);
	}

	/// <summary>The contact's values.</summary>
	[JsonProperty]
	public ContactComposer Data { get; private set; }

	public IContactRepositoryItem DataObject => this;

	void Change(Action<ContactComposer> change, string propertyName)
	{
		change(Data);
		OnPropertyChanged(propertyName);
		Save();
	}

	public string UniqueId => Data.ComponentUid;

	public string ComponentUid => Data.ComponentUid;

	public ContactType Type => Data.Type;

	public ContactName? Name { get => Data.Name; set => Change(d => d.Name = value, nameof(Name)); }

	public string FileAs { get => Data.FileAs; set => Change(d => d.FileAs = value, nameof(FileAs)); }

	public string Comment { get => Data.Comment; set => Change(d => d.Comment = value, nameof(Comment)); }

	public string Organization { get => Data.Organization; set => Change(d => d.Organization = value, nameof(Organization)); }

	public string Title { get => Data.Title; set => Change(d => d.Title = value, nameof(Title)); }

	public string Profession { get => Data.Profession; set => Change(d => d.Profession = value, nameof(Profession)); }

	public string Office { get => Data.Office; set => Change(d => d.Office = value, nameof(Office)); }

	public Gender Gender { get => Data.Gender; set => Change(d => d.Gender = value, nameof(Gender)); }

	public DateTime Birthday { get => Data.Birthday; set => Change(d => d.Birthday = value, nameof(Birthday)); }

	public DateTime Anniversary { get => Data.Anniversary; set => Change(d => d.Anniversary = value, nameof(Anniversary)); }

	public string Department { get => Data.Department; set => Change(d => d.Department = value, nameof(Department)); }

	public string AssistantsName { get => Data.AssistantsName; set => Change(d => d.AssistantsName = value, nameof(AssistantsName)); }

	public string AssistantsPhone { get => Data.AssistantsPhone; set => Change(d => d.AssistantsPhone = value, nameof(AssistantsPhone)); }

	public string ManagersName { get => Data.ManagersName; set => Change(d => d.ManagersName = value, nameof(ManagersName)); }

	public string ManagersPhone { get => Data.ManagersPhone; set => Change(d => d.ManagersPhone = value, nameof(ManagersPhone)); }

	public string ReferredBy { get => Data.ReferredBy; set => Change(d => d.ReferredBy = value, nameof(ReferredBy)); }

	public string Spouse { get => Data.Spouse; set => Change(d => d.Spouse = value, nameof(Spouse)); }

	public string Children { get => Data.Children; set => Change(d => d.Children = value, nameof(Children)); }

	public string Hobbies { get => Data.Hobbies; set => Change(d => d.Hobbies = value, nameof(Hobbies)); }

	public string BankAccount { get => Data.BankAccount; set => Change(d => d.BankAccount = value, nameof(BankAccount)); }

	public ContactClass PrivacyClass { get => Data.PrivacyClass; set => Change(d => d.PrivacyClass = value, nameof(PrivacyClass)); }

	public byte[]? Avatar { get => Data.Avatar; set => Change(d => d.Avatar = value, nameof(Avatar)); }

	public string PrimaryIMGroup { get => Data.PrimaryIMGroup; set => Change(d => d.PrimaryIMGroup = value, nameof(PrimaryIMGroup)); }

	public string Description => Data.Description;

	public IList<ContactEmail> Emails => Data.Emails;

	public IList<ContactTelephone> Telephones => Data.Telephones;

	public ContactAddressList Addresses => Data.Addresses;

	public IList<ContactIM> InstantMessengers => Data.InstantMessengers;

	public IList<ContactHomepage> URIs => Data.URIs;

	public IEnumerable<ContactHomepage> HomePageURLs => Data.HomePageURLs;

	public IEnumerable<ContactHomepage> FreeBusyURIs => Data.FreeBusyURIs;

	public IEnumerable<ContactHomepage> CalendarURIs => Data.CalendarURIs;

	public IEnumerable<ContactHomepage> CalendarRequestURIs => Data.CalendarRequestURIs;

	public IList<string> LanguageList => Data.LanguageList;

	public ICollection<ContactKey> Keys => Data.Keys;

	public IEnumerable<ContactMember> Members => Data.Members;

	IList<string> IContact.CategoryNames => CategoryNames;

	/// <summary>The date that the to-do list shows a contact at: its birthday.</summary>
	public DateTime Due => Data.Birthday;

	// A birthday in the to-do list: the next anniversary, a whole day; it is never completed.
	string ITodoItem.Summary => Caption;

	DateTime ITodoItem.Due
	{
		get
		{
			DateTime birthday = Data.Birthday;
			if (birthday == DateTime.MinValue || birthday == DateTime.MaxValue)
				return DateTime.MinValue;
			DateTime today = DateTime.Today;
			DateTime next = BirthdayIn(birthday, today.Year);
			return next < today ? BirthdayIn(birthday, today.Year + 1) : next;
		}
	}

	DateTime ITodoItem.Date2 => DateTime.MinValue;

	bool ITodoItem.DateOnly => true;

	bool ITodoItem.IsCompleted
	{
		get => false;
		set { }
	}

	System.Drawing.Color ITodoItem.PrimaryCategoryColor => Folder?.GetColor() ?? System.Drawing.Color.Empty;

	/// <summary>The birthday in the given year (28 February for 29 February in other years).</summary>
	private static DateTime BirthdayIn(DateTime birthday, int year)
		=> new DateTime(year, birthday.Month, Math.Min(birthday.Day, DateTime.DaysInMonth(year, birthday.Month)));

	public bool HasAttachments => Data.Attachments.Count > 0;

	public IList<MailClient.Attachments.IAttachment> Attachments => new ContactAttachmentList(Data.Attachments);

	/// <summary>The name the contact is shown by when it has one (the display name, or the file-as text), else null.</summary>
	public string? BaseCaption => Data.BaseCaption;

	public string Caption => BaseCaption ?? PrimaryEmailAddress ?? ContactComposer.UnnamedContactCaption;

	public ContactEmail? PrimaryEmail => Emails.OrderBy(e => e.PreferenceOrder).FirstOrDefault();

	public string? PrimaryEmailAddress => PrimaryEmail?.Email.Address;

	public string? PrimaryEmailDisplayAs => PrimaryEmail?.DisplayAs;

	public ContactIM? PrimaryIM => InstantMessengers.FirstOrDefault();

	/// <summary>When the last chat message with the contact was sent (by either side); DateTime.MinValue when none.</summary>
	public DateTime LastSend => InstantMessengers.Select(im => im.LastMessage ?? DateTime.MinValue).DefaultIfEmpty(DateTime.MinValue).Max();

	/// <summary>Replaces the primary instant messenger (or adds it when there is none).</summary>
	public void UpdatePrimaryIM(ContactIM im)
	{
		Change(d =>
		{
			if (d.InstantMessengers.Count > 0)
				d.InstantMessengers[0] = im;
			else
				d.InstantMessengers.Add(im);
		}, nameof(PrimaryIM));
	}

	/// <summary>What a chat account needs to know of this channel contact.</summary>
	public ChannelInfo GetChannelInfo() => new ChannelInfo
	{
		Uid = ComponentUid,
		Name = Caption,
		IsPrivate = PrivacyClass.Class == StandardContactClass.Private,
	};

	public Card GetCard(Version version) => Data.GetCard(version);

	public ChannelInfo GetChannelInfoOrEmpty() => IsGhost && string.IsNullOrEmpty(ComponentUid) ? ChannelInfo.Empty : GetChannelInfo();

	public MailAccount? GetMailAccount() => Folder?.Account as MailAccount;

	public string GetAccountName() => QueryCondition.GetFieldValue(Account, "Name")?.ToString() ?? string.Empty;

	public override ItemFlags QueryFlags => HasAttachments ? ItemFlags.HasAttachment : ItemFlags.None;

	public override string ToString() => Caption;

	/// <summary>The first e-mail address of the contact with a work purpose ("WORK", "WORK_1", ...); null when none.</summary>
	public string? WorkEmailAddress => Emails.Where(e => PurposeKind(e.Purpose) == "WORK").OrderBy(e => e.PreferenceOrder).FirstOrDefault()?.Email.Address;

	/// <summary>The first mobile number of the contact ("CELL" or "MOBILE"); null when none.</summary>
	public string? MobilePhone => TelephoneOf("CELL") ?? TelephoneOf("MOBILE");

	/// <summary>The first home number of the contact ("HOME_1", ...); null when none.</summary>
	public string? HomePhone => TelephoneOf("HOME");

	/// <summary>The first work number of the contact ("WORK_1", ...); null when none.</summary>
	public string? WorkPhone => TelephoneOf("WORK");

	string? TelephoneOf(string kind) => Telephones.FirstOrDefault(t => PurposeKind(t.Purpose) == kind)?.Telephone;

	/// <summary>The kind of a purpose without its number: "WORK_2" gives "WORK".</summary>
	static string PurposeKind(string? purpose) => (purpose ?? string.Empty).Split('_')[0].ToUpperInvariant();
}
