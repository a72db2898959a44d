namespace MailClient.Accounts.AutoDiscover;

/// <summary>A step of a lookup: the source working and the texts shown for it.</summary>
public class AutoDiscoverProgress
{
	public AutoDiscoverProgress(Provider? provider, string status, string description)
	{
		Provider = provider;
		Status = status;
		Description = description;
	}

	public Provider? Provider { get; }

	/// <summary>The short text (a status label).</summary>
	public string Status { get; }

	/// <summary>The longer text.</summary>
	public string Description { get; }

	public override string ToString() => Description;
}
