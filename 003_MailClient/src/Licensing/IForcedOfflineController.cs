namespace MailClient.Licensing;

/// <summary>What can keep the whole program offline (the licence).</summary>
public interface IForcedOfflineController
{
	bool ForcedOffline { get; set; }
}
