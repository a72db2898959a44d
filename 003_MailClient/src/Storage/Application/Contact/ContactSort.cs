using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The fields that views of these items sort by.
/// </summary>
public static class ContactSort
{
	public static readonly SortField Account = new SortField("Account");

	public static readonly SortField AIM = new SortField("AIM");

	public static readonly SortField Anniversary = new SortField("Anniversary");

	public static readonly SortField AssistantsName = new SortField("AssistantsName");

	public static readonly SortField AssistantsPhone = new SortField("AssistantsPhone");

	public static readonly SortField BankAccount = new SortField("BankAccount");

	public static readonly SortField CalendarRequestURI = new SortField("CalendarRequestURI");

	public static readonly SortField CalendarURI = new SortField("CalendarURI");

	public static readonly SortField Caption = new SortField("Caption");

	public static readonly SortField CarPhone = new SortField("CarPhone");

	public static readonly SortField Children = new SortField("Children");

	public static readonly SortField Comment = new SortField("Comment");

	public static readonly SortField CompanyPhone = new SortField("CompanyPhone");

	public static readonly SortField Created = new SortField("Created");

	public static readonly SortField Department = new SortField("Department");

	public static readonly SortField DisplayName = new SortField("DisplayName");

	public static readonly SortField Email1Address = new SortField("Email1Address");

	public static readonly SortField Email1DisplayAs = new SortField("Email1DisplayAs");

	public static readonly SortField Email2Address = new SortField("Email2Address");

	public static readonly SortField Email2DisplayAs = new SortField("Email2DisplayAs");

	public static readonly SortField Email3Address = new SortField("Email3Address");

	public static readonly SortField Email3DisplayAs = new SortField("Email3DisplayAs");

	public static readonly SortField Fax = new SortField("Fax");

	public static readonly SortField FileAs = new SortField("FileAs");

	public static readonly SortField FirstName = new SortField("FirstName");

	public static readonly SortField Folder = new SortField("Folder");

	public static readonly SortField FreeBusyURL = new SortField("FreeBusyURL");

	public static readonly SortField GaduGadu = new SortField("GaduGadu");

	public static readonly SortField Gender = new SortField("Gender");

	public static readonly SortField GoogleTalk = new SortField("GoogleTalk");

	public static readonly SortField HasAttachments = new SortField("HasAttachments");

	public static readonly SortField Hobbies = new SortField("Hobbies");

	public static readonly SortField HomeAddressCity = new SortField("HomeAddressCity");

	public static readonly SortField HomeAddressCountry = new SortField("HomeAddressCountry");

	public static readonly SortField HomeAddressCounty = new SortField("HomeAddressCounty");

	public static readonly SortField HomeAddressMailingName = new SortField("HomeAddressMailingName");

	public static readonly SortField HomeAddressStreet = new SortField("HomeAddressStreet");

	public static readonly SortField HomeAddressZip = new SortField("HomeAddressZip");

	public static readonly SortField HomeFax = new SortField("HomeFax");

	public static readonly SortField HomePhone = new SortField("HomePhone");

	public static readonly SortField HomePhone2 = new SortField("HomePhone2");

	public static readonly SortField IRC = new SortField("IRC");

	public static readonly SortField Jabber = new SortField("Jabber");

	public static readonly SortField Languages = new SortField("Languages");

	public static readonly SortField LastName = new SortField("LastName");

	public static readonly SortField MiddleName = new SortField("MiddleName");

	public static readonly SortField MobilePhone = new SortField("MobilePhone");

	public static readonly SortField MSN = new SortField("MSN");

	public static readonly SortField NickName = new SortField("NickName");

	public static readonly SortField Office = new SortField("Office");

	public static readonly SortField Organization = new SortField("Organization");

	public static readonly SortField OtherAddressCity = new SortField("OtherAddressCity");

	public static readonly SortField OtherAddressCountry = new SortField("OtherAddressCountry");

	public static readonly SortField OtherAddressCounty = new SortField("OtherAddressCounty");

	public static readonly SortField OtherAddressMailingName = new SortField("OtherAddressMailingName");

	public static readonly SortField OtherAddressStreet = new SortField("OtherAddressStreet");

	public static readonly SortField OtherAddressZip = new SortField("OtherAddressZip");

	public static readonly SortField OtherIM = new SortField("OtherIM");

	public static readonly SortField OtherPhone = new SortField("OtherPhone");

	public static readonly SortField Prefix = new SortField("Prefix");

	public static readonly SortField Profession = new SortField("Profession");

	public static readonly SortField ReferredBy = new SortField("ReferredBy");

	public static readonly SortField Salutation = new SortField("Salutation");

	public static readonly SortField Skype = new SortField("Skype");

	public static readonly SortField Spouse = new SortField("Spouse");

	public static readonly SortField Suffix = new SortField("Suffix");

	public static readonly SortField Title = new SortField("Title");

	public static readonly SortField Type = new SortField("Type");

	public static readonly SortField Updated = new SortField("Updated");

	public static readonly SortField WebPage = new SortField("WebPage");

	public static readonly SortField WebPage2 = new SortField("WebPage2");

	public static readonly SortField WebPage3 = new SortField("WebPage3");

	public static readonly SortField WorkAddressCity = new SortField("WorkAddressCity");

	public static readonly SortField WorkAddressCountry = new SortField("WorkAddressCountry");

	public static readonly SortField WorkAddressCounty = new SortField("WorkAddressCounty");

	public static readonly SortField WorkAddressMailingName = new SortField("WorkAddressMailingName");

	public static readonly SortField WorkAddressStreet = new SortField("WorkAddressStreet");

	public static readonly SortField WorkAddressZip = new SortField("WorkAddressZip");

	public static readonly SortField WorkPhone = new SortField("WorkPhone");

	public static readonly SortField WorkPhone2 = new SortField("WorkPhone2");

	public static readonly SortField Yahoo = new SortField("Yahoo");
	public static readonly SortField TodoGroup = SortFields.TodoGroup("TodoGroup");

	/// <summary>Sorts contacts by the next birthday on or after the given day.</summary>
	public static SortField GetBirthdaySortfield(DateTime today) => new SortField("Birthday", item =>
		QueryCondition.GetFieldValue(item, "Due") is DateTime date && date != DateTime.MinValue ? GetNextDate(today, date) : DateTime.MaxValue);

	/// <summary>The next anniversary of a date on or after the given day (MinValue stays MinValue).</summary>
	public static DateTime GetNextDate(DateTime today, DateTime date)
	{
		if (date == DateTime.MinValue || date == DateTime.MaxValue)
			return date;
		int year = today.Year;
		DateTime Anniversary(int y) => new DateTime(y, date.Month, Math.Min(date.Day, DateTime.DaysInMonth(y, date.Month)));
		var next = Anniversary(year);
		return next < today.Date ? Anniversary(year + 1) : next;
	}

	/// <summary>Sorts by the first category name, as the given function localizes it.</summary>
	public static SortField GetCategorySort(Func<string, string> localize) => SortFields.Category(localize);
}
