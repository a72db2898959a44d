namespace MailClient.Protocols.CalDav;

/// <summary>A stand-alone CalDAV account became a sub-account of another account: its data moves under that one.</summary>
public class CalDavAdoptionEventArgs : EventArgs
{
	public CalDavAdoptionEventArgs(Guid calDavId, Guid newParentId)
	{
		CalDavId = calDavId;
		NewParentId = newParentId;
	}

	public Guid CalDavId { get; }

	public Guid NewParentId { get; }
}
