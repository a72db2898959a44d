namespace MailClient.Licensing.Restrictions;

/// <summary>Where a restriction came from: the licence, the user's own settings, or the registry.</summary>
public enum RestrictionSource
{
	License,
	CustomUserSettings,
	Registry,
}
