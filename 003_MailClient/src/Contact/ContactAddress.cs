namespace MailClient.Contact;

/// <summary>A postal address of a contact (vCard ADR), with its purpose (e.g. "WORK"). Immutable.</summary>
public sealed class ContactAddress
{
	public ContactAddress(string? formattedAddress, string? street, string? city, string? county, string? country, string? zip,
		string? purpose, string? mailingName, string? geo)
	{
		FormattedAddress = formattedAddress ?? string.Empty;
		Street = street ?? string.Empty;
		City = city ?? string.Empty;
		County = county ?? string.Empty;
		Country = country ?? string.Empty;
		Zip = zip ?? string.Empty;
		Purpose = purpose ?? string.Empty;
		MailingName = mailingName ?? string.Empty;
		GEO = geo ?? string.Empty;
	}

	public string FormattedAddress { get; }

	public string Street { get; }

	public string City { get; }

	/// <summary>The state, county or region.</summary>
	public string County { get; }

	public string Country { get; }

	public string Zip { get; }

	public string Purpose { get; }

	/// <summary>The name to put on mail sent to the address.</summary>
	public string MailingName { get; }

	/// <summary>The position as "latitude;longitude".</summary>
	public string GEO { get; }

	public ContactAddress WithPurpose(string purpose)
		=> new(FormattedAddress, Street, City, County, Country, Zip, purpose, MailingName, GEO);

	public override string ToString()
		=> !string.IsNullOrEmpty(FormattedAddress)
			? FormattedAddress
			: string.Join(", ", new[] { Street, City, County, Zip, Country }.Where(p => !string.IsNullOrWhiteSpace(p)));

	/// <summary>
	/// The address on one line (parts joined by commas) or as it is written on an envelope, a
	/// part a line (street; zip and city; county; country).
	/// </summary>
	public string ToString(bool singleLine)
	{
		if (!string.IsNullOrEmpty(FormattedAddress))
			return singleLine
				? string.Join(", ", FormattedAddress.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()))
				: FormattedAddress;
		if (singleLine)
			return ToString();
		string zipCity = string.Join(" ", new[] { Zip, City }.Where(p => !string.IsNullOrWhiteSpace(p)));
		return string.Join(Environment.NewLine, new[] { Street, zipCity, County, Country }.Where(p => !string.IsNullOrWhiteSpace(p)));
	}
}
