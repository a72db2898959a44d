namespace MailClient.UI.Forms;

/// <summary>How a composed rule is written as Sieve code; callers combine them.</summary>
[Flags]
public enum SieveConversionOptions
{
	None = 0,
	ForceV2 = 1,
	Normalize = 2,
	ServerSide = 4,
}
