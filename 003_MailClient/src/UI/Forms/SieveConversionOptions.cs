namespace MailClient.UI.Forms;

public enum SieveConversionOptions
{
	ForceV2,
	Normalize,
	ServerSide,
}
