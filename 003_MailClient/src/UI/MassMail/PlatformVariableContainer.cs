/*
 * Builds one shared set of mail-merge placeholders, each pairing a key string, a localized
 * display-name delegate, a category and a delegate that produces the replacement text. The private
 * constructor creates the five categories first, because every variable is built against one of
 * them, then the variables, then the ordered list behind AllVariables. Date variables read
 * DateTime.Now when their delegate runs, so the text reflects the moment of evaluation rather than
 * of construction. Contact, address, email and phone delegates inspect the object they receive,
 * accept a ContactItem and, for some, a MailAddress, and return null for anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.Utils;
using MassMailResources = MailClient.Resources.UI.MassMail;

namespace MailClient.UI.MassMail;

public class PlatformVariableContainer : VariableContainer
{
    /// <summary>
    /// The single instance, created during the type's static initialization; the private
    /// constructor keeps other code from building a second one, so every caller shares the same
    /// Variable and VariableCategory objects.
    /// </summary>
    public static PlatformVariableContainer Current { get; } = new PlatformVariableContainer();

    /// <summary>
    /// The public fields reach specific placeholders directly; the same instances are also held in
    /// allVariables, so both routes yield identical objects.
    /// </summary>
    public readonly Variable DateVariable;
    public readonly Variable LongDateVariable;
    public readonly Variable DateTimeVariable;
    public readonly Variable MonthVariable;
    
    public readonly Variable FullNameVariable;
    public readonly Variable FirstNameVariable;
    public readonly Variable SurnameVariable;
    public readonly Variable SalutationVariable;
    public readonly Variable PrefixVariable;
    public readonly Variable SuffixVariable;
    public readonly Variable TitleVariable;
    public readonly Variable CompanyVariable;
    
    public readonly Variable HomeAddressVariable;
    public readonly Variable HomeAddressVariableSingleline;
    public readonly Variable WorkAddressVariable;
    public readonly Variable WorkAddressVariableSingleline;
    
    public readonly Variable MailAddressVariable;
    public readonly Variable WorkMailAddressVariable;
    public readonly Variable MailDisplayVariable;
    
    public readonly Variable MobilePhoneVariable;
    public readonly Variable HomePhoneVariable;
    public readonly Variable WorkPhoneVariable;

    /// <summary>
    /// Each category takes a delegate rather than a string, so the resource lookup for its name
    /// happens whenever that delegate is invoked instead of once at construction.
    /// </summary>
    public readonly VariableCategory DateCategory;
    public readonly VariableCategory ContactCategory;
    public readonly VariableCategory AddressCategory;
    public readonly VariableCategory EmailCatetegory;
    public readonly VariableCategory PhoneCategory;
    
    private readonly List<Variable> allVariables;
    private readonly List<VariableCategory> allCategories;
    /// <summary>
    /// Holds a deferred Where query that re-filters allVariables on every enumeration; the result
    /// does not change because that list is only filled in the constructor.
    /// </summary>
    private readonly IEnumerable<Variable> recipientSpecificVariables;
    
    public override IEnumerable<Variable> AllVariables => allVariables;
    public override IEnumerable<VariableCategory> AllCategories => allCategories;
    public override IEnumerable<Variable> RecipientSpecificVariables => recipientSpecificVariables;

    private PlatformVariableContainer()
    {
        // ReSharper disable StringLiteralTypo

        #region VariableCategories

        DateCategory = new VariableCategory(() => MassMailResources.Date);
        ContactCategory = new VariableCategory(() => MassMailResources.Contact);
        AddressCategory = new VariableCategory(() => MassMailResources.Address);
        EmailCatetegory = new VariableCategory(() => MassMailResources.Email);
        PhoneCategory = new VariableCategory(() => MassMailResources.Phone);

        // The order of this list is the order AllCategories yields.
        allCategories = new List<VariableCategory>
        {
            DateCategory,
            ContactCategory,
            AddressCategory,
            EmailCatetegory,
            PhoneCategory
        };

        #endregion

        #region Date Variables

        // Each date delegate ignores its argument and formats DateTime.Now at call time;
        // SupportsFallback is set to false on all four date variables.
        DateVariable =
            new Variable("Date", () => MassMailResources.Date, DateCategory, _ => DateTimeUtils.ToShortDateString(DateTime.Now))
                { SupportsFallback = false };
        LongDateVariable = new Variable("Long Date", () => MassMailResources.LongDate, DateCategory,
            _ => DateTimeUtils.DateTimeToShortDate(DateTime.Now)) { SupportsFallback = false };
        DateTimeVariable = new Variable("Date and Time", () => MassMailResources.DateAndTime, DateCategory,
            _ => DateTimeUtils.ToSafeString(DateTime.Now, "g")) { SupportsFallback = false };
        // Unlike the other three date variables, this one uses a two-parameter delegate, both
        // parameters ignored, and formats with "MMMM".
        MonthVariable = new Variable("month", () => MassMailResources.Month, DateCategory,
            (_, _) => DateTimeUtils.ToSafeString(DateTime.Now, "MMMM")) { SupportsFallback = false };

        #endregion

        #region Contact Variables (single)

        // A ContactItem yields its display name and a MailAddress its Name part; any other object,
        // including null, fails both pattern checks and gives null.
        FullNameVariable = new Variable("Full Name", () => MassMailResources.FullName, ContactCategory, o =>
        {
            if (o is ContactItem contactItem) return contactItem.Name.DisplayName;
            if (o is MailAddress mailAddress) return mailAddress.Name;
            return null;
        }, VariableType.AddressBook);

        // A MailAddress carries only a combined name, so it is parsed into a ContactName; if
        // TryParse fails the delegate returns null rather than the unparsed name.
        FirstNameVariable = new Variable("Given Name", () => MassMailResources.GivenName, ContactCategory, o =>
        {
            if (o is ContactItem contactItem) return contactItem.Name.FirstName;
            if (o is MailAddress mailAddress && ContactName.TryParse(mailAddress.Name, out ContactName contactName))
                return contactName.FirstName;
            return null;
        }, VariableType.AddressBook);

        // Mirrors the given-name lookup, taking LastName from the same parse.
        SurnameVariable = new Variable("Surname", () => MassMailResources.Surname, ContactCategory, o =>
        {
            if (o is ContactItem contactItem) return contactItem.Name.LastName;
            if (o is MailAddress mailAddress && ContactName.TryParse(mailAddress.Name, out ContactName contactName))
                return contactName.LastName;
            return null;
        }, VariableType.AddressBook);

        // This field and the ones below it exist only on a ContactItem; the as-cast with ?. yields
        // null for a MailAddress, for null and for any other object.
        SalutationVariable = new Variable("Salutation", () => MassMailResources.Salutation, ContactCategory,
            o => (o as ContactItem)?.Name.Salutation, VariableType.AddressBook);

        PrefixVariable = new Variable("Prefix", () => MassMailResources.Prefix, ContactCategory,
            o => (o as ContactItem)?.Name.Prefix, VariableType.AddressBook);

        SuffixVariable = new Variable("Suffix", () => MassMailResources.Suffix, ContactCategory,
            o => (o as ContactItem)?.Name.Suffix, VariableType.AddressBook);

        TitleVariable = new Variable("Title", () => MassMailResources.Title, ContactCategory, o => (o as ContactItem)?.Title,
            VariableType.AddressBook);

        CompanyVariable = new Variable("Company", () => MassMailResources.Company, ContactCategory,
            o => (o as ContactItem)?.Organization, VariableType.AddressBook);

        #endregion

        #region Address Variable

        // A non-contact gives null, while a contact with no address whose Purpose equals "HOME_1"
        // gives an empty string, so the two cases produce different results; if several addresses
        // match, the first one is used.
        HomeAddressVariable = new Variable("Home Address", () => MassMailResources.HomeAddress, AddressCategory, (o, _) =>
        {
            if (o is not ContactItem contactItem) return null;
            return contactItem.Addresses.Where(a => a.Purpose == "HOME_1").Select(a => a.ToString(false)).FirstOrDefault() ??
                   string.Empty;
        }, VariableType.AddressBook);

        // Same lookup as HomeAddressVariable; the only difference is passing true instead of false
        // to the address's ToString.
        HomeAddressVariableSingleline = new Variable("Home Address Singleline",
            () => MassMailResources.HomeAddress_Singleline, AddressCategory,
            (o, _) =>
            {
                if (o is not ContactItem contactItem) return null;
                return contactItem.Addresses.Where(a => a.Purpose == "HOME_1").Select(a => a.ToString(true))
                    .FirstOrDefault()
                       ?? string.Empty;
            }, VariableType.AddressBook);
        
        // Same null versus empty-string split as the home address, matched on Purpose "WORK_1".
        WorkAddressVariable = new Variable("Work Address", () => MassMailResources.WorkAddress, AddressCategory, (o, _) =>
        {
            if (o is not ContactItem contactItem) return null;
            return contactItem.Addresses.Where(a => a.Purpose == "WORK_1").Select(a => a.ToString(false)).FirstOrDefault() ??
                   string.Empty;
        }, VariableType.AddressBook);
        
        // Counterpart of WorkAddressVariable, calling ToString(true) on the first "WORK_1"
        // address.
        WorkAddressVariableSingleline = new Variable("Work Address Singleline",
            () => MassMailResources.WorkAddress_Singleline, AddressCategory,
            (o, _) =>
            {
                if (o is not ContactItem contactItem) return null;
                return contactItem.Addresses.Where(a => a.Purpose == "WORK_1").Select(a => a.ToString(true))
                    .FirstOrDefault()
                       ?? string.Empty;
            }, VariableType.AddressBook);

        #endregion

        #region Email Variables

        // The MailAddress check runs first and returns the raw address; a ContactItem supplies
        // PrimaryEmailAddress and anything else gives null.
        MailAddressVariable = new Variable("Email Address", () => MassMailResources.EmailAddress, EmailCatetegory, o =>
        {
            if (o is MailAddress mailAddress) return mailAddress.Address;
            if (o is ContactItem contactItem) return contactItem.PrimaryEmailAddress;
            return null;
        }, VariableType.AddressBook) { SupportsFallback = false };

        // Only a ContactItem carries a work address; a MailAddress or any other input yields null.
        WorkMailAddressVariable =
            new Variable("Work Email Address", () => MassMailResources.WorkEmailAddress, EmailCatetegory,
                o => (o as ContactItem)?.WorkEmailAddress, VariableType.AddressBook)
                { SupportsFallback = false };

        // A MailAddress returns its Name, as FullNameVariable does; for a contact, a null or empty
        // PrimaryEmailDisplayAs falls back to Name.DisplayName, otherwise the display-as text is
        // returned unchanged.
        MailDisplayVariable = new Variable("Display As", () => MassMailResources.DisplayAs, EmailCatetegory, o =>
        {
            if (o is MailAddress mailAddress) return mailAddress.Name;
            if (o is ContactItem contactItem)
            {
                string displayAs = contactItem.PrimaryEmailDisplayAs;
                if (string.IsNullOrEmpty(displayAs)) return contactItem.Name.DisplayName;
                return displayAs;
            }

            return null;
        }, VariableType.AddressBook) { SupportsFallback = false };

        #endregion
        
        #region Phone Variables

        // Phone numbers come only from a ContactItem; other inputs give null.
        MobilePhoneVariable = new Variable("Mobile Phone", () => MassMailResources.MobilePhone, PhoneCategory,
            o => (o as ContactItem)?.MobilePhone, VariableType.AddressBook);

        HomePhoneVariable = new Variable("Home Phone", () => MassMailResources.HomePhone, PhoneCategory,
            o => (o as ContactItem)?.HomePhone, VariableType.AddressBook);

        WorkPhoneVariable = new Variable("Work Phone", () => MassMailResources.WorkPhone, PhoneCategory,
            o => (o as ContactItem)?.WorkPhone, VariableType.AddressBook);

        #endregion

        // This list sets the order AllVariables yields, and MailDisplayVariable comes before
        // WorkMailAddressVariable here although their fields are declared the other way round. A
        // variable left out of this list appears in neither AllVariables nor
        // RecipientSpecificVariables.
        allVariables = new List<Variable>
        {
            DateVariable,
            LongDateVariable,
            DateTimeVariable,
            MonthVariable,
            
            FullNameVariable,
            FirstNameVariable,
            SurnameVariable,
            SalutationVariable,
            PrefixVariable,
            SuffixVariable,
            TitleVariable,
            CompanyVariable,
            
            HomeAddressVariable,
            HomeAddressVariableSingleline,
            WorkAddressVariable,
            WorkAddressVariableSingleline,
            
            MailAddressVariable,
            MailDisplayVariable,
            WorkMailAddressVariable,
            
            MobilePhoneVariable,
            HomePhoneVariable,
            WorkPhoneVariable
        };
        
        // Keeps the variables constructed with VariableType.AddressBook, which covers every
        // contact, address, email and phone variable; the date variables are built without a type
        // argument.
        recipientSpecificVariables = allVariables.Where(v => v.VariableType == VariableType.AddressBook);
    }
}
