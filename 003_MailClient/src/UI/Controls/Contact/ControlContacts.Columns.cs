namespace MailClient.UI.Controls.Contact;

/// <summary>
/// The names of the contact list's columns (the keys of the column settings).
/// </summary>
public partial class ControlContacts
{
	public const string AccountColumnName = "Account";
	public const string AttachmentColumnName = "Attachment";
	public const string CarPhoneColumnName = "CarPhone";
	public const string CommentColumnName = "Comment";
	public const string CompanyColumnName = "Company";
	public const string CompanyPhoneColumnName = "CompanyPhone";
	public const string DepartmentColumnName = "Department";
	public const string DetailColumnName = "Detail";
	public const string Email2ColumnName = "Email2";
	public const string Email2DisplayAsColumnName = "Email2DisplayAs";
	public const string Email3ColumnName = "Email3";
	public const string Email3DisplayAsColumnName = "Email3DisplayAs";
	public const string EmailColumnName = "Email";
	public const string EmailDisplayAsColumnName = "EmailDisplayAs";
	public const string FaxColumnName = "Fax";
	public const string FileAsColumnName = "FileAs";
	public const string FullNameColumnName = "FullName";
	public const string GivenNameColumn = "GivenName";
	public const string HobbiesColumnName = "Hobbies";
	public const string HomeAddressCityColumnName = "HomeAddressCity";
	public const string HomeAddressCountryColumnName = "HomeAddressCountry";
	public const string HomeAddressCountyColumnName = "HomeAddressCounty";
	public const string HomeAddressStreetColumnName = "HomeAddressStreet";
	public const string HomeAddressZipColumnName = "HomeAddressZip";
	public const string HomeFaxColumnName = "HomeFax";
	public const string HomePhone2ColumnName = "HomePhone2";
	public const string HomePhoneColumnName = "HomePhone";
	public const string IMAIMColumnName = "IMAIM";
	public const string IMGaduGaduColumnName = "IMGaduGadu";
	public const string IMGoogleTalkColumnName = "IMGoogleTalk";
	public const string IMIRCColumnName = "IMIRC";
	public const string IMJabberColumnName = "IMJabber";
	public const string IMMSNColumnName = "IMMSN";
	public const string IMOtherIMColumnName = "IMOtherIM";
	public const string IMSkypeColumnName = "IMSkype";
	public const string IMYahooColumnName = "IMYahoo";
	public const string JobTitleColumnName = "JobTitle";
	public const string MiddleNameColumn = "MiddleName";
	public const string MobilePhoneColumnName = "MobilePhone";
	public const string NicknameColumnName = "Nickname";
	public const string OfficeColumnName = "Office";
	public const string OtherAddressCityColumnName = "OtherAddressCity";
	public const string OtherAddressCountryColumnName = "OtherAddressCountry";
	public const string OtherAddressCountyColumnName = "OtherAddressCounty";
	public const string OtherAddressStreetColumnName = "OtherAddressStreet";
	public const string OtherAddressZipColumnName = "OtherAddressZip";
	public const string OtherPhoneColumnName = "OtherPhone";
	public const string PrefixColumnName = "Prefix";
	public const string ProfessionColumnName = "Profession";
	public const string SuffixColumnName = "Suffix";
	public const string SurnameColumnName = "Surname";
	public const string WorkAddressCityColumnName = "WorkAddressCity";
	public const string WorkAddressCountryColumnName = "WorkAddressCountry";
	public const string WorkAddressCountyColumnName = "WorkAddressCounty";
	public const string WorkAddressStreetColumnName = "WorkAddressStreet";
	public const string WorkAddressZipColumnName = "WorkAddressZip";
	public const string WorkPhone2ColumnName = "WorkPhone2";
	public const string WorkPhoneColumnName = "WorkPhone";
}
