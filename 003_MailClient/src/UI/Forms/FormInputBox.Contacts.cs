using System.Linq;
using MailClient.Mail;
using MailClient.Storage.Query.TextConversion;

namespace MailClient.UI.Forms;

public partial class FormInputBox
{
	/// <summary>
	/// The e-mail addresses typed (separated by commas or semicolons), each with the contact that
	/// has it, if any. Empty when the text is not a valid list of addresses.
	/// </summary>
	public IEnumerable<ContactWithAddress> ResultContact
	{
		get
		{
			if (!MailAddressCollection.TryParseFromDisplay(Result, out var addresses))
				return Enumerable.Empty<ContactWithAddress>();
			return addresses
				.Select(address => new ContactWithAddress(Program.AccountManager.FindContactByEmail(address.Address).FirstOrDefault(), address))
				.ToList();
		}
	}
}
